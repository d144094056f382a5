/*
 * Shrinks the object's height while sinking it, then destroys it. While the counter is below 1,
 * scale.y is reset to acos(counter), about 1.57 at 0, and the object drops by counter/10. Each
 * frame the height is then cut by 10%. Once it is under 0.1, the next frame destroys the object.
 */
using UnityEngine;

public class Disparition : MonoBehaviour
{
	public ParticleSystem Fx;
	
	float _animScaleCounter;
	
	bool _animScale = true;
	
	void Start ()
	{		
	}
	
	// -----------------------
	void Update ()
	{
		if (_animScale) 
		{			
			_animScaleCounter += Time.deltaTime;
			
			Vector3 newScale = transform.localScale;
			
			if (_animScaleCounter < 1)
			{
				newScale.y = Mathf.Acos (_animScaleCounter);
				
				transform.position = new Vector3 (transform.position.x, transform.position.y - _animScaleCounter / 10, transform.position.z);
			}
			if (newScale.y < 0.1f)
				_animScale = false;
			else
				newScale.y *= 0.9f;
			
			transform.localScale = newScale;
		} 
		else
			Destroy (gameObject);
	}
}
