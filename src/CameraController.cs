/*
 * Orbits the camera around a hidden target object that Start creates. One finger drags the target
 * across the layer 11 ground by raycasting the old and new touch points. Two fingers pick zoom or
 * rotation from the angle between their combined motion and the line joining them. Update clamps
 * zoom and target position, places the camera on a curve set by _distance, turns it by _rotation
 * and looks at the target. It then pushes the camera out of layer 9 terrain and lifts the target
 * near layer 11 ground. Focus and FocusWithInterpolation jump to or blend toward a point, and need
 * Start to have run first.
 */
using UnityEngine;

public class CameraController : MonoBehaviour 
{
	/// <summary>
	/// Point the camera orbits and looks at; dragging and Focus move it, and Update clamps its x
	/// and z.
	/// </summary>
	GameObject _target;	
	/// <summary>
	/// Zoom level, held within distanceMin..distanceMax; it sets the back offset linearly and the
	/// height by its square.
	/// </summary>
	float _distance;		
	/// <summary>
	/// Yaw in degrees about world up. The position is rebuilt every frame before RotateAround, so
	/// this is an absolute angle, not a per-frame step.
	/// </summary>
	float _rotation;
		
	public float cameraSpeed = 5;	
	public float distanceMin = 1.3f;	
	public float distanceMax = 5;
	public float distanceFactor = 1.0f;

	public float moveLimitX = 12.0f;
	public float moveLimitXNeg = -14.0f;
	public float moveLimitZ = 15.0f;
	public float moveLimitZNeg = -8.0f;
	public float moveInclination = 2.5f;
	public bool forceFocusEvenPause = false;
	public bool interpolation = false;
	public bool LockCameraMove = false;

	float zoomSpeed = 1.0f;
	float _interpolationFactor;
	Vector3 _interpolationStartPos;
	Vector3 _interpolationStartLookat;
	
	Vector2 _previousTouchPos0;
	Vector2 _previousTouchPos1;
	Vector2 _startTouchPos0;
	Vector2 _startTouchPos1;
	
	float _targetHeight = 0.5f;
	
	/// <summary>
	/// Goes false on any two-finger touch and back to true only when no finger remains, so lifting
	/// one finger of a pinch does not start a drag.
	/// </summary>
	bool _releasePinch = true;
	/// <summary>
	/// A two-finger gesture is classified once and keeps its mode until the fingers lift or a
	/// one-finger drag begins.
	/// </summary>
	bool _Zooming = false;
	bool _Rotating = false;
	
	// ----------------- MAIN FUNCTIONS
	
		// ------
	void Start ()
	{
		_target = new GameObject ("CameraTarget");
		_target.transform.position = Vector3.zero + (_targetHeight * Vector3.up);
		
		_distance = distanceMax;
		
		// The unrotated offset puts the camera on the -Z side, so 180 degrees starts the view from
		// +Z.
		_rotation = 180;
	}
	
		// ---------------
	void Update ()
	{
		// While paused, nothing moves unless forceFocusEvenPause is set.
		if (GameManager.Instance.IsPaused && !forceFocusEvenPause)
			return;
		
		// While locked, the camera is not repositioned at all; the lock clears on the first frame
		// the primary button is up.
		if (LockCameraMove) {
			if (Input.GetMouseButton (0) == false)
				LockCameraMove = false;
			
			return;
		}
		
		Vector3 targetPosition = _target.transform.position;
		
		if (forceFocusEvenPause == false)
		{					
			// Touch input is read only while the current player's DraggedType is -1.
			if (GameManager.Instance.CurrentPlayer.DraggedType == -1)
			{
				if (Input.touchCount == 0) 
				{
					_releasePinch = true;
					_Zooming = false;
					_Rotating = false;
				}
				
				if (Input.touchCount == 1 && _releasePinch) // Drag
				{				
					_Zooming = false;
					_Rotating = false;
					
					Touch touch0 = Input.touches[0];
					
					if (touch0.phase == TouchPhase.Began)
						_previousTouchPos0 = touch0.position;
					
					if (touch0.phase == TouchPhase.Moved)
					{						
						// The previous and current touch points are projected onto layer 11 within
						// 100 units, and the target moves by the opposite world delta so the
						// ground stays under the finger.
						Ray rayScreenInitial = Camera.main.ScreenPointToRay (_previousTouchPos0);
						RaycastHit hitInitial = new RaycastHit ();
						
								// layer mask for farmmap
						if (Physics.Raycast (rayScreenInitial, out hitInitial, 100, 1 << 11))
						{
							Ray rayScreenNew = Camera.main.ScreenPointToRay (touch0.position);							
							RaycastHit hitNew = new RaycastHit ();
							
							if (Physics.Raycast (rayScreenNew, out hitNew, 100, 1 << 11))
							{
								targetPosition -= (hitNew.point - hitInitial.point);
								// Drag changes x and z only; the target's height is kept.
								targetPosition.y = _target.transform.position.y;
							} 
						}					
						
						// Stored even when a ray misses, so the next frame measures from here and
						// does not jump.
						_previousTouchPos0 = touch0.position;
					}
				}
				else if (Input.touchCount > 1) // Zoom
				{
					_releasePinch = false;
					
					Touch touch0 = Input.touches[0];
					Touch touch1 = Input.touches[1];
					
					if (touch0.phase == TouchPhase.Began)
						_startTouchPos0 = touch0.position;
					
					if (touch1.phase == TouchPhase.Began)
						_startTouchPos1 = touch1.position;
					
					if (touch0.phase == TouchPhase.Moved && touch1.phase == TouchPhase.Moved)
					{
						// Calcul de la position ancienne des touches pour calculer le deltaPosition..
						Vector2 deltaPos = new Vector2 (0, 0);
						deltaPos += touch0.deltaPosition;
						deltaPos += touch1.deltaPosition;
						
						Vector2 dir = (touch1.position - touch0.position);
						// A value near ±1 means the fingers move along the line between them (a
						// pinch); near 0 means they move across it (a twist).
						float cosine = Vector2.Dot (deltaPos, dir) / (deltaPos.magnitude * dir.magnitude);
						
						float distance = (touch0.position - _startTouchPos0).magnitude + (touch1.position - _startTouchPos1).magnitude;
						
						// The mode is picked only after the summed travel from the start points
						// passes Screen.width/30 pixels in integer division (1920 gives 64).
						// Values between 0.5 and 0.8 pick nothing yet.
						if (_Zooming == false && _Rotating == false && distance > (Screen.width / 30)) {
							if (Mathf.Abs (cosine) > 0.8)
								_Zooming = true;
							else if (Mathf.Abs (cosine) < 0.5)
								_Rotating = true;
						}
						
						// Per-frame motion measured against the positions stored at the end of the
						// last two-finger frame.
						Vector2 deltaPosition0 = touch0.position - _previousTouchPos0;
						Vector2 deltaPosition1 = touch1.position - _previousTouchPos1;
						
						if (_Zooming || _Rotating) {							
							float deltaDistance = 0;
							
							Vector2 newPos0 = touch0.position;
							Vector2 oldProjPos0 = newPos0 - deltaPosition0;
							
							Vector3 point1 = new Vector3 ();
							Vector3 point2 = new Vector3 ();
							Vector3 point3 = new Vector3 ();
							Vector3 point4 = new Vector3 ();
							
							{            
								Ray rayOld = Camera.main.ScreenPointToRay (oldProjPos0);
								RaycastHit hitOld = new RaycastHit ();
								
								Ray rayNew = Camera.main.ScreenPointToRay (newPos0);
								RaycastHit hitNew = new RaycastHit ();
								
								// If either ray misses, that finger adds nothing and its points
								// stay at zero.
								if (Physics.Raycast (rayOld, out hitOld, 100, 1 << 11) && Physics.Raycast (rayNew, out hitNew, 100, 1 << 11)) {
									point1 = hitNew.point;
									point2 = hitOld.point;
									
									deltaDistance += (point1 - point2).magnitude;
								}
							}
							
							Vector2 newPos1 = touch1.position;
							Vector2 oldProjPos1 = newPos1 - deltaPosition1; 
							
							{                                                                                        
								Ray rayOld = Camera.main.ScreenPointToRay (oldProjPos1);
								RaycastHit hitOld = new RaycastHit ();
								
								Ray rayNew = Camera.main.ScreenPointToRay (newPos1);
								RaycastHit hitNew = new RaycastHit ();
								
								if (Physics.Raycast (rayOld, out hitOld, 100, 1 << 11) && Physics.Raycast (rayNew, out hitNew, 100, 1 << 11)) {
									point3 = hitNew.point;
									point4 = hitOld.point;
									
									deltaDistance += (point3 - point4).magnitude;
								}
							}
														
							if (_Zooming) {
								int sign = 1;
								
								// The finger that moved more is checked. touch0 moving against
								// dir, or touch1 moving along it, means they spread apart, so sign
								// -1 shrinks _distance and brings the camera closer.
								if ((deltaPosition0.magnitude > deltaPosition1.magnitude && Vector2.Dot (dir, deltaPosition0) < 0) 
							 	   || (deltaPosition0.magnitude < deltaPosition1.magnitude && Vector2.Dot (dir, deltaPosition1) > 0))
									sign = -1;
								
								_distance += sign * deltaDistance * zoomSpeed;
							}
							
							else if (_Rotating) {								
								Vector3 beforeIntersectPoint, intersectPoint, pivotPoint, pivotOld, pivotNew;
								
								// The finger that moved more turns around the other finger's new
								// ground point, and the angle between its old and new offsets from
								// that pivot is added.
								if (deltaPosition0.magnitude >= deltaPosition1.magnitude) {
									beforeIntersectPoint = point2;
									intersectPoint = point1;
									
									pivotPoint = point3;
								} else {
									beforeIntersectPoint = point4;
									intersectPoint = point3;
									
									pivotPoint = point1;
								}
								
								pivotOld = beforeIntersectPoint - pivotPoint;
								pivotNew = intersectPoint - pivotPoint;
								
								float angle = Vector3.Angle (pivotOld, pivotNew);
								
								int sign = -1;
								
								// Vector3.Angle is unsigned, so the y of the cross product gives
								// the turn direction.
								if (Vector3.Cross (pivotOld, pivotNew).y < 0)
									sign = 1;
								
								_rotation += sign * angle;
							}
						}
					}
					
					// Stored on every two-finger frame, moved or not, so the next delta starts
					// here.
					_previousTouchPos1 = touch1.position;
					_previousTouchPos0 = touch0.position;
				}
			}
			
			// Clamps run every frame, input or not; with the defaults, _distance stays in 1.3..5,
			// target x in -14..12 and z in -8..15.
			if (_distance > distanceMax)
				_distance = distanceMax;
			if (_distance < distanceMin)
				_distance = distanceMin;
			if (targetPosition.x > moveLimitX)
				targetPosition.x = moveLimitX;
			else if (targetPosition.x < moveLimitXNeg)
				targetPosition.x = moveLimitXNeg;
			if (targetPosition.z > moveLimitZ)
				targetPosition.z = moveLimitZ;
			else if (targetPosition.z < moveLimitZNeg)
				targetPosition.z = moveLimitZNeg;
		}
		
		_target.transform.position = targetPosition;
		
		if (interpolation == false) 
		{
			// Example with defaults and _distance 5: back offset -12.5 - 3.7 = -16.2, height 25;
			// at 1.3 it is -3.25 back and 1.69 up.
			transform.position = _target.transform.position + (distanceFactor * (-_distance * moveInclination * Vector3.forward +
                Mathf.Pow(_distance, 2) * Vector3.up + (_distance - 1.3f) * -1f * Vector3.forward));
			
			transform.RotateAround (_target.transform.position, Vector3.up, _rotation);
			transform.LookAt (_target.transform.position);
		} 
		else 
		{
			// The factor grows by half the frame time, so the blend takes about two seconds.
			_interpolationFactor+=Time.deltaTime*0.5f;
			
			// Leaves out the (_distance - 1.3) term, which is zero when _distance is 1.3, the
			// default distanceMin that FocusWithInterpolation sets.
			Vector3 normalPosition = _target.transform.position + (distanceFactor * (-_distance * moveInclination * Vector3.forward +
                Mathf.Pow(_distance, 2) * Vector3.up));

			transform.position = Vector3.Lerp (_interpolationStartPos, normalPosition, _interpolationFactor);
			transform.RotateAround (_target.transform.position, Vector3.up, _rotation);
			transform.LookAt (Vector3.Lerp (_interpolationStartLookat, _target.transform.position, _interpolationFactor) );						
			
			// Vector3.Lerp clamps t at 1, so the overshooting frame lands exactly on the end pose.
			if(_interpolationFactor>1)
				interpolation = false;			
		}	
		
		// Runs after placement: the terrain push acts on this frame's position, and the target
		// lift shows only next frame.
		processCameraCollisions ();		
		processCameraGroundYPosition ();
	}
	
		// ------------
	void processCameraCollisions ()
	{
		// A ray from 5 units above the camera down to it; if layer 9 terrain lies between, the
		// camera is moved 0.1 off the hit surface along its normal. It keeps the LookAt rotation
		// set before the move.
		Vector3 rayPosition = transform.position + 5 * Vector3.up; 
		Vector3 direction = transform.position - rayPosition;		
		float range = direction.magnitude;		
		
		direction.Normalize ();		
		Ray ray = new Ray (rayPosition, direction);
		RaycastHit hit;
		
		LayerMask maskTerrain = 1 << 9;		
		
		if (Physics.Raycast (ray, out hit, range, maskTerrain))
		{
			transform.position = hit.point + hit.normal * 0.1f;
		}
	}
	
		// ---------------
	void processCameraGroundYPosition ()
	{
		Vector3 rayPosition = transform.position;
		Vector3 direction = -Vector3.up;
		// The direction is a unit vector, so the range is 30.
		float range = direction.magnitude * 30;
		
		direction.Normalize ();
		
		Ray ray = new Ray (rayPosition, direction);
		RaycastHit hit;
		
		LayerMask maskGround = 1 << 11;
		
		if (Physics.Raycast (ray, out hit, range, maskGround))
		{
			if (hit.collider.gameObject.layer.ToString () == "11") // on applique que sur l'eau pour voir depuis le dessous
			{
				// Height is taken from the hit object's origin, not the hit point; below
				// distanceMin + 0.3 (1.6 by default) the target rises 0.1 per frame, and drag
				// keeps that height.
				float distance = transform.position.y - hit.transform.position.y;
				
				if (distance < distanceMin + 0.3f) {
					_target.transform.position = _target.transform.position + (new Vector3 (0, 0.1f, 0));
				}
			}
		}
	}
	
		// ------------
	public void Focus (Vector3 position)
	{
		// The target goes a quarter unit above the point with the default height; the camera snaps
		// there on the next Update at the closest zoom.
		_target.transform.position = position + _targetHeight * 0.5f * Vector3.up;
		_distance = distanceMin;		
	}
	
		// ------------
	public void FocusWithInterpolation (Vector3 position)
	{		
		// The old look-at point must be read before the target moves; the camera's current
		// position is the start of the blend.
		_interpolationStartLookat = _target.transform.position;		
		_target.transform.position = position + _targetHeight * 0.5f * Vector3.up;
		_distance = distanceMin;				
			
		interpolation = true;		
		_interpolationFactor = 0;		
		_interpolationStartPos = transform.position;
	}
}
