/*
 * Turns per-frame mouse input into smoothed first-person look rotation. Start freezes the player
 * rigidbody's rotation, records the starting local rotations of this object and the player camera,
 * and reads the yaw limits for Gamemanager._currentLevel from _clampedRotation. Each Update adds
 * the scaled mouse deltas to running yaw and pitch totals and clamps them. It averages each over
 * recent frames, then applies the yaw to this transform and the pitch to the player camera. It
 * also copies the camera's local pose onto the weapon camera.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FPSMouseController : MonoBehaviour {

	[Header("General Control References")]
	[SerializeField]
	private FPSInputManager _localInputs;
	[SerializeField]
	private FPS_States _localFPSControl;
	[SerializeField]
	private Transform _weaponCamera;

	/// <summary>
	/// Running, clamped yaw and pitch totals in degrees, before averaging.
	/// </summary>
	private float _rotationX               = 0.0f;
	private float _rotationY               = 0.0f;
	private Quaternion _xRotation          = Quaternion.identity;
	private Quaternion _yRotation          = Quaternion.identity;
	private Quaternion _orignalRotationFPS = Quaternion.identity;
	private Quaternion _orignalRotationCamera = Quaternion.identity;
	private Transform _cameraTransform;

	[Header("X-Axis Senstivity")]
	[Header("General Mouse Motion Settings")]
	[SerializeField]
	private float _senstivityX_Axis = 4.0f; 
	[SerializeField]
	[Header("Y-Axis Senstivity")]
	private float _senstivityY_Axis = 4.0f;
	[SerializeField]

	[Header("X-Axis Senstivity Multiplier while aiming")]
	private float _aimingSenstivityMultiplier_XAxis = 0.5f;
	[SerializeField]
	[Header("Y-Axis Senstivity Multiplier while aiming")]
	private float _aimingSenstivityMultiplier_YAxis = 0.5f;

	[Header("Maximum Look Up Angle")]
	[Range(-360.0f,360.0f)]
	public float _maximum_YAngle = 60.0f;
	[Header("Minimum Look Down Angle")]
	[Range(-360.0f,360.0f)]
	public float _minimum_YAngle = -60.0f;
	private float _minX;
	private float _maxX;

	[Header("Frame Count for averaging")]
	[SerializeField]
	private float _averageFrameCount = 10.0f;

	/// <summary>
	/// Recent clamped totals used for the moving average; each holds at most _averageFrameCount
	/// entries.
	/// </summary>
	private List<float> _rotationArrayX = new List<float>();
	private List<float> _rotationArrayY = new List<float>();

	[SerializeField]
	private PlayerRotationClamper[] _clampedRotation = new PlayerRotationClamper[10];

	// Use this for initialization
	void Start(){		
		_localFPSControl.localrigidbody.freezeRotation = true;
		_orignalRotationFPS    = transform.localRotation;
		_orignalRotationCamera = _localFPSControl._playerCamera.transform.localRotation;
		_cameraTransform       = _localFPSControl._playerCamera.transform;
		// Gamemanager._currentLevel must be a valid index into _clampedRotation.
		_minX = _clampedRotation[Gamemanager._currentLevel]._minValue;
		_maxX = _clampedRotation[Gamemanager._currentLevel]._maxValue;
	}
	// Update is called once per frame
	void Update () {
		float _avereageRotationX = 0.0f; 
		_rotationX += _localInputs.MouseX * _senstivityX_Axis * ((_localFPSControl.isAiming) ? _aimingSenstivityMultiplier_XAxis : 1.0f); 
		_rotationX = ClampAngle(_rotationX, _minX, _maxX);
		_rotationArrayX.Add(_rotationX);
	
		// Drops the oldest entry once the list grows past the frame count, so with 10 the average
		// covers the last 10 frames.
		if (_rotationArrayX.Count > _averageFrameCount){
			_rotationArrayX.RemoveAt(0);			
		}

		foreach (float _singleRotation in _rotationArrayX){
			_avereageRotationX += _singleRotation;
		}

		// Count is at least 1 here because a value was just added, so the division is defined.
		_avereageRotationX /= _rotationArrayX.Count;

		float _avereageRotationY = 0.0f;
		_rotationY += _localInputs.MouseY * _senstivityY_Axis * ((_localFPSControl.isAiming) ? _aimingSenstivityMultiplier_YAxis : 1.0f);
		_rotationY = ClampAngle(_rotationY, _minimum_YAngle, _maximum_YAngle);
		_rotationArrayY.Add(_rotationY);

		if (_rotationArrayY.Count > _averageFrameCount){
			_rotationArrayY.RemoveAt(0);
		}

		foreach (float _singleRotation in _rotationArrayY){
			_avereageRotationY += _singleRotation;
		}

		_avereageRotationY /= _rotationArrayY.Count;

		_xRotation = Quaternion.AngleAxis(_avereageRotationX, Vector3.up);
		_yRotation = Quaternion.AngleAxis(_avereageRotationY, Vector3.left);

		// Rotations are applied on top of those captured in Start, so zero input keeps the
		// starting orientation.
		transform.localRotation = _orignalRotationFPS * _xRotation;
		_cameraTransform.localRotation = _orignalRotationCamera * _yRotation;
		_weaponCamera.transform.localRotation = _cameraTransform.localRotation;
		_weaponCamera.transform.localPosition = _cameraTransform.localPosition;
	}

	/// <summary>
	/// Wraps once by 360 when beyond ±360, then clamps; for example 370 becomes 10 and, with limits
	/// -60 to 60, stays 10.
	/// </summary>
	float ClampAngle(float _currentAngle, float _minAngle, float _maxAngle){

		if (_currentAngle > 360.0f){
			_currentAngle -= 360.0f;
		}

		if (_currentAngle < -360.0f){
			_currentAngle += 360.0f;
		}

		return  Mathf.Clamp(_currentAngle,_minAngle,_maxAngle);
	}

}
