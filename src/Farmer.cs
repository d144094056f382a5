/*
 * Plays queued animation indices on the attached legacy Animation component. The indices point
 * into a table of eight clip names that Start fills. The head of currentAnim is the clip shown
 * now. Idle fills in once only that head is left.
 */
using UnityEngine;
using System.Collections.Generic;

public class Farmer : MonoBehaviour {
	private int FarmerShift;
	
	
	public List<int> currentAnim = new List<int>();
	
	public List<string> animations = new List<string>();
	
	public bool firstTime = true;
	public bool inactive = true;
	
	public bool isFarmer = true;
	
	
	// Use this for initialization
	void Start () {
		animations.Add("Fermier_idle");
		animations.Add("Fermier_happy");
		animations.Add("Fermier_neutral");
		animations.Add("Fermier_sad");
		
		animations.Add("Fermiere_idle");
		animations.Add("Fermiere_happy");
		animations.Add("Fermiere_neutral");
		animations.Add("Fermiere_sad");
	}
	
	
	
	
	// Update is called once per frame
	void Update () {
			if (!inactive)
			{
				if (!isFarmer)
				{
					// Picks the second block of four clips, so index 2 plays Fermiere_neutral. 0
					// picks Fermier_neutral.
					FarmerShift = 4;
				}
				else
				{
					FarmerShift = 0;
				}	
				if(!animation.isPlaying || animation.IsPlaying(animations[0 + FarmerShift])){
				
					if(currentAnim.Count > 1 || firstTime){
						if(!firstTime){
							// The head was already played on an earlier pass, so it is dropped
							// first. The first pass plays the head itself.
							currentAnim.RemoveAt(0); 
						}
						else{
							firstTime = false;
						}
						animation.Play(animations[FarmerShift+currentAnim[0]]);
						return;
					}
											
				}
				if(!animation.isPlaying){
					if(currentAnim.Count == 1){
						animation.Play(animations[0 + FarmerShift]);
					}
				}
			}
		
	}
}
