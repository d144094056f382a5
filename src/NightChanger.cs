/*
 * Tints the materials of every child renderer by the current player's hour. The tint blends
 * between a day colour and a night colour over one hour at dawn and at dusk, and the season sets
 * those hours. Start gathers the materials. Update works out the colour and writes it only when it
 * changed. CallUpdate lets other code force this outside the frame loop.
 */
using UnityEngine;
using System.Collections.Generic;

public class NightChanger : MonoBehaviour {
	
	public float _nightFactor = 0;
	public Color NightColor = new Color(0,0.15686275f,0.96862745f);
	public Color DayColor = Color.white;
	public Color _oldColor = Color.white;
	public Color _currentColor = Color.white;
	private List<Material> _materials = new List<Material>();
	
	void Start()
	{
		// These values replace the field initialisers and any values set in the Inspector.
		NightColor = new Color(0.23137255f, 0.54509807f, 0.85490197f);
		DayColor = new Color(0.91764706f,0.9137255f, 0.74509805f);
		
		MeshRenderer[] meshRenderers = gameObject.GetComponentsInChildren<MeshRenderer>();
		SkinnedMeshRenderer[] skinnedRenderers = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
		
		for (int i = 0; i < meshRenderers.Length; i++) {
			// Reading materials gives this renderer its own material instances, so tinting leaves
			// the shared assets alone.
			Material[] mats = meshRenderers[i].materials;
			for (int j = 0; j < mats.Length; j++) {
				_materials.Add(mats[j]);
			}
		}
		
		for (int i = 0; i < skinnedRenderers.Length; i++) {
			Material[] mats = skinnedRenderers[i].materials;
			for (int j = 0; j < mats.Length; j++) {
				_materials.Add(mats[j]);
			}
		}
	}
	
	void Update () {
		// These defaults stay in force for any season other than Wet or Dry.
		int dayBeginning = 7;
		int dayEnding = 18;
		
		Player player = GameManager.Instance.CurrentPlayer;
		
		if(player != null)
		{
			if(player.CurrentSeason == Datas.Seasons.Wet)
			{
				dayBeginning = 7;
				dayEnding = 18;
			}
			else if(player.CurrentSeason == Datas.Seasons.Dry)
			{
				dayBeginning = 5;
				dayEnding = 19;
			}
			
			float hour = player.currentHour;
			
			if(hour > dayEnding+1)
			{
				_currentColor = NightColor;
				_nightFactor = 1;
			}
			else if(hour > dayEnding)
			{
				_nightFactor = (hour - dayEnding);
				_currentColor.r = Mathf.Lerp(DayColor.r,NightColor.r,_nightFactor);
				_currentColor.g = Mathf.Lerp(DayColor.g,NightColor.g,_nightFactor);
				_currentColor.b = Mathf.Lerp(DayColor.b,NightColor.b,_nightFactor);
			}
			else if(hour > dayBeginning+1)
			{
				_nightFactor = 0;
				_currentColor = DayColor;
			}
			else if(hour > dayBeginning)
			{
				// Dawn runs the blend in reverse. In the Dry season, hour 5.5 gives 0.5, and after
				// 6 it is full day.
				_nightFactor = 1 - (hour - dayBeginning);
				_currentColor.r = Mathf.Lerp(DayColor.r,NightColor.r,_nightFactor);
				_currentColor.g = Mathf.Lerp(DayColor.g,NightColor.g,_nightFactor);
				_currentColor.b = Mathf.Lerp(DayColor.b,NightColor.b,_nightFactor);
			}
			else
			{
				_currentColor = NightColor;
				_nightFactor = 1;
			}
		}
		
		// Materials are written only when the colour changes. With no player, the colour stays the
		// same, so nothing is written.
		if(_currentColor != _oldColor)
		{
			_changeColor();
		}
		
		_oldColor = _currentColor;
	}
	
	private void _changeColor()
	{
		for (int i = 0; i < _materials.Count; i++) {
			Material mat = _materials[i];
			// Each material keeps its own alpha, and only its RGB is tinted.
			_currentColor.a = mat.color.a;
			mat.color = _currentColor;
		}
	}
	
	public void CallUpdate()
	{
		Update();
	}
}
