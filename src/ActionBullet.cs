/*
 * Drives the slow-motion kill-cam bullet. setTarget stores the shot data and the full
 * shot-to-target distance. When the object is enabled it points the bullet at the target. Each
 * frame, CheckCamera first switches on the action camera in LookAt mode with slow speed. Later,
 * once the bullet has covered most of the path, it calls KillEnemy. KillEnemy damages the target,
 * slows time and deactivates the bullet. A delayed resumeGameplay then restores normal time and
 * the main camera. Movement uses unscaled time, so changes to Time.timeScale never alter the
 * bullet's speed.
 */
using UnityEngine;
using UnityEngine.Audio;

public class ActionBullet : MonoBehaviour 
{
    [Header("General Refernces")]
    [SerializeField]
    private GameObject _camera;
    [SerializeField]
    private GameObject _mainCamera;
    [SerializeField]
    private FPSUI _cross;

    [Header("Action Camera Settings")]
    [SerializeField]
    private float _cameraLookAtInterval;
    [SerializeField]
    private float _cameraFollowInterval;
    [SerializeField]
    private float _slowMotionDeathInterval;
    [SerializeField]
    private float _cameraActDistPercent;
    [SerializeField]
    private float _cameraFollowPercent;
    [SerializeField]
    private float _bulletMovementSpeed;
    [SerializeField]
    private float _bulletSlowMotionSpeed;

    [Header("Audio SnapShots")]
    [SerializeField]
    private AudioMixerSnapshot _actionCamSnapShot;
    [SerializeField]
    private AudioClip _actionClip;

    //General
    private Vector3 _enemyNormal = Vector3.zero;
    private Vector3 _targetPosition = Vector3.zero;
    private Vector3 _shotPosition = Vector3.zero;
    private float _totalDistance = 0.0f;
    private float _currentBulletSpeed = 0.0f;

    /// <summary>
    /// Receives the shot data through SendMessageUpwards in KillEnemy, so the receiving component
    /// must be on this transform or one of its parents.
    /// </summary>
    private Transform _targetObject;
    private ShotDemage _shotDemage;
    private SmoothLookAt _smoothLookAt;

    /// <summary>
    /// Once true, CheckCamera does nothing more, so each enabled flight plays the kill sequence at
    /// most once. This class never sets it back to false.
    /// </summary>
    [HideInInspector]
    public bool _actionPlayed;

    /// <summary>
    /// LookAtTarget reads whatever _targetPosition holds at enable time, so setTarget must already
    /// have run for the bullet to aim at the new target. Unparenting keeps the bullet's flight free
    /// of its former parent's motion.
    /// </summary>
    private void OnEnable()
    {
        _cross.enabled = false;
        transform.parent = null;
        _smoothLookAt = _camera.GetComponent<SmoothLookAt>();
        LookAtTarget();
    }

    private void Update()
    {
        CheckCamera();
        // Uses unscaledDeltaTime because KillEnemy lowers Time.timeScale. Scaled time would slow
        // the bullet along with the world.
        transform.position += transform.forward * _currentBulletSpeed * Time.unscaledDeltaTime;
    }

    public void setTarget(Vector3 _targetPosition, Vector3 _shotPosition, ShotDemage _shotDemage
                             , Transform _targetObject, Vector3 _enemyNormal)
    {
        this._targetPosition    = _targetPosition;
        this._shotPosition      = _shotPosition;
        this._shotDemage        = _shotDemage;
        this._targetObject      = _targetObject;
        this._enemyNormal       = _enemyNormal;
        // Stored once so CheckCamera can compare distance travelled against it. For example, with
        // shot and target 100 units apart, the kill fires after about 95 units.
        _totalDistance          = Vector3.Distance(_targetPosition, _shotPosition);
        BulletNormalSpeed();
    }

    public void CheckCamera()
    {
        // Distance is measured from the shot origin, not from the target. This works only while
        // the bullet keeps flying straight along the line set by LookAtTarget.
        float _distanceCov = Vector3.Distance(transform.position, _shotPosition);

        // Runs on the first frame while the action camera is still inactive. Activating the camera
        // here means this branch cannot repeat, and later frames fall through to the distance
        // test.
        if (!_camera.activeSelf && !_actionPlayed)
        {
            _smoothLookAt._currentAction            = ActionCamera.LookAt;
            _smoothLookAt.resetCalculatedInterval();
            _smoothLookAt.TargetInterval            = _cameraLookAtInterval;
            SlowMotionSpeed();
            _camera.SetActive(true);
        }
        else if (_distanceCov >= _totalDistance * 0.95f && !_actionPlayed)
        {
            KillEnemy();
            _actionPlayed = true;
        }
    }

    private void LookAtTarget()
    {
        Vector3 _dir = _targetPosition - transform.position;
        transform.rotation = Quaternion.LookRotation(_dir);
    }

    public void BulletNormalSpeed()
    {
        _currentBulletSpeed = _bulletMovementSpeed;
    }

    /// <summary>
    /// Switches the camera from looking at the bullet to following it, with a fresh interval, and
    /// returns the bullet to normal speed.
    /// </summary>
    public void BulletFollow()
    {
        BulletNormalSpeed();
        _smoothLookAt._currentAction = ActionCamera.Follow;
        _smoothLookAt.resetCalculatedInterval();
        _smoothLookAt.TargetInterval = _cameraFollowInterval;
    }

    public void SlowMotionSpeed()
    {
        _currentBulletSpeed = _bulletSlowMotionSpeed;
        // Switches the mixer at once to the kill-cam snapshot. LoadAudioSettings in KillEnemy
        // later replaces it with the player's saved mix.
        _actionCamSnapShot.TransitionTo(0.0f);
        if (Gamemanager._audioManagerInstance.canPlayActionKillSound)
        {
            FPSAudioManager._fpsAudioManager.PlayerKillCameraSound(_actionClip, true, 1.0f);
        }
    }

    public void KillEnemy()
    {
        _currentBulletSpeed             = 0.0f;
        // Detaches the action camera so it stays in place and remains usable after this bullet's
        // GameObject is deactivated below.
        _camera.transform.parent        = null;
        FPSAudioManager._fpsAudioManager.stopKillCameraSound();
        Gamemanager._audioManagerInstance.LoadAudioSettings();
        // DontRequireReceiver lets the call succeed silently when no MessageReceiver method exists
        // up the hierarchy.
        _targetObject.SendMessageUpwards("MessageReceiver", _shotDemage, SendMessageOptions.DontRequireReceiver);
        FPSWeapon._sniperGun.playBloodEffect(_targetPosition, _enemyNormal);
        Time.timeScale                  = 0.3f;
        gameObject.SetActive(false);
        // Invoke counts scaled time, so at the 0.3 time scale set above the 2-second delay lasts
        // about 6.7 real seconds.
        Invoke("resumeGameplay", 2.0f);
    }

    private void resumeGameplay()
    {
        Time.timeScale                  = 1.0f;
        _camera.gameObject.SetActive(false);
        _mainCamera.gameObject.SetActive(true);
    }
}
