/*
 * Drives procedural first-person animation by writing local rotations and positions of assigned
 * transforms. FixedUpdate runs weapon tilt from mouse and movement input, eases the head-bob pivot
 * back to rest, and plays breathing sway. Update returns recoil offsets to rest whenever _isFiring
 * is false. Recoil is started from outside through PlayRecoil, which runs a coroutine that rotates
 * _playerRoot and pushes _playerRecoil. That coroutine and Update share _currentRecoilAmmount as a
 * running measure of accumulated upward kick. Because the per-step methods run inside FixedUpdate,
 * their Time.deltaTime reads return the fixed timestep.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FPSAnimation
{
    [Header("Min Intentensity Range for animations")]
	[Header("Procedural Animation Settings")]

    [SerializeField]
    Vector3 _minIntensityRange;
    
    [SerializeField]
    [Header("Max Intentensity Range for animations")]
    Vector3 _maxIntensityRange;

    [SerializeField]
    [Header("Speed Factor")]
    float _speedFactor;

    [Header("Target Transform")]

    [SerializeField]
    Transform _targetTransform;
}

public class FPSAnimations : MonoBehaviour
{

    #region Renference Variables

    [SerializeField]
    [Header("General References")]
    FPS_States _localFPSController;

    [SerializeField]
    FPSInputManager _localInputManager;

    [SerializeField]
    FPSMouseController _localMouseController;

    [SerializeField]
    GameObject _cameraMoveAnimationsObjectReferece;

    [SerializeField]
    Transform _weaponTiltTargetTransform;

    #endregion End Reference Variables.

    #region Breathing Variable

    [SerializeField]
    [Header("Player Breathing Animations")]
    bool _useBreathingAnimations;

    [SerializeField]
    [Range(0,10)]
    float _breathSpeed;

    /// <summary>
    /// Reads and writes _breathSpeed directly, so a new value changes both the sway phase rate and
    /// the slerp weight in handleBreathing.
    /// </summary>
    public float setAimingBreath
    {
        get
        {
            return _breathSpeed;
        }
        set
        {
            _breathSpeed = value;
        }
    }

    /// <summary>
    /// Breathing phase in radians; it advances by _breathSpeed per second and wraps to 0 once past
    /// 2π.
    /// </summary>
    float _breathAngle;

    [SerializeField]
    Transform _weaponBreathTarget;

    [SerializeField]
    Transform _cameraBreathTarget;

    [SerializeField]
    Transform _virtualCenter;

    #endregion Breathing Variable.

    #region Player Motion Settings
    [SerializeField]
    [Header("Player Motion Procedural Animations")]
    float _crouchingHeadBobSpeed;

    [SerializeField]
    float _walkingHeadBobSpeed;

    [SerializeField]
    float _runningHeadBob;

    /// <summary>
    /// Head-bob phase in radians; ResetMoving snaps it to 0 or π, and IsMoving advances it and
    /// wraps it to 0 past 2π.
    /// </summary>
    float _motionAngle;
    /// <summary>
    /// SmoothDamp velocity state for IsMoving; it must persist between calls for the damping to
    /// stay continuous.
    /// </summary>
    float _yVelocity;
    #endregion Player Motion Settings.

    #region Weapon Tilt Properties
    [SerializeField]
    [Header("Weapon Tilt Animations")]
    float _gunTiltSmoothing;

    [SerializeField]
    float _tiltingAngle;

    [SerializeField]
    float _maxTiltAngle;
    #endregion Weapon Tilt Properties.

    #region Weapon Recoil Animations

    [SerializeField]
    [Header("Weapon Recoil")]
    [Space]
    Transform _playerRoot;

    [SerializeField]
    Transform _playerRecoil;

    [SerializeField]
    Camera _mainCamera;

    /// <summary>
    /// Accumulated upward recoil. A limited Recoil adds deltaTime*10 while the value is below the
    /// cap, and Update drains it at 10 per second while not firing, so sustained fire reaches the
    /// cap and then only sideways kick is applied.
    /// </summary>
    float _currentRecoilAmmount;

    #endregion Weapon Recoil Animations.

    #region Explosion Variables
    [Header("Explosion Effect")]
    [SerializeField]
    [Space]
    bool _smooth;

    [SerializeField]
    Transform _cameraExplosionShake;

    float _shakeAmmount;
    float _shakeDuration;
    float _shakeSpeed;
    float _shakePercentage;

    float _startAmmount;
    float _startPercentage;
    #endregion Explosion Variables.

    #region Weapon and Camera Hit/Hurt Animations

    [Space]
    [SerializeField]
    [Header("Weapon Hit Animations")]
    FPSAnimation _weaponHitAnimaiton = new FPSAnimation();

    [SerializeField]
    FPSAnimation _cameraHitAnimaiton = new FPSAnimation();

    [Header("Weapon Fall Animations")]
    [Space]
    [SerializeField]
    FPSAnimation _weaponFallAnimation = new FPSAnimation();

    [SerializeField]
    FPSAnimation _cameraFallAnimaiton = new FPSAnimation();

    [Header("Jump Animations")]
    [Space]
    [SerializeField]
    FPSAnimation _weaponJumpAnimaton = new FPSAnimation();

    [SerializeField]
    FPSAnimation _cameraJumpAnimation = new FPSAnimation();

    [Space]
    [Header("Parkour Animation")]
    [SerializeField]
    FPSAnimation _cameraParokourAnimation = new FPSAnimation();

    #endregion Weapon and Camera Hit/Hurt Animations
    
    bool _isRunning;

    /// <summary>
    /// Set by other code; while it is true Update leaves the recoil offsets alone, so successive
    /// kicks stack.
    /// </summary>
    [HideInInspector]
    public bool _isFiring;

    MoveStates _lastMoveState;  //Move state of the character befour a state update occures.

    [SerializeField]
    float _smoothAmmount = 5;

    /// <summary>
    /// Multiplier applied to the head-bob sway and pitch targets in IsMoving.
    /// </summary>
    float _animationScale = 2;

    bool _isClimbing;

    void Update()
    {
        if (!_isFiring) //When not firing smoothly decrease the displacement of the gun to it's initial position.
        {
            // A weight of deltaTime*10 removes a fixed fraction each frame; at 60 fps about a
            // sixth of the remaining offset goes per frame, so it decays smoothly instead of
            // snapping.
            _playerRecoil.localPosition = Vector3.Lerp(_playerRecoil.localPosition, Vector3.zero, Time.deltaTime * 10);

            _playerRoot.localRotation = Quaternion.Slerp(_playerRoot.localRotation, Quaternion.identity, Time.deltaTime * 10);

            if (_currentRecoilAmmount > 0)
            {
                _currentRecoilAmmount -= Time.deltaTime * 10;
            }
        }
    }

    IEnumerator Recoil(bool _aiming, float _recoilAmount, float _recoilAmountAiming, float _minSideWaysRecoil, float _maxSideWaysRecoil, float _recoilTimer, bool _kickBack, float _weaponKick, bool _limitUpwardRecoil, float _maxUpwardsRecoil)
    {
        //Store an intensity for the recoil based on if the user is aiming or not.
        float _recoilIntensity = _aiming ? -_recoilAmountAiming : -_recoilAmount;
        // Aiming scales the kick to 60 percent; the sign is flipped so that the push below moves
        // along negative local Z. Example: weaponKick 10 while aiming gives -6, so the offset
        // lands between -0.03 and -0.06.
        float _kick = _aiming ? -_weaponKick * 0.6f : -_weaponKick;


        //Initial and Ending position of the Transform and Rotations.
        Vector3 _endPosition = new Vector3();
        Quaternion _endRotation = Quaternion.identity;

        // With limiting on, upward pitch is added only while the accumulated amount is below
        // _maxUpwardsRecoil; once there, the shot gets a sideways yaw only.
        if (_limitUpwardRecoil)
        {
            if (_currentRecoilAmmount < _maxUpwardsRecoil)
            {
                _endRotation = _playerRoot.localRotation * Quaternion.Euler(new Vector3(_recoilIntensity, Random.Range(_minSideWaysRecoil, _maxSideWaysRecoil), 0));

                _currentRecoilAmmount += Time.deltaTime * 10;
            }
            else
            {
                _endRotation = _playerRoot.localRotation * Quaternion.Euler(new Vector3(0, Random.Range(_minSideWaysRecoil, _maxSideWaysRecoil), 0));
            }
        }
        else
        {
            _endRotation = _playerRoot.localRotation * Quaternion.Euler(new Vector3(_recoilIntensity, Random.Range(_minSideWaysRecoil, _maxSideWaysRecoil), 0));
        }

        if (_kickBack)
        {
            _endPosition = _playerRecoil.localPosition + new Vector3(0, 0, Random.Range(_kick / 200, _kick / 100));
        }

        float _t = 0;

        // _t grows by deltaTime/_recoilTimer, so the loop lasts about _recoilTimer seconds. Each
        // frame lerps from the current value toward the target with a growing weight, and the
        // target is reached when _t hits 1. A _recoilTimer of 0 makes _t infinite on the first
        // pass; Lerp and Slerp clamp it to 1, so the kick completes in one frame.
        while (_t < 1)
        {
            _t += Time.deltaTime / _recoilTimer;

            if (_kickBack)
            {
                _playerRecoil.localPosition = Vector3.Lerp(_playerRecoil.localPosition, _endPosition, _t);
            }

            _playerRoot.localRotation = Quaternion.Slerp(_playerRoot.localRotation, _endRotation, _t);
            yield return null;
        }

    }

    public void PlayRecoil(bool _aiming, float _recoilAmount, float _recoilAmountAiming, float _minSideWaysRecoil, float _maxSideWaysRecoil, float _recoilTimer, bool _kickBack, float _weaponKick, bool _limitUpwardRecoil, float _maxUpwardsRecoil)
    {
        // For a pure pitch, the quaternion's x component is sin(angle/2), so x*Rad2Deg*2
        // approximates the pitch in degrees for small angles. For example, x 0.087 gives about 10
        // degrees.
        float _clampedXAngle = _mainCamera.transform.localRotation.x * Mathf.Rad2Deg * 2;
        float _localPlayerXAngle = _playerRoot.transform.localRotation.x * Mathf.Rad2Deg * 2;

        // Recoil starts only when the combined camera and root pitch lies strictly inside the
        // mouse controller's vertical limits; at or beyond either limit the shot produces no kick.
        bool _isUpMax = (_clampedXAngle + _localPlayerXAngle) > _localMouseController._minimum_YAngle && (_clampedXAngle + _localPlayerXAngle) < _localMouseController._maximum_YAngle;

        if (_isUpMax)
        {
            StartCoroutine(Recoil(_aiming, _recoilAmount, _recoilAmountAiming, _minSideWaysRecoil, _maxSideWaysRecoil, _recoilTimer, _kickBack, _weaponKick, _limitUpwardRecoil, _maxUpwardsRecoil));
        }
    }

    void weaponTiltAnimations()
    {
        // Movement alone also enters this branch. With zero mouse deltas its target is identity,
        // the same as the else branch.
        if (_localInputManager.MouseX != 0|| _localInputManager.MouseY != 0|| _localInputManager.GetMovementInput() != Vector2.zero)
        {
            // Horizontal mouse is negated and scaled, then clamped. Example: _tiltingAngle 2,
            // _maxTiltAngle 5, MouseX 3 gives -6, which is clamped to -5 degrees of yaw.
            float _clampedX = Mathf.Clamp(_localInputManager.MouseX * -_tiltingAngle, -_maxTiltAngle, _maxTiltAngle);
            float _clampedY = Mathf.Clamp(_localInputManager.MouseY * _tiltingAngle, -_maxTiltAngle, _maxTiltAngle);

            Quaternion _targetRotation = Quaternion.Euler(_clampedY, _clampedX, 0);
            _weaponTiltTargetTransform.localRotation = Quaternion.Slerp(_weaponTiltTargetTransform.localRotation, _targetRotation, Time.deltaTime * _gunTiltSmoothing);
        }
        else
        {
            _weaponTiltTargetTransform.localRotation = Quaternion.Slerp(_weaponTiltTargetTransform.localRotation, Quaternion.identity, Time.deltaTime * _gunTiltSmoothing);
        }
    }

    /// <summary>
    /// Each fixed step only eases the pivot back to rest; the bobbing motion lives in IsMoving.
    /// </summary>
    void MoveAnimations()
    {
        ResetMoving();
    }

    void ResetMoving()
    {
        // A phase that is neither 0 nor π is snapped to one of them, chosen by an even or odd
        // integer from 0 to 99, so the next bob starts where the sine is zero.
        if (_motionAngle != 0 && _motionAngle != Mathf.PI)
        {
            _motionAngle = (Random.Range(0, 100) % 2 == 0 ? 0 : Mathf.PI);
        }

        _cameraMoveAnimationsObjectReferece.transform.localRotation = Quaternion.Lerp(_cameraMoveAnimationsObjectReferece.transform.localRotation, Quaternion.identity, Time.deltaTime * 10);
    }

    /// <summary>
    /// Advances the head-bob phase by _speed per second and slerps the pivot toward a sway target
    /// for the given move state.
    /// </summary>
    void IsMoving(float _speed, MoveStates _localMoveState)
    {
        _motionAngle += _speed * Time.deltaTime;

        if (_motionAngle > 2 * Mathf.PI)
        {
            _motionAngle = 0;
        }

        // Sin times cos equals sin(2θ)/2, so the pitch bob runs at twice the rate of the sideways
        // sway. SmoothDamp starts from the quaternion's y component and uses a 0.125-second
        // smoothing time.
        if (_localMoveState == MoveStates.Walking || _localMoveState == MoveStates.Crouched)
        {
            float _headBobAngle = Mathf.SmoothDamp(_cameraMoveAnimationsObjectReferece.transform.localRotation.y, Mathf.Sin(_motionAngle) * Mathf.Cos(_motionAngle) * (-1) * _animationScale, ref _yVelocity, 0.125f);

            _cameraMoveAnimationsObjectReferece.transform.localRotation = Quaternion.Slerp(_cameraMoveAnimationsObjectReferece.transform.localRotation, Quaternion.Euler(_headBobAngle * _animationScale * 1.75f, Mathf.Sin(_motionAngle) * _animationScale / 2.5f, 0), Time.deltaTime * _speed);
        }
        else if (_localMoveState == MoveStates.Running)
        {
            float _headBobAngle = Mathf.SmoothDamp(_cameraMoveAnimationsObjectReferece.transform.localRotation.y, Mathf.Sin(_motionAngle) * Mathf.Cos(_motionAngle) * (-1) * _animationScale, ref _yVelocity, 0.125f);

            _cameraMoveAnimationsObjectReferece.transform.localRotation = Quaternion.Slerp(_cameraMoveAnimationsObjectReferece.transform.localRotation, Quaternion.Euler(_headBobAngle * _animationScale * 2, Mathf.Sin(_motionAngle) * _animationScale / 2f, 0), Time.deltaTime * _speed);
        }
    }

    void handleBreathing()
    {
        if (_useBreathingAnimations)
        {
            _breathAngle += _breathSpeed * Time.deltaTime;
            if (_breathAngle > 2*Mathf.PI)
            {
                _breathAngle = 0;
            }

            // While aiming, the target Euler(cos, sin) traces a circle of one degree radius. The
            // slerped result goes to _virtualCenter rather than back to the weapon target. The
            // weight is deltaTime*10*_breathSpeed; for example, speed 2 with a 0.02 step gives
            // 0.4.
            if (_localFPSController.isAiming)
            {
                Quaternion _targetRotation = Quaternion.Slerp(_weaponBreathTarget.localRotation, Quaternion.Euler(Mathf.Cos(_breathAngle), Mathf.Sin(_breathAngle), 0), Time.deltaTime * 10 * _breathSpeed);

                _virtualCenter.localRotation = _targetRotation;
            }
            else
            {
                // The hip-fire sway traces a figure-eight: pitch uses sin*cos at double rate and
                // yaw uses sin/2. The camera eases to rest and the virtual center is reset every
                // step.
                Quaternion _targetRotation = Quaternion.Slerp(_weaponBreathTarget.localRotation, Quaternion.Euler(Mathf.Sin(_breathAngle) * Mathf.Cos(_breathAngle), Mathf.Sin(_breathAngle) / 2, 0), Time.deltaTime * 10 * _breathSpeed);

                _weaponBreathTarget.localRotation = _targetRotation;
                _cameraBreathTarget.localRotation = Quaternion.Slerp(_cameraBreathTarget.localRotation, Quaternion.identity, Time.deltaTime * 10);

                _virtualCenter.transform.localPosition = Vector3.zero;
                _virtualCenter.transform.localRotation = Quaternion.identity;
            }
        }
        else
        {
            // With breathing off, both breath targets ease to identity and the virtual center is
            // held at rest.
            _cameraBreathTarget.localRotation = Quaternion.Slerp(_cameraBreathTarget.localRotation, Quaternion.identity, Time.deltaTime * 10);
            _weaponBreathTarget.localRotation = Quaternion.Slerp(_weaponBreathTarget.localRotation, Quaternion.identity, Time.deltaTime * 10);

            _virtualCenter.transform.localPosition = Vector3.zero;
            _virtualCenter.transform.localRotation = Quaternion.identity;
        }
    }
    

    void FixedUpdate()
    {
        // Tilt, bob reset and breathing each write different transforms, so their order within the
        // step does not change the results.
        weaponTiltAnimations();
        MoveAnimations();
        handleBreathing();
    }
}
