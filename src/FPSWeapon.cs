/*
 * Runs one first-person firearm. Each frame, Update reads input flags from _localInputManager,
 * chooses between reloading, firing and aiming, and passes the aiming and firing state to the
 * camera animations and the movement controller. FixedUpdate widens or narrows the spread that
 * randomises every shot ray. Firing sets cooldown timestamps, spends rounds, casts rays from the
 * main or scope camera and sends each hit, by collider tag, to a damage message, the ActionBullet
 * or an impact particle. Ammo is held as loaded rounds plus a pool of reserve rounds seeded in
 * Start, and the reload coroutines move rounds from one to the other while _reloading blocks
 * firing and aiming. Nothing runs until Select's draw animation sets _weaponActive; Deselect and
 * FastDeselectWeapon clear that state and deactivate the GameObject.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(FPSWeaponAnimations))]
public class FPSWeapon : MonoBehaviour
{
	[SerializeField]
	private string _weaponName = "Weapon";
	[SerializeField]
	[Header("General References")]
	private Camera _mainCamera;
	public FPS_States _localFPSControl;
	[SerializeField]
	private FPSAnimations _localCameraAnimations;
	[SerializeField]
	private FPSWeaponManager _localWeaponManager;
	[SerializeField]
	private FPSUI _localCrossManager;
	[SerializeField]
	private FPSBulletMarkManager _localMarkManager;
	[SerializeField]
	private FPSWeaponAnimations _localWeaponAnimations;
	[SerializeField]
	private FPSInputManager _localInputManager;
	[SerializeField]
	[Range(0f, 2.5f)]
	private float _weaponWeight = 1f;
	[SerializeField]
	private ReloadStyle _localWeaponReloadStyle = ReloadStyle.Magzines;
	[SerializeField]
	private DemageMode _localWeaponDemageMode = DemageMode.ConstantDemange;
	[SerializeField]
	private LayerMask _localCullingMask = 1;
	[Header("Weapon Type")]
	[Header("Weapon Identity Settings")]
	[SerializeField]
	[Space]
	private int _weaponID;
	[Header("Weapon Physical Settings")]
	[SerializeField]
	[Space]
	private bool _canMelee;
	[SerializeField]
	private float _fireRate = 0.50f;
	[SerializeField]
	private float _shotForce = 50f;
	[SerializeField]
	private float _weaponRange = 100f;
	[SerializeField]
	private int _pelletCount = 6;
	[SerializeField]
	private int _burstCount = 3;
	[Header("Weapon Cross Hair Settings")]
	[SerializeField]
	[Space]
	private CrossHairs _localCrossHairStyle;
	[Header("Weapon Cross Spread Settings")]
	[SerializeField]
	[Space]
	private float _baseSpread = 4f;
	[SerializeField]
	private float _maxSpread = 6f;
	[SerializeField]
	private float _baseSpreadCrouch = 3f;
	[SerializeField]
	private float _spreadAIM = 0.4f;
	[SerializeField]
	private float _spreadPerShot = 2f;
	[SerializeField]
	private float _spreadWhenMoving = 2f;
	[SerializeField]
	private float _spreadWhenShooting = 2f;
	[SerializeField]
	[Header("Weapon Shooting Settings")]
	[Space]
	private FireMode _localWeaponFireMode;
	[SerializeField]
	private bool _infiniteAmmo;
	[SerializeField]
	private int _magzineSize;
	[SerializeField]
	private int _numberOfMagzines;
	[SerializeField]
	private int _maximumNumberOfMagzines;
	[SerializeField]
	private bool _weaponGoesToIdle;
	/// <summary>
	/// Rounds currently loaded; firing needs it above zero.
	/// </summary>
	private int _remaingingAmmoCount;
	/// <summary>
	/// Reserve rounds, not a count of magazines: Start fills it with _magzineSize times the
	/// magazine count, and reloads subtract single rounds from it.
	/// </summary>
	private int _remaingMagzineCount;
	/// <summary>
	/// Set in Start to the instance that started last, so other code can reach this weapon without
	/// a reference.
	/// </summary>
	public static FPSWeapon _sniperGun;
	[SerializeField]
	[Range(0f, 100f)]
	[Header("Weapon Demage Settings")]
	[Space]
	private float _minDemage;
	[SerializeField]
	[Range(0f, 100f)]
	private float _maxDemage;
	[SerializeField]
	private float _spread;
	[SerializeField]
	[Header("Weapon Aiming Positioning")]
	private bool _aimDownSights;
	[SerializeField]
	private Vector3 _aimPosition = Vector3.zero;
	[SerializeField]
	private Vector3 _aimRotation = Vector3.zero;
	[Header("Procedural Sniper Shooting")]
	[Space]
	[SerializeField]
	private bool _useProcdeuralSniperShots;
	[SerializeField]
	[Range(0f, 100f)]
	private float _jerkAmmount;
	[SerializeField]
	[Range(0f, 200f)]
	private float _restoreInterval;
	[SerializeField]
	[Header("Weapon zoom settings")]
	[Space]
	private bool _zoom = true;
	[SerializeField]
	private float _zoomFOV = 50f;
	[SerializeField]
	private float _aimSpeed = 10f;
	[SerializeField]
	private float _rifleScopeFOV = 3f;
	[SerializeField]
	[Header("Weapon Scope Settings")]
	[Space]
	private bool _scope;
	[SerializeField]
	[Range(0f, 100f)]
	private float _normalBreathingSpeed;
	[Range(0f, 100f)]
	public float _aimBreathingMovement;
	private float _targetBreathingMovement;
	[SerializeField]
	private GameObject _scopeCrossHair;
	[SerializeField]
	private GameObject _scopeCamera;
	[SerializeField]
	private GameObject _scopeRenderer;
	[SerializeField]
	private FPSRifleScope _rifleScope;
	[Header("Weapon Recoil Settings")]
	[SerializeField]
	[Space]
	private bool _recoil = true;
	[SerializeField]
	private float _recoilIntensity = 0.5f;
	[SerializeField]
	private float _recoilIntensityAiming = 0.5f;
	[SerializeField]
	private float _maxUpWardRecoil = 3f;
	[SerializeField]
	private float _minSideWayRecoil = -0.5f;
	[SerializeField]
	private float _maxSideWayRecoil = 0.5f;
	[SerializeField]
	private bool _limitUpWardRecoil;
	[SerializeField]
	private bool _weaponKickBack;
	[SerializeField]
	private float _weaponKick = 0.5f;
	[SerializeField]
	private float _recoilTimer = 0.1f;
	[SerializeField]
	private float _xOffset = 90f;
	[Space]
	[Header("Weapon Spread Settings")]
	private float _nextFireTime;
	private float _nextReloadTime;
	private float _nextVaultTime;
	private float _firingTime;
	private bool _fighting;
	[SerializeField]
	private bool _weaponActive;
	private bool _aiming;
	private bool _reloading;
	[Header("Weapon Muzzle Settings")]
	[Space]
	[SerializeField]
	private bool _weaponMuzzle;
	[SerializeField]
	private GameObject _weaponMuzzleParticle;
	[SerializeField]
	private float _yOffset;
	[Space]
	[SerializeField]
	[Header("Weapon Smoke Settings")]
	private bool _smoke;
	[SerializeField]
	private GameObject _weaponSmokeParticle;
	[SerializeField]
	private Transform _smokeTransform;
	[Header("Weapon Tracer Settings")]
	[SerializeField]
	[Space]
	private bool _tracer = true;
	[SerializeField]
	private GameObject _bulletTracerPrefab;
	[SerializeField]
	private float _tracerSpeed = 200f;
	[SerializeField]
	private Transform _tracerTransform;
	[Header("Weapon Shell Settings")]
	[SerializeField]
	[Space]
	private bool _shells;
	[SerializeField]
	private GameObject _shellPrefab;
	[SerializeField]
	private Transform _shellEjactionTransform;
	[SerializeField]
	private float _delayToInstantiateShell;
	[SerializeField]
	private float _minEjactionForce = 2f;
	[SerializeField]
	private float _maxEjactionForce = 5f;
	[SerializeField]
	[Header("Blood Effects")]
	[Space]
	private GameObject[] _bloodEffects;
	[SerializeField]
	[Space]
	[Header("Bullet Impact Particles")]
	private GameObject _genericImpactParticleReference;
	[SerializeField]
	[Space]
	[Header("Image Effects")]
	private bool _enableChromarticAbbreation;
	[SerializeField]
	private UISprite _focusVignetteAndChromaticAbbreation;
	[SerializeField]
	[Space]
	[Tooltip("Change the cross hair color on the basis of the target it's hitting.")]
	[Header("Weapon Optimization Settings")]
	private bool _checkCurrentTarget;
	[SerializeField]
	[Header("Sniper UI References")]
	private UILabel _ammoCount;
	[Header("Action Camera References")]
	[SerializeField]
	private ActionBullet _actionKillBullet;
	/// <summary>
	/// _usedBullets counts every round spent; _realTotalBullets is the round count granted by the
	/// sniper settings, so any shot past it draws on IOStream.
	/// </summary>
	private int _usedBullets;
	private int _realTotalBullets;
	private bool _isIdle;
	/// <summary>
	/// True only when both the loaded count and the reserve pool are zero.
	/// </summary>
	public bool OutOfAmmo => _remaingingAmmoCount == 0 && _remaingMagzineCount == 0;

	private void OnEnable()
	{
		// Runs on every activation, so a weapon with ID 0 always comes back with the vignette
		// hidden and a 50 degree field of view.
		DisableAbbreationForKnife();
	}

	private void Start()
	{
		_sniperGun = this;
		// Sniper settings override the magazine values set in the inspector. Example: size 5 and 3
		// magazines give _realTotalBullets 5*(3+1)=20, 5 loaded, and a reserve of 15 plus
		// IOStream's extra rounds, so an extra count of 4 shows "5/19".
		_magzineSize = FPSSniperManager._sniperManager.getSniperSettings._magzineSize;
		_numberOfMagzines = FPSSniperManager._sniperManager.getSniperSettings._availableMagzine;
		_realTotalBullets = _magzineSize * (_numberOfMagzines + 1);
		_remaingingAmmoCount = _magzineSize;
		_remaingMagzineCount = _magzineSize * _numberOfMagzines + IOStream.getAvailableBullets();
		// Stores the inspector breathing value as the rest target that AimDownSights eases back
		// to.
		_targetBreathingMovement = _aimBreathingMovement;
		_ammoCount.text = _remaingingAmmoCount + "/" + _remaingMagzineCount;
	}

	private void Update()
	{
		if (_weaponActive)
		{
			if (_localWeaponAnimations != null)
			{
				// The animations count as reloading during a reload and also until
				// _nextReloadTime, which covers the stop-reload animation of bullet-by-bullet
				// reloads.
				_localWeaponAnimations._isReloading = (_reloading || _nextReloadTime > Time.time);
			}
			GetUserInput();
			if (_localCrossManager != null)
			{
				UpdateUI();
			}
			if (_aimDownSights)
			{
				AimDownSights();
			}
			// Tells the camera it is firing during the 0.1 s window after each shot; aiming state
			// is copied to the controller after input is read, so it reflects this frame.
			_localCameraAnimations._isFiring = (_firingTime > Time.time);
			_localFPSControl.isAiming = _aiming;
		}
	}

	private void FixedUpdate()
	{
		if (_weaponActive)
		{
			if (_localWeaponAnimations != null)
			{
				_localWeaponAnimations.MoveAnimations();
			}
			// Runs at the physics step, so Time.deltaTime inside UpdateSpread is the fixed step.
			UpdateSpread();
		}
	}

	private void AimDownSights()
	{
		// Each Lerp uses Time.deltaTime * _aimSpeed as its factor, so pose, field of view and
		// vignette close a fixed fraction of the gap every frame and never land exactly on the
		// target.
		if (_aiming)
		{
			if (_scope)
			{
				_scopeCrossHair.SetActive(true);
				_scopeCamera.SetActive(true);
				_scopeRenderer.SetActive(true);
			}
			transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(_aimRotation), Time.deltaTime * _aimSpeed);
			transform.localPosition = Vector3.Lerp(transform.localPosition, _aimPosition, Time.deltaTime * _aimSpeed);
			// If _aimBreathingMovement is changed from outside, it eases back to the value
			// captured in Start at a rate set by _restoreInterval.
			_aimBreathingMovement = Mathf.Lerp(_aimBreathingMovement, _targetBreathingMovement, Time.deltaTime * _restoreInterval);
			_localCameraAnimations.setAimingBreath = _aimBreathingMovement;
			if (_zoom)
			{
				_mainCamera.fieldOfView = Mathf.Lerp(_mainCamera.fieldOfView, _zoomFOV, Time.deltaTime * _aimSpeed);
			}
			if (_enableChromarticAbbreation)
			{
				_focusVignetteAndChromaticAbbreation.color = Color.Lerp(_focusVignetteAndChromaticAbbreation.color, new Color(_focusVignetteAndChromaticAbbreation.color.r, _focusVignetteAndChromaticAbbreation.color.g, _focusVignetteAndChromaticAbbreation.color.b, 1f), Time.deltaTime * _aimSpeed);
			}
		}
		else
		{
			if (_scope)
			{
				_scopeCrossHair.SetActive(false);
				_scopeCamera.SetActive(false);
				_scopeRenderer.SetActive(false);
			}
			if (_zoom)
			{
				// Unaimed field of view is fixed at 50, the same value DisableAbbreationForKnife
				// sets.
				_mainCamera.fieldOfView = Mathf.Lerp(_mainCamera.fieldOfView, 50f, Time.deltaTime * _aimSpeed);
			}
			if (_enableChromarticAbbreation)
			{
				_focusVignetteAndChromaticAbbreation.color = Color.Lerp(_focusVignetteAndChromaticAbbreation.color, new Color(0f, 0f, 0f, 0f), Time.deltaTime * _aimSpeed);
			}
			// When not aiming, the weapon's local pose is not moved back here.
			_localCameraAnimations.setAimingBreath = _normalBreathingSpeed;
		}
	}

	private void UpdateSpread()
	{
		// Clamping first keeps spread between _spreadAIM and _maxSpread (0.4 to 6 by default)
		// whatever the branches below do.
		_spread = Mathf.Clamp(_spread, _spreadAIM, _maxSpread);
		// Moving or inside the firing window: aiming eases toward the standing or crouched base
		// spread, and hip fire grows spread linearly. The rate is _spreadPerShot while firing and
		// _spreadWhenMoving otherwise.
		if (_localFPSControl._moveState != MoveStates.Idle || _firingTime > Time.time)
		{
			if (_aiming)
			{
				if (_localFPSControl.isCrouched)
				{
					if (_spread != _baseSpreadCrouch)
					{
						_spread = Mathf.Lerp(_spread, _baseSpreadCrouch, ((_firingTime <= Time.time) ? _spreadWhenMoving : _spreadPerShot) * Time.deltaTime);
					}
				}
				else if (_spread != _baseSpread)
				{
					_spread = Mathf.Lerp(_spread, _baseSpread, ((_firingTime <= Time.time) ? _spreadWhenMoving : _spreadPerShot) * Time.deltaTime);
				}
			}
			else if (_spread < _maxSpread)
			{
				// Example: hip fire while walking, spread 4, _spreadWhenMoving 2, with a 0.02 s
				// step, adds 0.04 per step, reaching the maximum of 6 after 50 steps.
				_spread += ((_firingTime <= Time.time) ? _spreadWhenMoving : _spreadPerShot) * Time.deltaTime;
			}
		}
		else if (_aiming)
		{
			if (_spread != _spreadAIM)
			{
				_spread = Mathf.Lerp(_spread, _spreadAIM, _spreadWhenMoving * Time.deltaTime);
			}
		}
		else if (_localFPSControl.isCrouched && _baseSpreadCrouch != _baseSpread)
		{
			if (_spread != _baseSpreadCrouch)
			{
				_spread = Mathf.Lerp(_spread, _baseSpreadCrouch, _spreadWhenMoving * Time.deltaTime);
			}
		}
		else if (_spread != _baseSpread)
		{
			_spread = Mathf.Lerp(_spread, _baseSpread, _spreadWhenMoving * Time.deltaTime);
		}
	}

	private void GetUserInput()
	{
		// Reloading needs the magazine to be short of full, reserve rounds left, and no cooldown,
		// vault, climb or fight in progress.
		bool _canReload = _nextReloadTime < Time.time && !_reloading && _remaingingAmmoCount < _magzineSize && _remaingMagzineCount > 0 && !_fighting && !_localFPSControl._isClimbing && _nextVaultTime < Time.time;
		// A reload request is looked at only while the magazine is short. It is then cleared
		// whether or not the reload could start, so a blocked request is dropped, not queued.
		if (_localCameraAnimations != null && _localInputManager.IsReloaded && _remaingingAmmoCount < _magzineSize)
		{
			if (_canReload)
			{
				Reload();
			}
			_localInputManager.IsReloaded = false;
		}
		bool _canFire = _nextFireTime < Time.time && _nextReloadTime < Time.time && _remaingingAmmoCount >= 0 && !_reloading && !_fighting && _nextVaultTime < Time.time;
		if (_canFire)
		{
			if (isFiring())
			{
				// Pressing fire with an empty magazine starts a reload instead of shooting, and
				// the input manager's state is reset for it.
				if (_remaingingAmmoCount == 0 && _remaingMagzineCount > 0)
				{
					Reload();
					_localInputManager.ResetVariablesOnReloading();
				}
				else if (_remaingingAmmoCount > 0)
				{
					Shooting();
					_isIdle = false;
				}
				else if (_remaingingAmmoCount == 0 && _remaingMagzineCount == 0)
				{
					print("Gun is empty");
				}
			}
			else if (_weaponGoesToIdle && !_isIdle)
			{
				_localWeaponAnimations.PlayIdleAnimation();
				_isIdle = true;
			}
		}
		else if (_reloading && _localWeaponReloadStyle == ReloadStyle.Bullets && _localFPSControl._moveState != MoveStates.Running && _remaingingAmmoCount > 0 && _localInputManager.IsShootingNormal)
		{
			StopCoroutine(ReloadBulletByBullet());
			StartCoroutine(StopReloadBulletByBullet());
			_localInputManager.IsShootingNormal = false;
		}
		bool _canAim = !_reloading && _aimDownSights && !_fighting && !_localFPSControl._isClimbing && _nextVaultTime < Time.time;
		if (_canAim)
		{
			// IsAiming is a one-shot press: each press toggles aiming and is cleared. When aiming
			// is blocked, aiming is forced off and the press is left unread.
			if (_localInputManager.IsAiming && !_aiming)
			{
				_aiming = true;
			}
			else if (_localInputManager.IsAiming && _aiming)
			{
				_aiming = false;
			}
			_localInputManager.IsAiming = false;
		}
		else
		{
			_aiming = false;
		}
	}

	private bool isFiring()
	{
		// Auto modes read the held-trigger flag without clearing it, so a shot fires whenever the
		// cooldown allows. The other modes use up the press flag, so each press fires at most
		// once.
		if (_localWeaponFireMode == FireMode.Auto || _localWeaponFireMode == FireMode.Shotgun_Auto)
		{
			if (_localInputManager.IsShootingAuto)
			{
				return true;
			}
		}
		else if (_localWeaponFireMode == FireMode.Semi || _localWeaponFireMode == FireMode.Shotgun_Semi || _localWeaponFireMode == FireMode.Burst || _localWeaponFireMode == FireMode.Knife)
		{
			if (_localInputManager.IsShootingNormal)
			{
				_localInputManager.IsShootingNormal = false;
				return true;
			}
		}
		return false;
	}

	private void Shooting()
	{
		// Only Auto and Semi alert enemies.
		if (_localWeaponFireMode == FireMode.Auto || _localWeaponFireMode == FireMode.Semi)
		{
			NormalShooting();
			EnemyAndPaths._enemyAndPaths.AlertEnemies();
		}
		else if (_localWeaponFireMode == FireMode.Shotgun_Auto || _localWeaponFireMode == FireMode.Shotgun_Semi)
		{
			ShotGunShot();
		}
		else if (_localWeaponFireMode == FireMode.Burst)
		{
			BurstShot();
		}
		else if (_localWeaponFireMode == FireMode.Knife)
		{
			Knife();
		}
	}

	/// <summary>
	/// Sets the cooldown and animation only: no ammo is spent and no ray is cast.
	/// </summary>
	private void Knife()
	{
		_nextFireTime = _fireRate + Time.time;
		_firingTime = 0.1f + Time.time;
		generalShootingAnimationPlayer();
	}

	private void NormalShooting()
	{
		// The cooldown is stamped before the shot, so the next shot is allowed _fireRate seconds
		// from now.
		_nextFireTime = _fireRate + Time.time;
		_firingTime = 0.1f + Time.time;
		UseRound();
		FireOneShot();
		StartCoroutine(FireEffects());
		generalShootingAnimationPlayer();
		PlayRecoil();
	}

	// Spends one round from the magazine, shows it and, past the level's own rounds, uses a bought one.
	private void UseRound()
	{
		_remaingingAmmoCount--;
		_usedBullets++;
		_ammoCount.text = _remaingingAmmoCount + "/" + _remaingMagzineCount;
		AvailableBulletsCheck();
	}

	private void AvailableBulletsCheck()
	{
		// With 20 granted rounds, the 21st shot and every later one call
		// IOStream.availableBulletUsed once each.
		if (_usedBullets > _realTotalBullets)
		{
			IOStream.availableBulletUsed();
		}
	}

	private void ShotGunShot()
	{
		_nextFireTime = _fireRate + Time.time;
		_firingTime = 0.1f + Time.time;
		// One round is spent for the whole volley, but each pellet casts its own ray with its own
		// random spread.
		UseRound();
		for (int i = 0; i < _pelletCount; i++)
		{
			FireOneShot();
		}
		StartCoroutine(FireEffects());
		generalShootingAnimationPlayer();
		PlayRecoil();
	}

	private void BurstShot()
	{
		StartCoroutine(Burst());
		// The cooldown covers the whole burst: 0.5 s fire rate times 3 rounds blocks firing for
		// 1.5 s.
		_nextFireTime = _fireRate * _burstCount + Time.time;
	}

	private IEnumerator Burst()
	{
		int i = 0;
		// The first round fires at once, then one every _fireRate seconds; the burst ends early if
		// the magazine empties.
		while (i < _burstCount && _remaingingAmmoCount > 0)
		{
			FireOneShot();
			_firingTime = 0.1f + Time.time;
			UseRound();
			StartCoroutine(FireEffects());
			generalShootingAnimationPlayer();
			PlayRecoil();
			yield return new WaitForSeconds(_fireRate);
			i++;
		}
	}

	private void generalShootingAnimationPlayer()
	{
		if (_useProcdeuralSniperShots && _aiming)
		{
			_localWeaponAnimations.PlaySniperProceduralShootingAnimation(_aiming, _jerkAmmount);
		}
		else
		{
			_localWeaponAnimations.PlayShootingAnimation(_aiming);
		}
	}

	private void PlayRecoil()
	{
		if (_recoil)
		{
			// The recoil timer is scaled down by 10, so the default 0.1 becomes 0.01 when passed
			// to the camera.
			_localCameraAnimations.PlayRecoil(_aiming, _recoilIntensity, _recoilIntensityAiming, _minSideWayRecoil, _maxSideWayRecoil, _recoilTimer / 10f, _weaponKickBack, _weaponKick, _limitUpWardRecoil, _maxUpWardRecoil);
		}
	}

	private IEnumerator FireEffects()
	{
		// The muzzle object is shown for 0.1 s with a random roll, and smoke and shells wait for
		// that delay as well.
		if (_weaponMuzzle)
		{
			_weaponMuzzleParticle.SetActive(true);
			_weaponMuzzleParticle.transform.localRotation = Quaternion.Euler(new Vector3(_xOffset, _yOffset, Random.Range(0f, 360f)));
			yield return new WaitForSeconds(0.1f);
			_weaponMuzzleParticle.SetActive(false);
		}
		if (_smoke)
		{
			GameObject _localSmokeParticle = Instantiate(_weaponSmokeParticle, _smokeTransform.position, _smokeTransform.rotation);
			Destroy(_localSmokeParticle, 2f);
		}
		if (_shells && _shellEjactionTransform != null && _shellPrefab != null)
		{
			yield return new WaitForSeconds(_delayToInstantiateShell);
			GameObject _shellClone = Instantiate(_shellPrefab, _shellEjactionTransform.position, _shellEjactionTransform.rotation);
			// The shell prefab needs a Rigidbody; it is thrown along its own right axis at a
			// random speed between the two ejection forces and removed after 1 s.
			_shellClone.GetComponent<Rigidbody>().velocity = _shellClone.transform.right * Random.Range(_minEjactionForce, _maxEjactionForce);
			Destroy(_shellClone, 1f);
		}
	}

	private void Tracer(Vector3 _tracerDirection, float _lifeTime)
	{
		if (_tracer)
		{
			GameObject _tracerClone = Instantiate(_bulletTracerPrefab, _tracerTransform.position, _tracerTransform.rotation);
			// The tracer prefab needs a Rigidbody; the caller sets how long the tracer lives.
			_tracerClone.GetComponent<Rigidbody>().AddForce(_tracerDirection * _tracerSpeed, ForceMode.Impulse);
			Destroy(_tracerClone, _lifeTime);
		}
	}

	private void Reload()
	{
		// Any other reload style does nothing.
		if (_localWeaponReloadStyle == ReloadStyle.Magzines)
		{
			StartCoroutine(ReloadMagzine());
		}
		else if (_localWeaponReloadStyle == ReloadStyle.Bullets)
		{
			StartCoroutine(ReloadBulletByBullet());
		}
	}

	private IEnumerator ReloadBulletByBullet()
	{
		_reloading = true;
		_localWeaponAnimations.PlayStartReload();
		yield return new WaitForSeconds(_localWeaponAnimations.GetStartReloadTime());
		// Each pass adds one round halfway through the insert animation. The _reloading check
		// after the wait lets StopReloadBulletByBullet cancel the reload without adding that
		// round.
		while (_remaingingAmmoCount < _magzineSize && _remaingMagzineCount > 0 && _reloading)
		{
			_localWeaponAnimations.PlayInsertReload();
			yield return new WaitForSeconds(_localWeaponAnimations.GetInsertBulletTime() / 2f);
			if (_reloading)
			{
				_remaingingAmmoCount++;
				// With infinite ammo, the reserve is not reduced, so the loop runs until the
				// magazine is full.
				if (!_infiniteAmmo)
				{
					_remaingMagzineCount--;
				}
				_ammoCount.text = _remaingingAmmoCount + "/" + _remaingMagzineCount;
			}
			yield return new WaitForSeconds(_localWeaponAnimations.GetInsertBulletTime() / 2f);
		}
		if (_reloading)
		{
			StartCoroutine(StopReloadBulletByBullet());
			StopCoroutine(ReloadBulletByBullet());
		}
	}

	private IEnumerator StopReloadBulletByBullet()
	{
		// Stamping _nextReloadTime blocks firing and reloading until the stop animation finishes,
		// even though _reloading is cleared at once.
		_nextReloadTime = _localWeaponAnimations.GetStopReloadTime() + Time.time;
		_reloading = false;
		_localWeaponAnimations.PlayStopReload();
		yield return new WaitForSeconds(_localWeaponAnimations.GetStopReloadTime());
	}

	private void UpdateUI()
	{
		_localCrossManager.ShowCrossHair(!_aiming);
		_localCrossManager.SetCrossHairType(_localCrossHairStyle);
		// TargetInfo casts an extra ray every frame to colour the crosshair.
		_localCrossManager.SetCrossHairColor(TargetInfo());
		// Example: a spread of 4 is passed to the crosshair as 0.4.
		_localCrossManager.SetCrossSpread(_spread / 10f);
	}

	public void playBloodEffect(Vector3 _hitPoint, Vector3 _bloodNormal)
	{
		Instantiate(_bloodEffects[Random.Range(0, _bloodEffects.Length)], _hitPoint, Quaternion.FromToRotation(Vector3.up, _bloodNormal));
	}

	private void FireOneShot(bool _shotGunFire = false)
	{
		// While aiming, the ray starts from the scope camera's transform; the push direction of
		// the hit always uses the main camera's forward.
		Transform _shotTransform = !_aiming ? _mainCamera.transform : _scopeCamera.transform;
		Ray ray = new Ray(_shotTransform.position, _shotTransform.TransformDirection(ShotDirection()));
		ShotDemage shotDemage = new ShotDemage();
		shotDemage._bulletForceDirection = _mainCamera.transform.forward;
		shotDemage._bulletImpactFoce = _shotForce;
		// A miss within _weaponRange on _localCullingMask does nothing beyond the effects already
		// started.
		if (Physics.Raycast(ray, out RaycastHit hitInfo, _weaponRange, _localCullingMask))
		{
			shotDemage._bulletDemage = GetWeaponDemage(hitInfo.distance);
			if (hitInfo.collider.tag == "Head")
			{
				shotDemage._shotHitPart = RAG_DOLL_BODY_PARTS.HEAD;
				// On the last enemy, head and body hits are passed to _actionKillBullet and it is
				// activated, instead of sending damage and blood directly.
				if (EnemyAndPaths._enemyAndPaths.isLastEnemy)
				{
					_actionKillBullet.setTarget(hitInfo.point, _actionKillBullet.transform.position, shotDemage, hitInfo.transform, hitInfo.normal);
					_actionKillBullet.gameObject.SetActive(true);
				}
				else
				{
					// RequireReceiver makes Unity log an error if no MessageReceiver is found on
					// the object or its parents.
					hitInfo.transform.SendMessageUpwards("MessageReceiver", shotDemage, SendMessageOptions.RequireReceiver);
					playBloodEffect(hitInfo.point, hitInfo.normal);
				}
			}
			else if (hitInfo.collider.tag == "Body")
			{
				shotDemage._shotHitPart = RAG_DOLL_BODY_PARTS.BODY;
				if (EnemyAndPaths._enemyAndPaths.isLastEnemy)
				{
					_actionKillBullet.setTarget(hitInfo.point, _actionKillBullet.transform.position, shotDemage, hitInfo.transform, hitInfo.normal);
					_actionKillBullet.gameObject.SetActive(true);
				}
				else
				{
					hitInfo.transform.SendMessageUpwards("MessageReceiver", shotDemage, SendMessageOptions.RequireReceiver);
					playBloodEffect(hitInfo.point, hitInfo.normal);
				}
			}
			else if (hitInfo.collider.tag == "Hostage")
			{
				// A hostage hit is always reported as a head hit and sent only to the hit object,
				// not its parents.
				shotDemage._shotHitPart = RAG_DOLL_BODY_PARTS.HEAD;
				hitInfo.transform.SendMessage("MessageReceiver", shotDemage, SendMessageOptions.RequireReceiver);
				Instantiate(_bloodEffects[Random.Range(0, _bloodEffects.Length)], hitInfo.point, Quaternion.FromToRotation(Vector3.up, hitInfo.normal));
			}
			else
			{
				GameObject _impactClone = Instantiate(_genericImpactParticleReference, hitInfo.point, Quaternion.FromToRotation(Vector3.up, hitInfo.normal));
				// The impact effect is parented to the hit object so it moves with it, and it is
				// removed after 2 s.
				_impactClone.transform.parent = hitInfo.transform;
				Destroy(_impactClone, 2f);
			}
		}
	}

	private float GetWeaponDemage(float _distance)
	{
		// In distance mode, damage falls linearly to zero at full range. Example: min 20, max 40,
		// range 100, hit at 25 gives a value from 20 to 40 times 0.75, so 15 to 30. The raycast
		// range keeps the factor between 0 and 1.
		return (_localWeaponDemageMode != DemageMode.ConstantDemange) ? (Random.Range(_minDemage, _maxDemage) * (1f - _distance / _weaponRange)) : Random.Range(_minDemage, _maxDemage);
	}

	private Vector3 ShotDirection()
	{
		// Example: spread 6 gives x and y offsets within ±0.04 on a forward length of 1, which is
		// roughly ±2.3 degrees.
		float x = Random.Range(-0.01f, 0.01f) * _spread / 1.5f;
		float y = Random.Range(-0.01f, 0.01f) * _spread / 1.5f;
		return new Vector3(x, y, 1f);
	}

	private Color TargetInfo()
	{
		// Straight ahead with no spread, so the crosshair colour can differ from where a spread
		// shot actually lands.
		Ray ray = new Ray(_mainCamera.transform.position, _mainCamera.transform.TransformDirection(Vector3.forward));
		if (Physics.Raycast(ray, out RaycastHit hitInfo, _weaponRange, _localCullingMask))
		{
			if (hitInfo.collider.tag == "Head" || hitInfo.collider.tag == "Body")
			{
				return Color.red;
			}
			if (hitInfo.collider.tag == "Explosives")
			{
				return Color.black;
			}
			return Color.white;
		}
		return Color.white;
	}

	private float GetHideTime()
	{
		return _localWeaponAnimations.GetHideTime();
	}

	public void Select()
	{
		StartCoroutine(DrawWeapon());
	}

	private IEnumerator DrawWeapon()
	{
		_localWeaponAnimations.PlayDrawAnimation();
		// The weapon stays inactive, ignoring input and spread, until the draw animation ends;
		// only then is the manager marked ready.
		yield return new WaitForSeconds(_localWeaponAnimations.GetDrawTime());
		_localWeaponManager._ready = true;
		_weaponActive = true;
	}

	private void FastDeselectWeapon()
	{
		// Deactivates the GameObject immediately with no hide animation; this must come last,
		// because deactivating stops this behaviour's coroutines.
		_localCrossManager.ShowCrossHair(false);
		_aiming = false;
		_localFPSControl.isAiming = false;
		_localFPSControl._canVault = false;
		_localCameraAnimations._isFiring = false;
		_reloading = false;
		StopCoroutine(ReloadMagzine());
		_weaponActive = false;
		_localWeaponAnimations.StopReload();
		_localWeaponManager._ready = false;
		DisableWeaponStatus(false);
	}

	private IEnumerator ReloadMagzine()
	{
		_reloading = true;
		_localWeaponAnimations.PlayReloadAnimation(_remaingingAmmoCount == 0);
		yield return new WaitForSeconds(_localWeaponAnimations.GetReloadTime(_remaingingAmmoCount == 0));
		if (_weaponActive)
		{
			if (!_infiniteAmmo)
			{
				if (_remaingingAmmoCount + _remaingMagzineCount > _magzineSize)
				{
					_remaingMagzineCount -= _magzineSize - _remaingingAmmoCount;
					_remaingingAmmoCount = _magzineSize;
				}
				else
				{
					_remaingingAmmoCount += _remaingMagzineCount;
					_remaingMagzineCount = 0;
				}
				_ammoCount.text = _remaingingAmmoCount + "/" + _remaingMagzineCount;
			}
			else
			{
				_remaingingAmmoCount = _magzineSize;
			}
		}
		_reloading = false;
	}

	public void Deselect()
	{
		_localCrossManager.ShowCrossHair(false);
		_aiming = false;
		_localFPSControl.isAiming = false;
		// Vaulting is disabled while switching weapons.
		_localFPSControl._canVault = false;
		_localCameraAnimations._isFiring = false;
		_reloading = false;
		_weaponActive = false;
		// _weaponActive is cleared at once, so input stops during the hide animation.
		StartCoroutine(DeselectWeapon());
	}

	private IEnumerator DeselectWeapon()
	{
		_localWeaponAnimations.StopReload();
		StopCoroutine(ReloadMagzine());
		_localWeaponAnimations.PlayHideAnimation();
		// The manager is told to enable a weapon only after the hide animation, and this object is
		// deactivated last because that ends its coroutines.
		yield return new WaitForSeconds(_localWeaponAnimations.GetHideTime());
		_localWeaponManager._ready = false;
		_localWeaponManager.EnableWeapon();
		DisableWeaponStatus(false);
	}

	private void DisableWeaponStatus(bool _status)
	{
		gameObject.SetActive(_status);
	}

	public float GetVaultTime()
	{
		return _localWeaponAnimations.GetVaultTime();
	}

	public void PlayVaultAnimation()
	{
		// Until the vault animation's length has passed, firing, reloading and aiming are blocked.
		_nextVaultTime = _localWeaponAnimations.GetVaultTime() + Time.time;
		_localWeaponAnimations.PlayVaultAnimation();
	}

	private void DisableAbbreationForKnife()
	{
		// Only the weapon with ID 0 resets these effects.
		if (_weaponID == 0)
		{
			_focusVignetteAndChromaticAbbreation.color = new Color(_focusVignetteAndChromaticAbbreation.color.r, _focusVignetteAndChromaticAbbreation.color.g, _focusVignetteAndChromaticAbbreation.color.b, 0f);
			_mainCamera.fieldOfView = 50f;
		}
	}
}
