using UnityEngine;

/// <summary>
/// FPS control.Control's the player collider, detects animations and input.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(CapsuleCollider))]
public class FPS_Control : MonoBehaviour {
	
	[Header("General References")]
	public Camera               _playerCamera;
	public FPSAudioManager      _playerAudioManager;
	public FPSAnimations        _playerCameraAnimations;
	public FPSInputManager      _localInputManager;

	[SerializeField] FPSFootsteps _localFootStepsManager;

	public float                _walkingSpeed = 5.0F;

	/// <summary>
	/// The crouch speed.
	/// </summary>
	public float                _crouchSpeed = 2.0F;

	/// <summary>
	/// The player jump force.
	/// </summary>
	public float                _jumpForce = 10.0F;

	//Do we have control of air moving?
	public bool                 _airControl = true;

	//Is this demo using stamina?
	public bool                 _stamina = true;

	/// <summary>
	/// The player state for the animations
	/// </summary>
	[Header("General Movement Settings")]
	public MoveStates           _moveState;

	/// <summary>
	/// Running values.
	/// </summary>
	[Range(1.0F, 3.0F)]
	public float                _runMultiplier;
	
	[Tooltip("The ammount of player stamina to decrement per second.")]
	public float                _drainRate = 5.0F;

	[Tooltip("The domain in degrees for the collider to be walkable on steep elevations.")]
	public float                _slopeRate = 60.0F;

	/// <summary>
	/// The breathing clip.
	/// </summary>
	public AudioClip            _breathingClip;

	[HideInInspector]
	//Is player climbing something
	public bool                 _isClimbing;
	[HideInInspector]
	//Is player able to vault somethin?
	public bool                 _canVault;

	[HideInInspector]
	//Player weight used for speed calculations.
	public int                  _weight;

	//Player stamina ammount used for calculations.
	float                       _staminaAmmount = 100F;

	//The distance to the ground to stick.
	float                       _stickToGroundHelperDistance = 0.5f;

	Vector3                     _groundContactNormal;
	float                       _currentSpeed;
	bool                        _previouslyGrounded;
	bool                        _isGrounded;
	bool                        _jump, _jumping, _crouched, _running, _aiming;

	float                       _fallSpeed = 50f;

	float                       _shellOffset = 0.1f;

	//Is the player crouching?
	public bool isCrouched{
		get{
			return _crouched;
		}
	}

	//Is this player jumping?
	public bool      isJumping{
		get{
			return _jumping;
		}
	}

	//Player's Rigid body.
	public Rigidbody localrigidbody{
		// Looked up on every access. RequireComponent guarantees the Rigidbody is present.
		get{
			return GetComponent<Rigidbody>();
		}
	}

	//Player's capsule collider.
	public CapsuleCollider localcapsuleCollider{
		get{
			return GetComponent<CapsuleCollider>();
		}
	}

	//Getter for ground check.
	public bool      Grounded{
		get{
			return _isGrounded;
		}
	}

	//Getter and setter for aiming check.
	public bool      isAiming{
		get{
			return _aiming;
		}
		set{
			_aiming = value;
		}
	}

    /// <summary>
    /// Reads the crouch and jump keys every frame; the physics step consumes the jump.
    /// </summary>
	void Update(){

		if(_localInputManager.isCrouching){
			_crouched = !_crouched;
		}

		if(_localInputManager.isJumping && _isGrounded){
			_jump = true;
		}
	}

    /// <summary>
    /// One physics step: ground check, movement and the jump, then the player's state,
    /// stamina, crouch shape, ground sticking on the step that leaves the ground without a jump
    /// and the footsteps while grounded.
    /// </summary>
	void FixedUpdate(){

		GroundCheck();

		if(_isGrounded || _airControl){
			Vector2 _localInput = _localInputManager.GetMovementInput();
			Vector3 _desiredMove = (transform.forward * _localInput.y + transform.right * _localInput.x) * UpdateCurrentSpeed();
			localrigidbody.velocity = new Vector3(_desiredMove.x, localrigidbody.velocity.y, _desiredMove.z);
		}

		if(_jump){
			_jump = false;
			_jumping = true;
			localrigidbody.AddForce(new Vector3(0F, _jumpForce, 0F), ForceMode.Impulse);
		}

		setPlayerState();
		updateStaminaAmmount();
		checkCrouchedState();
		if(_previouslyGrounded && !_isGrounded && !_jumping){
			StickToGroundHelper();
		}

		if(_isGrounded){
			_localFootStepsManager.footStepsProcessing();
		}
	}

    /// <summary>
    /// Sets the state of the player.
    /// Affects the player's animations
    /// </summary>
	private void setPlayerState(){

		//Store the player's speed for calculations.
		float _localVelocityMagnitude = localrigidbody.velocity.magnitude;

		//Get the Walking speed to be checked.
		float _targetSpeedtoCheck     = RealWalkingSpeed() * 0.85F;

		//Get the movement input for check.
		bool  _localMovementIsNull    = _localInputManager.GetMovementInput() == Vector2.zero;

		// States change only when grounded and not jumping, so in the air the last state is kept.
		if(_isGrounded && !_jumping){
			// Branch order matters. With walk 5 and weight 0 the threshold is 4.25. Walking covers
			// 2 to 4.25 when not running, Running covers above 4.25, and Crouched is reached only
			// when Walking fails, for example while running input is held. Idle is below 1.
			// Between 1 and 1.7 nothing changes.
			if(_localVelocityMagnitude < _targetSpeedtoCheck && _localVelocityMagnitude > _crouchSpeed && !CheckRunning() && !_localMovementIsNull){
				_moveState = MoveStates.Walking;
			}else if(_localVelocityMagnitude > _targetSpeedtoCheck  && !_localMovementIsNull){
				_moveState = MoveStates.Running;
			}else if(_localVelocityMagnitude < _targetSpeedtoCheck && _localVelocityMagnitude > _crouchSpeed * 0.85F && _crouched  && !_localMovementIsNull){
				_moveState = MoveStates.Crouched;
			}else if(_localVelocityMagnitude < _crouchSpeed * 0.5F){
				_moveState = MoveStates.Idle;
			} 
		}
	}

    /// <summary>
    /// Updates the player's stamina status
    /// Uses logic to rise and deprice stamina ammounts.
    /// </summary>
	private void updateStaminaAmmount(){

		// The clamp runs before this frame's change, so the stored value can sit slightly outside
		// 0..100 (for example 100.08) until the next call.
		_staminaAmmount = Mathf.Clamp(_staminaAmmount, 0F, 100F);
		
		if(CheckRunning()){
			//Drain stamina when running.
			_staminaAmmount -= _drainRate * Time.deltaTime;
		}else{
			//Charge over time when not running.
			_staminaAmmount += _drainRate * Time.deltaTime;
		}

	}

    /// <summary>
    /// Checks the player's crouched state.
    /// </summary>
	private void checkCrouchedState(){
		
		//Crouched moving speed value used for lerp.
		float _crouchMovingSpeed = 8F;
		
		// Both heights keep the capsule bottom at -1: standing is 0 - 2/2 and crouched is -0.4 -
		// 1.2/2. The player therefore shrinks from the top. The camera eases toward 0.05 or 0.8.
		if(_crouched){
			localcapsuleCollider.height  = 1.2F;
			localcapsuleCollider.center = new Vector3(0F, -0.4F, 0F);
			_playerCamera.transform.localPosition = Vector3.Lerp(_playerCamera.transform.localPosition, new Vector3( 0F , 0.05F ,0F), Time.deltaTime * _crouchMovingSpeed);
		}else{
			localcapsuleCollider.height = 2F;
			localcapsuleCollider.center = Vector3.zero;
			_playerCamera.transform.localPosition = Vector3.Lerp(_playerCamera.transform.localPosition, new Vector3( 0F , 0.8F ,0F), Time.deltaTime * _crouchMovingSpeed);
		}
	}

    /// <summary>
    /// Updates the player's current speed used for velocity addition on collider.
    /// </summary>
	private float UpdateCurrentSpeed(){
		// Crouch overrides both running and aiming. Aiming without running moves at 70% of the
		// walking speed.
		if(_crouched){
			return _crouchSpeed;
		}else{
			
			if(CheckRunning()){
				return RealWalkingSpeed() * RunMultiplier();
			}else{
				return _aiming ? RealWalkingSpeed() * 0.7F: RealWalkingSpeed();
			}

		}
	}

    /// <summary>
    /// Gets the run multiplier value.
    /// Calculations for the running feature.
    /// </summary>
	public float RunMultiplier() {

		// With stamina on, the boost scales linearly. A multiplier of 2 with 50 stamina gives 1.5,
		// and 0 stamina gives 1, which is walking speed.
		return _stamina ? 1 + (_staminaAmmount * (_runMultiplier - 1) / 100) : _runMultiplier;
	}

    /// <summary>
    /// Gets a corrected walking speed according to player's weight.
    /// </summary>
    /// <returns>The walking speed.</returns>
	public float RealWalkingSpeed(){

		// Weight 0..5 scales walking speed down to 70%. For example, weight 3 with a walking speed
		// of 5 gives 4. Any other weight leaves it unscaled.
		if(_weight == 0)
			return _walkingSpeed;
		else if(_weight == 1)
			return _walkingSpeed * 0.9F;
		else if(_weight == 2)
			return _walkingSpeed * 0.85F;
		else if(_weight == 3)
			return _walkingSpeed * 0.8F;
		else if(_weight == 4)
			return _walkingSpeed * 0.75F;
		else if(_weight == 5)
			return _walkingSpeed * 0.7F;
		else
			return _walkingSpeed;
	}

    /// <summary>
    /// Checks if the player is running.
    /// </summary>
    /// <returns><c>true</c>, if running is active, <c>false</c> if the player is not running.</returns>
	public bool CheckRunning(){
		
		//Get the movement input.
		Vector2 _localMovement = _localInputManager.GetMovementInput();
		
		// Running needs run input, forward input (y > 0) and no aiming. Strafing or backing off
		// returns false and clears _running.
		if(_localInputManager.isRunning){
			_running = true;
		}
		
		//Check if the player is running forward and not aiming.
		if(_localInputManager.isRunning && _running  &&_localMovement.y > 0F && !_aiming){
			return true;
		}else{
			_running = false;
			return false;
		}
		
	}

    /// <summary>
    /// Forces the player to touch the ground on slope elevations.
    /// Like smooth falling over stairs or platforms.
    /// </summary>
	public void StickToGroundHelper(){

		// The cast reaches from the centre to the bottom sphere centre plus 0.5. With height 2 and
		// radius 0.5 that is 1.0. Only walkable ground, within _slopeRate degrees, gets its velocity
		// projected onto the surface.
		RaycastHit hitInfo;
		//Cast a sphere to the ground and check for it's data.
		if (Physics.SphereCast(transform.position, localcapsuleCollider.radius * (1.0F - _shellOffset), Vector3.down, out hitInfo,
		                       ((localcapsuleCollider.height/2f) - localcapsuleCollider.radius) +
		                       _stickToGroundHelperDistance, Physics.AllLayers, QueryTriggerInteraction.Ignore)) {


			//Get the domain of the ground in degrees and check if it's within the set slope.
			//Normalize the velocity on the new slope if so, due to height differences.
			if(Mathf.Abs(Vector3.Angle(hitInfo.normal, Vector3.up)) < _slopeRate)
				localrigidbody.velocity = Vector3.ProjectOnPlane(localrigidbody.velocity, hitInfo.normal);
		}
	}

    /// <summary>
    /// Upwards the distance check.
    /// Cast a sphere to a given point  and return the lenght.
    /// </summary>
    /// <returns>The distance.</returns>
	float UpwardDistance(){

		// Casts upward from the capsule's bottom point, up to 10 units. It returns 3 when nothing
		// is hit.
		RaycastHit _localRaycastHit;
		
		if (Physics.SphereCast(transform.position + localcapsuleCollider.center - new Vector3(0F, ((localcapsuleCollider.height/2f)), 0F),
		                       localcapsuleCollider.radius - 0.1f, Vector3.up, out _localRaycastHit, 10F)) {
			return _localRaycastHit.distance;
		}else
			return 3F;
	}

	/// <summary>
	/// Makes a ground check.
	/// </summary>
	private void GroundCheck() {

		//Save the grounded state to a temporaty variable.
		_previouslyGrounded = _isGrounded;

		RaycastHit _localHit;

		// The ground probe reaches 0.5 past the bottom sphere when crouched and 0.05 when
		// standing.
		if (Physics.SphereCast(transform.position, localcapsuleCollider.radius * (1.0F - _shellOffset), Vector3.down, out _localHit,
		                       ((localcapsuleCollider.height/2f) - localcapsuleCollider.radius) +
		                       (_crouched ? 0.5f : 0.05f), Physics.AllLayers, QueryTriggerInteraction.Ignore)) {

			//Initialize values if ground check is true.
			_isGrounded = true;
			_groundContactNormal = _localHit.normal;

		} else{

			//Initialize default values.
			_isGrounded = false;
			// When airborne the contact normal falls back to straight up.
			_groundContactNormal = Vector3.up;
		}

		//Check the jump status.
		if (!_previouslyGrounded && _isGrounded && _jumping) {
			_jumping = false;
		}
	}

    private void OnDrawGizmos() {

    }
	
}
