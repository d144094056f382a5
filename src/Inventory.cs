/*
 * Holds item counts and one building slot per building number. AddBuilding spawns a building's
 * prefab under the BUILDINGS object and changes the current player's price or production factors
 * for some buildings. RemoveBuilding destroys the building and reverses those changes. The null
 * check on each slot stops a repeated add or remove from applying a change twice. TotalIntemNumber
 * adds up the three count lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class Inventory : MonoBehaviour {
	
	public List<int> Consumables = new List<int>(){0,0,0,0,0,0};
	public List<int> ConsumablesBonus = new List<int>(){0,0,0,0,0};
	
	public List<int> Production = new List<int>(){0,0,0,0,0};
	
	/// <summary>
	/// One slot per building number, 18 in all. Numbers outside 0 to 17 throw in AddBuilding and
	/// RemoveBuilding.
	/// </summary>
	public List<GameObject> Buildings = new List<GameObject>(){null,null,null,null,null,null,null,null,null,null,null,null,null,null,null,null,null,null};

	public List<bool> BonusActive = new List<bool>(){false,false,false,false,false};
	public List<bool> BonusBuyActive = new List<bool>(){true,true,true,true,false};

	public List<Vector3> BuildingsPosition = new List<Vector3>(){new Vector3(-0.8f,0.2f,-3.7f),new Vector3(3.2f,0.2f,-3.4f),new Vector3(1.5f,0.2f,-0.9f),new Vector3(-5.7f,0.5f,-4f),new Vector3(-3.2f,0.2f,1.6f),
		new Vector3(-14.1f,0f,3.4f),new Vector3(-8.8f,0f,-5.4f),new Vector3(6.5f,0.2f,5.9f),new Vector3(-10f,0f,3.9f),new Vector3(0,0.2f,6.6f)};
		
	
	
	// Use this for initialization
	void Start () {
		
	}

	/// <summary>
	/// Cached lookup of the BUILDINGS parent. It stays null until the object exists, so the search
	/// is retried on each add.
	/// </summary>
	GameObject buildingsDirectory;
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void AddBuilding(int building, bool ActivateApparitionEffects)
	{			
		if(Buildings[building] == null)
		{
			// For these buildings, a scene object named Cluster_ plus the Datas.Buildings name
			// gets a Disparition component. If the enum has no member for the number, ToString
			// gives the digits.
			if(building == 1 || building == 4 || building == 3 || building == 7 || building == 9 || building == 5 || building == 6 || building == 14)
			{
				GameObject cluster = GameObject.Find("Cluster_"+((Datas.Buildings)building).ToString());
				if(cluster != null)
				{
					cluster.AddComponent<Disparition>();
				}
			}
			
			if(building == 1)
			{
				for(int i = 0; i < Datas.numberFoods; i++)
				{
					// Integer maths truncates. A factor of 100 becomes 70, and 15 becomes 10,
					// since 1050 / 100 is 10.
					GameManager.Instance.CurrentPlayer.ItemPricesFactors[i] = GameManager.Instance.CurrentPlayer.ItemPricesFactors[i] * 70 / 100;
				}	
			}
			else if(building == 16)
			{
				for(int i = 0; i < GameManager.Instance.CurrentPlayer.AnimalPricesFactor.Count; i++)
				{
					// The cast truncates: 10 becomes 16, and 7 becomes 11 because 7 * 1.6 is 11.2.
					GameManager.Instance.CurrentPlayer.AnimalPricesFactor[i] = (int)(GameManager.Instance.CurrentPlayer.AnimalPricesFactor[i] * 1.6f);
				}	
			}
			else if(building == 12)
			{
				// Halves entry 7. RemoveBuilding doubles it again.
				GameManager.Instance.CurrentPlayer.AnimalFactorProduction[7] = GameManager.Instance.CurrentPlayer.AnimalFactorProduction[7] / 2;
			}
			else if(building == 15)
			{
				for(int i = 0; i < GameManager.Instance.CurrentPlayer.AnimalSellPricesFactor.Count; i++)
				{
					// 10 becomes 15. RemoveBuilding divides by 1.5 again.
					GameManager.Instance.CurrentPlayer.AnimalSellPricesFactor[i] = (int)(GameManager.Instance.CurrentPlayer.AnimalSellPricesFactor[i] * 1.5f);
				}	
			}
			
			
			// The prefab list is indexed by the same building number, and the prefab spawns at the
			// origin.
			Buildings[building] = Instantiate(GameManager.Instance.CurrentPlayer.IngameAssets.buildingPrefabs[building], Vector3.zero, Quaternion.identity) as GameObject;
			
			if(buildingsDirectory == null)
			{
				buildingsDirectory = GameObject.Find("BUILDINGS");
			}
			
			// Without a BUILDINGS object, the building stays at the scene root.
			if(buildingsDirectory != null)
			{
				Buildings[building].transform.parent = buildingsDirectory.transform;
			}
			
			
			
			// Building 5 never runs its appearance effect, even when asked to.
			if(building != 5 && Buildings[building] != null && ActivateApparitionEffects)
			{
				Apparition app = (Apparition)Buildings[building].GetComponent(typeof(Apparition));
				
				if(app != null)
				{
					app.Activate();
				}
			}
		}
	}
	
	public void RemoveBuilding(int building)
	{
		if(Buildings[building] != null)
		{
			Destroy(Buildings[building]);
			Buildings[building] = null;
			
			if(building == 1)
			{
				for(int i = 0; i < Datas.numberFoods; i++)
				{
					// This undoes AddBuilding's cut with integer maths. For example, 70 becomes 100.
					GameManager.Instance.CurrentPlayer.ItemPricesFactors[i] = GameManager.Instance.CurrentPlayer.ItemPricesFactors[i] * 100 / 70;
				}	
			}
			else if(building == 16)
			{
				for(int i = 0; i < GameManager.Instance.CurrentPlayer.AnimalPricesFactor.Count; i++)
				{
					// Divides by the same 1.6 and truncates, so 16 gives 10.
					GameManager.Instance.CurrentPlayer.AnimalPricesFactor[i] = (int)(GameManager.Instance.CurrentPlayer.AnimalPricesFactor[i] / 1.6f);
				}	
			}
			else if(building == 12)
			{
				GameManager.Instance.CurrentPlayer.AnimalFactorProduction[7] = GameManager.Instance.CurrentPlayer.AnimalFactorProduction[7] * 2;
			}
			else if(building == 15)
			{
				for(int i = 0; i < GameManager.Instance.CurrentPlayer.AnimalSellPricesFactor.Count; i++)
				{
					GameManager.Instance.CurrentPlayer.AnimalSellPricesFactor[i] = (int)(GameManager.Instance.CurrentPlayer.AnimalSellPricesFactor[i] / 1.5f);
				}	
			}
		}
		
		
		
		
	}
	
	/// <summary>
	/// Adds up all 16 entries of Consumables, ConsumablesBonus and Production. Building slots are
	/// not counted.
	/// </summary>
	public int TotalIntemNumber()
	{
		int result = 0;
		
		for(int i = 0; i < Consumables.Count; i++)
		{
			result += Consumables[i];
		}
		
		for(int i = 0; i < ConsumablesBonus.Count; i++)
		{
			result += ConsumablesBonus[i];
		}
		
		for(int i = 0; i < Production.Count; i++)
		{
			result += Production[i];
		}
		
		return result;
	}
	
}
