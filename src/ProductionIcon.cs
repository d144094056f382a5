/*
 * Shows collectable production icons over the 3D scene with immediate-mode GUI and turns clicks on
 * them into inventory gains. AddProdIconToDisplay queues an icon, placed either at a fixed
 * per-texture building position or at the caller's position. Update counts each icon's remaining
 * time down. OnGUI draws each on-screen icon, makes it blink and then fade near expiry, and
 * handles its click. Both Update and OnGUI do nothing while the game is paused or the didacticiel
 * is shown, so icons neither age nor respond then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ProductionIcon : MonoBehaviour {

	/// <summary>
	/// A value type, so Update changes an entry by writing a whole new copy back into the list.
	/// numTexture indexes ProductionTextures, the inventory counters and _productionCenterBuidling.
	/// </summary>
	private struct IconProd
	{
		public Vector3 position;
		public int numTexture;
		public float time;
		public bool onBuildingCenter;
	}

	private List<IconProd> _iconProdList = new List<IconProd>();

	/// <summary>
	/// Icon side length in pixels, set in Start to 10% of screen height (1080 px gives 108 px).
	/// </summary>
	private float _guiRatioHeight;
	private GUISkin _skin;

	/// <summary>
	/// Lifetime in seconds. Update subtracts Time.deltaTime from it each frame.
	/// </summary>
	private int _timeProdBeforeDisapear = 45;

	/// <summary>
	/// Indexed by texture number. Entry i is used directly as the world position of icons whose
	/// building already exists.
	/// </summary>
	private List<Vector3> _productionCenterBuidling;

	public ProductionIcon ()
	{
		List <Vector3> positionOversize = new List<Vector3>();

		positionOversize.Add(new Vector3(-3, 0, 0)); //poulailler
		positionOversize.Add(new Vector3(1.5f, 0, -1)); //etable
		positionOversize.Add(new Vector3(-14, -0.5f, 3)); //pond
		positionOversize.Add(new Vector3(7.0f, 0, -1)); //dinoparc
		positionOversize.Add(new Vector3(-8.5f, -0.5f, -6.5f)); //gollumcave

		_productionCenterBuidling = positionOversize;
	}

	private void Start () {
		_guiRatioHeight = 0.1f * Screen.height;

		CommonAssets assets = GameManager.Instance.CommonAssets;

		_skin = assets.CommonMenuSkin;

	}
	
	private void Update () {
		if (GameManager.Instance.IsPaused || GameManager.Instance.DidacticielDisplay)
			return;

		// When an expired entry is found, it is removed and the pass ends. So at most one icon is
		// removed per frame, and icons after it skip that frame's countdown.
		for (int i = 0;i < _iconProdList.Count;i++)
		{
			if(_iconProdList[i].time > 0)
			{



				_iconProdList[i] = new IconProd() { numTexture = _iconProdList[i].numTexture, position = _iconProdList[i].position, time = _iconProdList[i].time - Time.deltaTime, onBuildingCenter = _iconProdList[i].onBuildingCenter };
			}
			else
			{
				_iconProdList.RemoveAt(i);
				return;
			}
		}

	}

	private void OnGUI()
	{
		if (GameManager.Instance.IsPaused || GameManager.Instance.DidacticielDisplay)
			return;

		GUI.depth = 11;
		int elmtNumber, numberTexture;
		for(int i = 0; i < _iconProdList.Count;i++)
		{
			var screenPoint = Camera.main.WorldToScreenPoint (new Vector3 (_iconProdList [i].position.x, _iconProdList [i].position.y, _iconProdList [i].position.z));
			float distCamProdIcon = Vector3.Distance (transform.position, Camera.main.transform.position)/10;
			
			// verification si cest bien a l'ecran temps que ca lest pas on drawtexture pas
			if(screenPoint.x>-(_guiRatioHeight) && screenPoint.x<Screen.width && screenPoint.y<Screen.height && screenPoint.y>0)
			
			{
				Texture texture = GameManager.Instance.CurrentPlayer.IngameAssets.ProductionTextures [_iconProdList [i].numTexture];


				GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, 1);

				if(_iconProdList[i].time < 8)
				{
					// PingPong over 0.3 repeats every 0.6 s and stays under 0.15 for half of that,
					// so the icon is hidden half of the time during its last 8 seconds.
					if(Mathf.PingPong(Time.time,0.3f)<0.15f) 
					{
						texture = null;
					}


					// Alpha falls linearly to zero. With 1.5 s left it is 0.5.
					if(_iconProdList[i].time < 3)
						GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, _iconProdList[i].time/3);
				}

				
				// WorldToScreenPoint puts y at the bottom of the screen and GUI puts y at the top.
				// For a visible point, Abs(y - height) equals height - y, which flips it.
				if (GUI.Button (new Rect ((screenPoint.x), Mathf.Abs ((screenPoint.y - Screen.height)), (_guiRatioHeight), (_guiRatioHeight  )), texture,_skin.label))
				{
					if(MenuManager.Instance.IsplayingIntroTuto && MenuManager.Instance.CurrentTuto != null && MenuManager.Instance.CurrentTuto.textNumber == 11)
					{
						MenuManager.Instance.CurrentTuto.firstTutoActionWaiting = false;
					}

					// An icon on a building center collects every queued icon with the same
					// texture at once. Three queued egg icons, for example, add 3 to Production
					// and to ProductionRecolted and are all removed.
					if(_iconProdList[i].onBuildingCenter)
					{
						elmtNumber = _iconProdList.FindAll(delegate (IconProd prod ) { return prod.numTexture == _iconProdList[i].numTexture ; } ).Count;
						numberTexture = _iconProdList[i].numTexture;
						StartCoroutine(GameManager.Instance.CurrentPlayer.BottomBar.DisplayProductionToShop(numberTexture, 0.5f));
						GameManager.Instance.CurrentPlayer.Inventory.Production[_iconProdList[i].numTexture] = GameManager.Instance.CurrentPlayer.Inventory.Production[_iconProdList[i].numTexture]+elmtNumber;
						GameManager.Instance.CurrentPlayer.ProductionRecolted[_iconProdList[i].numTexture] = GameManager.Instance.CurrentPlayer.ProductionRecolted[_iconProdList[i].numTexture]+elmtNumber;
						_iconProdList.RemoveAll(delegate (IconProd prod ) { return prod.numTexture == numberTexture ; } );
						GameManager.Instance.CurrentPlayer.MusicManager.play2DimensionsSound((int)Music.FxSoundTwoDimensions.Collect);
					}
					else				
					{
						StartCoroutine(GameManager.Instance.CurrentPlayer.BottomBar.DisplayProductionToShop(_iconProdList[i].numTexture, 0.5f));
						GameManager.Instance.CurrentPlayer.Inventory.Production[_iconProdList[i].numTexture] = GameManager.Instance.CurrentPlayer.Inventory.Production[_iconProdList[i].numTexture]+1;
						GameManager.Instance.CurrentPlayer.ProductionRecolted[_iconProdList[i].numTexture] = GameManager.Instance.CurrentPlayer.ProductionRecolted[_iconProdList[i].numTexture]+1;
						_iconProdList.RemoveAt(i);
						GameManager.Instance.CurrentPlayer.MusicManager.play2DimensionsSound((int)Music.FxSoundTwoDimensions.Collect);

					}					

					// The list has just changed, so the loop stops here instead of indexing
					// further with stale positions.
					return;
				}
			}		
		}
	}
	
	public void AddProdIconToDisplay(Vector3 iconPosition, int numTexture)
	{
		IconProd icon = new IconProd();
		// When the building exists, the caller's position is ignored and all icons of that texture
		// stack on one fixed spot.
		if(BuildingAlreadyBuilt(numTexture))
		{
			icon.position = _productionCenterBuidling[numTexture];
			icon.onBuildingCenter = true;
		}
		else
		{
			icon.position = iconPosition;
			icon.onBuildingCenter = false;
		}
		icon.numTexture = numTexture;
		icon.time = _timeProdBeforeDisapear;
		_iconProdList.Add(icon);

	}

	//on verifie que le batiment n'est pas deja batit
	private bool BuildingAlreadyBuilt(int animalProductionTextureNumber)
	{
		// Each texture number checks the building slot that NumberBuildingAnimal returns for a
		// given animal index. Texture 3 instead needs more than two Diplo animals. Any other
		// number returns false.
		switch(animalProductionTextureNumber)
		{
		case 1:
			if(GameManager.Instance.CurrentPlayer.Inventory.Buildings[AnimalManager.Instance.NumberBuildingAnimal(0)] != null)
			{
				return true;
			}
			break;
		case 2:
			if(GameManager.Instance.CurrentPlayer.Inventory.Buildings[AnimalManager.Instance.NumberBuildingAnimal(3)] != null)
			{
				return true;
			}
			break;
		case 0:
			if(GameManager.Instance.CurrentPlayer.Inventory.Buildings[AnimalManager.Instance.NumberBuildingAnimal(2)] != null)
			{
				return true;
			}
			break;
		case 3:
			if(AnimalManager.Instance.animals.FindAll(delegate (Animal animal){ return animal.type == Animal.Type.Diplo;}).Count > 2)
			{
				return true;
			}
			break;
		case 4:
			if(GameManager.Instance.CurrentPlayer.Inventory.Buildings[AnimalManager.Instance.NumberBuildingAnimal(4)] != null)
			{
				return true;
			}
			break;
		default:
			return false;
		}
		return false;
	}

}
