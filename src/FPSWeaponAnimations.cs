/*
 * Plays a weapon's clips on a legacy Animation component, with their sounds, and eases the
 * weapon's transforms toward or away from a running pose. Each Play method stops the current clips
 * and asks getLocalAnimationSpeed for a direction of +1 or -1. It scales that by the action's
 * speed setting, starts a reversed clip at its end, plays it and sends a sound to FPSAudioManager.
 * The Get…Time methods return clip lengths in seconds, or 0 when a feature flag is off.
 * MoveAnimations reads the move state from the weapon's _localFPSControl. It eases this transform
 * to the running pose or back to origin, and resets the bob phase _angle that isWalking advances.
 */
using UnityEngine;

/// <summary>
/// RequireComponent makes sure an FPSWeapon exists on the same object, but _localWeaponComponent is
/// still assigned in the inspector rather than looked up.
/// </summary>
[RequireComponent(typeof (FPSWeapon))]
public class FPSWeaponAnimations : MonoBehaviour {
	
	[Header("General References")]
	[Space()]
	[SerializeField] FPSWeapon _localWeaponComponent;
	/// <summary>
	/// Every clip-name string below is a key into this component's states, so each name must match
	/// a clip it holds.
	/// </summary>
	[SerializeField] Animation _localAnimationComponent;

	/// <summary>
	/// Plays every sound here. playGenericSound is used for draw, hide, melee and vault,
	/// PlayReloadSound for all reload stages, and PlayShot for firing.
	/// </summary>
	[SerializeField] FPSAudioManager   _localAudioManager;

	/// <summary>
	/// Each AnimationTime field picks a play direction through getLocalAnimationSpeed.
	/// _fireAnimationTime serves both the aimed and the hip fire clips, and _reloadAnimationTime
	/// serves all five reload clips.
	/// </summary>
	[SerializeField] AnimationTime     _idleAnimationTime;

	[SerializeField] AudioClip _shootAudioClip;

	[SerializeField] AnimationTime     _fireAnimationTime;

	[SerializeField] AnimationTime     _drawAnimationTime;

	[SerializeField] AudioClip _weaponDrawClip;
	[SerializeField] AudioClip _weaponHideClip;
	[Header("Weapon Melee Animations")]
	[Space()]
	[SerializeField] bool      _melee;

	[SerializeField] AudioClip _meleeSound;

	[Header("Vault Animations")]
	[Space()]
	[SerializeField] bool      _vault;

	[SerializeField] AudioClip _vaultSound;
	[SerializeField] AnimationTime     _vaultAnimationTime;
	[SerializeField] AudioClip _normaleReloadSound;
	[SerializeField] AudioClip _completeReloadSound;
	[SerializeField] AnimationTime     _reloadAnimationTime;
	
	/// <summary>
	/// Public flag set from outside this class; while it is true, isRunning keeps the weapon out of
	/// its running pose.
	/// </summary>
	public bool               _isReloading;
	/// <summary>
	/// _reloadBYB gates only the three bullet-by-bullet time getters. PlayStartReload,
	/// PlayInsertReload and PlayStopReload check _reload instead.
	/// </summary>
	[Header("Weapon Reload Bullet by Bullet Animations")]
	[Space()]
	[SerializeField] bool      _reloadBYB;

	[SerializeField] AudioClip _startReloadClip;

	//Insert Clip.
	[SerializeField] AudioClip _insertReloadClip;

	//Stop reloading Clip.
	[SerializeField] AudioClip _stopReloadClip;
	[Space()]
	[SerializeField]
	[Header("Move Animations")]
	GameObject _moveAnimationObject;

	/// <summary>
	/// The weapon running position.
	/// </summary>
	[SerializeField] Vector3 _runningPosition;

	/// <summary>
	/// The weapon running rotation
	/// </summary>
	[SerializeField] Vector3 _runningRotation;

	[Header("Weapon Idle Animation")]
	[Space()]
	[SerializeField] bool     _weaponIdle = true;
	[SerializeField] string   _idleAnimation = "Idle";
	/// <summary>
	/// Range limits only the inspector slider. The value multiplies the ±1 direction, so 0 leaves
	/// the clip frozen at its start or end frame.
	/// </summary>
	[Range(0.0F, 2.0F)]
	[SerializeField] float    _weaponIdleAnimationSpeed = 1.0F;

	[Header("Fire Animation Handling")]
	[Space()]
	[SerializeField] bool     _weaponfire = true; 

	[SerializeField] string   _shootAnimation = "Fire";

	[SerializeField] string   _aimedShootAnimation = "Fire";

	[Range(0.0F, 2.0F)]
	[SerializeField] float    _weaponFireAnimationSpeed = 1.0F;
	[Range(0.0F, 1.0F)]
	[SerializeField] float    _shootVolume = 0.5F;

	[Header("Weapon Draw Animations")]
	[Space()]
	[SerializeField] bool     _weaponDraw = true;

	[SerializeField] string   _drawAnimation = "Draw";
	[Range(0.0F, 2.0F)]
	[SerializeField] float    _weaponDrawAnimationSpeed = 1.0F;
	[Range(0.0F, 1.0F)]
	[SerializeField] float    _drawClipVolume = 0.5F;

	[Space()]
	[Header("Weapon Hide Animations")]
	[SerializeField] bool     _weaponHide = true;

	/// <summary>
	/// Defaults to the same clip name as _drawAnimation, so by default only
	/// _weaponHideAnimationTime and the hide speed and volume set the two apart.
	/// </summary>
	[SerializeField] string   _hideAnimation = "Draw";

	[SerializeField] AnimationTime _weaponHideAnimationTime = AnimationTime.Reverse;

	[Range(0.0F, 2.0F)]
	[SerializeField] float    _weaponHideAnimationSpeed = 1.0F;
	[Range(0.0F, 1.0F)]
	[SerializeField] float    _weaponHideClipVolume = 0.5F;

	[SerializeField] string   _meleeAnimation         = "Melee";

	/// <summary>
	/// With Random, each melee plays forward or backward at random, with equal odds.
	/// </summary>
	[SerializeField] AnimationTime _meleeAnimationTime = AnimationTime.Random;

	[Range(0.0F, 2.0F)]
	[SerializeField] float    _weaponMeleeAnimationSpeed = 1.0F;
	[Range(0.0F, 1.0F)]
	[SerializeField] float    _meleeVolume = 0.5F;

	//Vault animations.
	[SerializeField] string   _vaultAnimation         = "Vault";

	[Range(0.0F, 2.0F)]
	[SerializeField] float    _vaultAnimationSpeed = 1.0F;
	[Range(0.0F, 1.0F)]
	[SerializeField] float    _vaultVolume         = 0.5F;
	[Header("Weapon Reload Animations")]
	[Space()]
	[SerializeField] bool     _reload = true;

	//Normal reload animation.
	[SerializeField] string   _normalReloadAnimation = "Reload";

	//Complete reload animation.
	[SerializeField] string   _completeReloadAnimation = "Reload";

	[Range(0.0F, 2.0F)]
	[SerializeField] float    _weaponReloadAnimationSpeed = 1.0F;
	[Range(0.0F, 1.0F)]
	[SerializeField] float    _reloadVolume = 0.5F;

	//Bullets reload animations.

	//Start reload animation.
	[SerializeField] string   _startReload = "Start";

	//Insert animation.
	[SerializeField] string   _insertReload = "Insert";

	//Stop reloading bullets animation.
	[SerializeField] string   _stopReload = "Stop";
	
	[SerializeField] string   _runAnimationName = "Run Animation";
	/// <summary>
	/// Shared easing rate for every Lerp and Slerp in the movement methods; it is multiplied by
	/// Time.deltaTime to get the fraction of the remaining gap closed per call.
	/// </summary>
	[SerializeField] float    _animatonSpeed = 10.0F;
	/// <summary>
	/// Divisor for the walking bob radius and height. It must be non-zero, because isWalking
	/// divides by it.
	/// </summary>
	[SerializeField] float    _animaeScale = 1.0F;

	/// <summary>
	/// Index 0 gives forward playback and index 1 gives backward playback; getLocalAnimationSpeed
	/// returns one of these two.
	/// </summary>
	private static readonly float[] AnimationTimes = new float[]{
		1.0F,
		-1.0F
	};

	/// <summary>
	/// Velocity state that Mathf.SmoothDamp carries between isWalking calls.
	/// </summary>
	float _yVelocity;

	/// <summary>
	/// Bob phase in radians. isWalking advances it, and isIdle resets it to 0 or PI.
	/// </summary>
	float _angle;

	public FPSWeapon weapon{
		get{
			return _localWeaponComponent;
		}
	}

	/// <summary>
	/// Returns the length of the vault animation.
	/// If true.
	/// </summary>
	/// <returns>The vault time.</returns>
	public float      GetVaultTime(){
		// Lengths are the clips' own lengths and are not divided by any speed setting. A 1 s clip
		// played at speed 2 ends in 0.5 s, yet its getter still returns 1.
		return _vault  ? _localAnimationComponent[_vaultAnimation].length : 0;
	}

	public float      GetMeleeTime(){
		return _melee  ? _localAnimationComponent[_meleeAnimation].length : 0;
	}

	public float      GetReloadTime(bool _isEmpty){
		
		// Mirrors PlayReloadAnimation: _isEmpty selects the complete-reload clip, otherwise the
		// normal one.
		if(_isEmpty)
			return _reload ? _localAnimationComponent[_completeReloadAnimation].length : 0;
		else
			return _reload ? _localAnimationComponent[_normalReloadAnimation].length   : 0;
	} 

	public float      GetStartReloadTime(){
		return _reloadBYB ? _localAnimationComponent[_startReload].length  : 0;
	}

	public float      GetInsertBulletTime(){
		return _reloadBYB ? _localAnimationComponent[_insertReload].length : 0;
	}

	public float      GetStopReloadTime(){
		return _reloadBYB ? _localAnimationComponent[_stopReload].length : 0;
	}

	public float      GetDrawTime(){
		return _weaponDraw ? _localAnimationComponent[_drawAnimation].length : 0;
	}

	public float      GetHideTime(){
		return _weaponHide ? _localAnimationComponent[_hideAnimation].length : 0;
	}

	//Play the idle animation.
	public void PlayIdleAnimation(){

		// Stopping everything first means the chosen clip plays alone. With the feature flag off,
		// the call just leaves the weapon with no clip playing.
		_localAnimationComponent.Stop();

		if(_weaponIdle){

			float _speed = getLocalAnimationSpeed(_idleAnimationTime);

			// Example: a direction of -1 and a speed setting of 1.5 give a state speed of -1.5.
			_localAnimationComponent[_idleAnimation].speed = _speed * _weaponIdleAnimationSpeed;

			// A negative speed plays time downward, so the clip starts at its end and runs back to
			// 0. A 2 s clip at -1.5 plays from 2 to 0 in about 1.33 s.
			_localAnimationComponent[_idleAnimation].time = _speed < 0 ? _localAnimationComponent[_idleAnimation].length : 0;

			_localAnimationComponent.Play(_idleAnimation);
		}
		
	} 

	//Play vault animation.
	public void PlayVaultAnimation(){

		_localAnimationComponent.Stop();

		if(_vault){

			float _speed = getLocalAnimationSpeed(_vaultAnimationTime);

			// Only the ±1 direction is applied here; no speed setting scales the vault clip.
			_localAnimationComponent[_vaultAnimation].speed = _speed;

			_localAnimationComponent[_vaultAnimation].time = _speed < 0 ? _localAnimationComponent[_vaultAnimation].length : 0;

			_localAnimationComponent.Play(_vaultAnimation);

			_localAudioManager.playGenericSound(_vaultSound, _vaultVolume);

		}
		
	} 

	//Play melee animation.
	public void PlayMeleeAnimaiton(){

		_localAnimationComponent.Stop();

		if(_melee){

			float _speed = getLocalAnimationSpeed(_meleeAnimationTime);

			_localAnimationComponent[_meleeAnimation].speed = _speed * _weaponMeleeAnimationSpeed;

			_localAnimationComponent[_meleeAnimation].time = _speed < 0 ? _localAnimationComponent[_meleeAnimation].length : 0;

			_localAnimationComponent.Play(_meleeAnimation);

			_localAudioManager.playGenericSound(_meleeSound, _meleeVolume);

		}

	}

	//Play draw animation.
	public void PlayDrawAnimation(){
		
		_localAnimationComponent.Stop();

		if(_weaponDraw){

			float _speed = getLocalAnimationSpeed(_drawAnimationTime);

			_localAnimationComponent[_drawAnimation].speed = _speed * _weaponDrawAnimationSpeed;

			_localAnimationComponent[_drawAnimation].time = _speed < 0 ? _localAnimationComponent[_drawAnimation].length : 0;

			_localAnimationComponent.Play(_drawAnimation);

			_localAudioManager.playGenericSound(_weaponDrawClip, _drawClipVolume);

		}

	} 

	//Play hide animation.
	public void PlayHideAnimation(){

		_localAnimationComponent.Stop();

		if(_weaponHide){

			float _speed = getLocalAnimationSpeed(_weaponHideAnimationTime);

			_localAnimationComponent[_hideAnimation].speed = _speed * _weaponHideAnimationSpeed;

			_localAnimationComponent[_hideAnimation].time = _speed < 0 ? _localAnimationComponent[_hideAnimation].length : 0;

			_localAnimationComponent.Play(_hideAnimation);

			_localAudioManager.playGenericSound(_weaponHideClip, _weaponHideClipVolume);

		}

	} 

	//Play reload animation.
	public void PlayReloadAnimation(bool _localEmpty){

		// The empty flag chooses between the complete and normal reload clips and sounds. Both
		// branches are skipped when _reload is off, after the Stop above.
		_localAnimationComponent.Stop();

		if(_localEmpty){

			if(_reload){
				
				float _speed = getLocalAnimationSpeed(_reloadAnimationTime);
				
				_localAnimationComponent[_completeReloadAnimation].speed = _speed * _weaponReloadAnimationSpeed;
				
				_localAnimationComponent[_completeReloadAnimation].time = _speed < 0 ? _localAnimationComponent[_completeReloadAnimation].length : 0;
				
				_localAnimationComponent.Play(_completeReloadAnimation);

				_localAudioManager.PlayReloadSound(_completeReloadSound, _reloadVolume);
			}

		}else{

			if(_reload){
				
				float _speed = getLocalAnimationSpeed(_reloadAnimationTime);
				
				_localAnimationComponent[_normalReloadAnimation].speed = _speed * _weaponReloadAnimationSpeed;
				
				_localAnimationComponent[_normalReloadAnimation].time = _speed < 0 ? _localAnimationComponent[_normalReloadAnimation].length : 0;
				
				_localAnimationComponent.Play(_normalReloadAnimation);

				_localAudioManager.PlayReloadSound(_normaleReloadSound, _reloadVolume);
			}

		}

	} 

	//Play start reload animation.
	public void PlayStartReload(){

		_localAnimationComponent.Stop();

		// Each bullet-by-bullet stage clears the current clip first, so a caller drives the start,
		// the repeated inserts and the stop in order, waiting on the matching Get…Time value
		// between calls.
		if(_reload){
			
			float _speed = getLocalAnimationSpeed(_reloadAnimationTime);
			
			_localAnimationComponent[_startReload].speed = _speed * _weaponReloadAnimationSpeed;
			
			_localAnimationComponent[_startReload].time = _speed < 0 ? _localAnimationComponent[_startReload].length : 0;
			
			_localAnimationComponent.Play(_startReload);

			_localAudioManager.PlayReloadSound(_startReloadClip, _reloadVolume);

		}
	
	} 

	//Play insert reaload animation.
	public void PlayInsertReload(){

		_localAnimationComponent.Stop();

		if(_reload){

			float _speed = getLocalAnimationSpeed(_reloadAnimationTime);

			_localAnimationComponent[_insertReload].speed = _speed * _weaponReloadAnimationSpeed;

			_localAnimationComponent[_insertReload].time = _speed < 0 ? _localAnimationComponent[_insertReload].length : 0;

			_localAnimationComponent.Play(_insertReload);

			_localAudioManager.PlayReloadSound(_insertReloadClip, _reloadVolume);
		}

	}

	//Play stop reload animation.
	public void PlayStopReload(){

		_localAnimationComponent.Stop();

		if(_reload){

			float _speed = getLocalAnimationSpeed(_reloadAnimationTime);

		    // As with vault, only the ±1 direction is applied; _weaponReloadAnimationSpeed does
		    // not scale this clip.
		    _localAnimationComponent[_stopReload].speed = _speed;

			_localAnimationComponent[_stopReload].time = _speed < 0 ? _localAnimationComponent[_stopReload].length : 0;

			_localAnimationComponent.Play(_stopReload);

			_localAudioManager.PlayReloadSound(_stopReloadClip, _reloadVolume);
		}

	}

	/// <summary>
	/// Ends a reload early by stopping every clip and having the audio manager stop its reload
	/// sound.
	/// </summary>
	public void StopReload(){

		_localAnimationComponent.Stop();

		_localAudioManager.StopReload();
	}

	//Play shooting animation.
	public void PlayShootingAnimation(bool _localAiming){

		// Unlike the other Play methods, this one does not call Stop first. Animation.Play still
		// stops other clips on the same layer by default.
		if(_localAiming){
			
			if(_weaponfire){

				float _speed = getLocalAnimationSpeed(_fireAnimationTime);

				_localAnimationComponent[_aimedShootAnimation].speed = _speed * _weaponFireAnimationSpeed;

				_localAnimationComponent[_aimedShootAnimation].time = _speed < 0 ? _localAnimationComponent[_aimedShootAnimation].length : 0;

				_localAnimationComponent.Play(_aimedShootAnimation);

				_localAudioManager.PlayShot(_shootAudioClip, _shootVolume);
			}

		}else{
			
			if(_weaponfire){
				
				float _speed = getLocalAnimationSpeed(_fireAnimationTime);
				
				_localAnimationComponent[_shootAnimation].speed = _speed * _weaponFireAnimationSpeed;
				
				_localAnimationComponent[_shootAnimation].time = _speed < 0 ? _localAnimationComponent[_shootAnimation].length : 0;
				
				_localAnimationComponent.Play(_shootAnimation);
				
				_localAudioManager.PlayShot(_shootAudioClip, _shootVolume);
			}

		}

	}

	/// <summary>
	/// Plays no clip. When aiming with firing enabled, it adds _jerkAmmount to the weapon's
	/// _aimBreathingMovement and plays the shot sound; when not aiming, it does nothing.
	/// </summary>
	public void PlaySniperProceduralShootingAnimation(bool _localAiming, float _jerkAmmount){

		if(_localAiming){
			
			if(_weaponfire){

				weapon._aimBreathingMovement += _jerkAmmount;
				
				_localAudioManager.PlayShot(_shootAudioClip, _shootVolume);
			}

		}

	}

	//Make the weapon run.
	public void MoveAnimations(){

		//Running animation.
		
		isIdle ();
		
		// isIdle runs first on every call. So when not running, the move object, and the weapon if
		// not aiming, are eased toward origin twice per call: once here and once in stopRunning.
		isRunning(weapon._localFPSControl._moveState); //Running calculation.

	}

	/// <summary>
	/// Checks if the player is running.
	/// </summary>
	/// <param name="_localState">_local state.</param>
	public void isRunning(MoveStates _localState){

		// The running pose applies only while the move state is Running, no reload is flagged and
		// the controller is not climbing; any other case eases back.
		if(_localState == MoveStates.Running && !_isReloading && !weapon._localFPSControl._isClimbing){
			
			// Lerp and Slerp clamp t to [0,1]. With _animatonSpeed 10 and a deltaTime of 0.02, t
			// is 0.2, so each call closes 20% of the remaining gap; a t of 1 or more snaps
			// straight to the pose.
			transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(_runningRotation), _animatonSpeed * Time.deltaTime);
			
			transform.localPosition = Vector3.Lerp(transform.localPosition, _runningPosition, _animatonSpeed * Time.deltaTime);
			
		}else{
			
			stopRunning();
			
		}

	}
	
	/// <summary>
	/// Checks if the player is walking.
	/// </summary>
	/// <param name="_localSpeed">_local speed.</param>
	public void isWalking(float _localSpeed){

		// The phase grows by _localSpeed radians per second. Past 2π it is set to 0, not reduced
		// by 2π, so the bob restarts from the top of its circle.
		_angle += Time.deltaTime * _localSpeed;
		
		if (_angle > 2 * Mathf.PI){
			_angle = 0;
		}
		
		float yTargetPos = Mathf.Sin(_angle) * Mathf.Cos(_angle) * -1 / (_animaeScale * 5);
		
		float yPos = Mathf.SmoothDamp(_moveAnimationObject.transform.position.y, yTargetPos, ref _yVelocity, 0.125F);
		
		// Moves the object around a circle of radius 1/(10·_animaeScale) and keeps z. With a scale
		// of 1 and _angle = π/2, the position becomes (0.1, 0, z).
		_moveAnimationObject.transform.localPosition = new Vector3(Mathf.Sin(_angle) / (_animaeScale * 10), Mathf.Cos(_angle) / (_animaeScale * 10), _moveAnimationObject.transform.localPosition.z);

	}

	/// <summary>
	/// Stops the running.
	/// </summary>
	public void stopRunning(){

		_moveAnimationObject.transform.localPosition = Vector3.Lerp(_moveAnimationObject.transform.localPosition, Vector3.zero, Time.deltaTime * _animatonSpeed);
		
		_moveAnimationObject.transform.localRotation = Quaternion.Slerp(_moveAnimationObject.transform.localRotation, Quaternion.identity , _animatonSpeed * Time.deltaTime);

		// The weapon transform is returned to origin only when not aiming; the move object is
		// always eased back.
		if(!weapon._localFPSControl.isAiming)
			returnToOrigin();
		
	}

	/// <summary>
	/// Returns the player to origin position.
	/// </summary>
	public void returnToOrigin(){
		
		// Eases this transform, not the move object, toward zero position and identity rotation.
		transform.localPosition = Vector3.Lerp(transform.localPosition, Vector3.zero, _animatonSpeed * Time.deltaTime);
		
		transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.identity , _animatonSpeed * Time.deltaTime);
		
	}

	/// <summary>
	/// Checks if the player is idle.
	/// </summary>
	void isIdle(){
		
		_moveAnimationObject.transform.localPosition = Vector3.Lerp(_moveAnimationObject.transform.localPosition, Vector3.zero, Time.deltaTime * _animatonSpeed);
		
		_moveAnimationObject.transform.localRotation = Quaternion.Slerp(_moveAnimationObject.transform.localRotation, Quaternion.identity, _animatonSpeed * Time.deltaTime);

		// Skipped while aiming, so the aim pose set elsewhere is not pulled back toward origin.
		if(!weapon._localFPSControl.isAiming){
			transform.localPosition = Vector3.Lerp(transform.localPosition, Vector3.zero, Time.deltaTime * _animatonSpeed);
			
			transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.identity , _animatonSpeed * Time.deltaTime);
		}
		
		// Random.Range(0,100) gives an int from 0 to 99; an even roll sets 0, and an odd roll sets
		// PI.
		if(_angle != 0 || _angle != Mathf.PI)
			_angle = Random.Range(0,100) % 2 == 0 ? 0f : Mathf.PI;
	}

	/// <summary>
	/// Gets the local animation speed.
	/// </summary>
	/// <returns>The local animation speed.</returns>
	/// <param name="_localAnimationTime">_local animation time.</param>
	float getLocalAnimationSpeed(AnimationTime _localAnimationTime){

		// The int overload of Random.Range excludes its maximum, so this picks index 0 or 1 with
		// equal odds.
		if(_localAnimationTime == AnimationTime.Random)
			return AnimationTimes[Random.Range(0, 2)];

		// The enum value cast to int is used directly as an index, so any member other than Random
		// must convert to 0 or 1.
		return AnimationTimes[(int)_localAnimationTime];
	}
}
