using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The effects shown on an animal, made from IngameAssets.FXRender[id] and kept as its children:
/// 0 dirt (kept until DisplayAnimalFx(-1)), 1 washing, 2 clean, 3 grown, 4 water splash,
/// 5 arrival, 6 goal. Animal.Start adds it and calls DisplayAnimalFx at once, so it has no Start
/// to wait for.
/// </summary>
public class AnimalFX : MonoBehaviour {

	public Animal parent;
	public IngameAssets IngameAssets;

	/// <summary>
	/// The ids of the effects shown, in the order of _effects.
	/// </summary>
	public List<int> FXNumber = new List<int>();
	private List<GameObject> _effects = new List<GameObject>();

	/// <summary>
	/// Seconds an effect other than the dirt lasts.
	/// </summary>
	private const float _effectTime = 3f;

	// Update is called once per frame
	void Update () {
		// An effect that ran out is gone from the lists too.
		for(int i = _effects.Count - 1; i >= 0; i--)
		{
			if(_effects[i] == null)
			{
				_effects.RemoveAt(i);
				FXNumber.RemoveAt(i);
			}
		}
	}

	public void DisplayAnimalFx(int fxNumber)
	{
		if(fxNumber == -1)
		{
			int dirt = FXNumber.IndexOf(0);
			if(dirt != -1)
			{
				Destroy(_effects[dirt]);
				_effects.RemoveAt(dirt);
				FXNumber.RemoveAt(dirt);
			}
			return;
		}
		// The dirt is shown once however often it is asked for.
		if(fxNumber == 0 && FXNumber.Contains(0))
		{
			return;
		}

		GameObject effect = Instantiate(IngameAssets.FXRender[fxNumber], transform.position, Quaternion.identity) as GameObject;
		effect.transform.parent = transform;
		if(fxNumber != 0)
		{
			Destroy(effect, _effectTime);
		}
		_effects.Add(effect);
		FXNumber.Add(fxNumber);
	}

	public void DestroyAllFX()
	{
		foreach(GameObject effect in _effects)
		{
			Destroy(effect);
		}
		_effects.Clear();
		FXNumber.Clear();
	}
}
