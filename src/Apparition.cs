/*
 * Drops an object into place with a squash bounce, and sinks it out of the scene when it is
 * dismissed. Activate records the current position as the landing spot and lifts the object 20
 * units. Update lowers it by _fallSpeed per second, snaps it to the landing height and plays Fx,
 * then runs a one-second scale wobble. Deactivate makes Update sink the object until y falls below
 * -20, where it is destroyed.
 */
using UnityEngine;

public class Apparition : MonoBehaviour
{
	public ParticleSystem Fx;
	
	Vector3 _finalPosition;
	
	bool _activated = false;
	bool _deactivated = false;
	bool _animScale = false;
	
	float _fallSpeed = 25;
	float _animScaleCounter;
	
	// -----------------------
	void Start ()
	{		
	}
	 
	// -----------------------
	void Update ()
	{
		if (_activated) 
		{
			if (transform.position.y > _finalPosition.y) 
			{
				// Set while falling, so the bounce starts once the snap has made y equal the
				// landing height exactly.
				_animScale = true;
								
				Vector3 newPos = transform.position;
				newPos.y -= Time.deltaTime * _fallSpeed;
				transform.position = newPos;
			}
			else if (transform.position.y < _finalPosition.y) 
			{
				Vector3 newPos = transform.position;
				newPos.y = _finalPosition.y;
				transform.position = newPos;
				
				if (Fx != null)
					Fx.Play ();
			} 
			else if (_animScale) 
			{
				_animScaleCounter += Time.deltaTime;
				
				Vector3 newScale = transform.localScale;
				
				// Two decaying cycles per second: at counter 0 the scale is 1; at 0.125 it is 1 -
				// 0.5/0.875, about 0.43.
				if (_animScaleCounter < 1)
					newScale.y = 1 + Mathf.Sin (Mathf.PI + _animScaleCounter * 4 * Mathf.PI) * 0.5f / (0.5f + _animScaleCounter * 3);
				else {
					newScale.y = 1;
					_animScale = false;
				}
				
				transform.localScale = newScale;
			}
		}
		else if (_deactivated) 
		{
			Vector3 newPos = transform.position;
			newPos.y -= Time.deltaTime * _fallSpeed;
			transform.position = newPos;
			
			if (newPos.y < -20)
				Destroy (gameObject);
		}
	}
	
	// -----------------------
	public void Activate ()
	{
		_activated = true;
		_finalPosition =  transform.position;
		
		Vector3 newPos = transform.position;
		newPos.y += 20;
		transform.position = newPos;
	}
	
	// -----------------------
	public void Deactivate ()
	{
		_activated = false;
		_deactivated = true;
	}
}
