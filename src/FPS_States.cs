using UnityEngine;

/// <summary>
/// Holds the same state flags as FPS_Control without any physics logic. The rigidbody comes from
/// the inspector field rather than GetComponent.
/// </summary>
public class FPS_States : MonoBehaviour {

	[SerializeField] Rigidbody   _localRigidBody;
	public Camera                _playerCamera;

	[HideInInspector]
	public MoveStates           _moveState;

	[HideInInspector]
	//Is player climbing something
	public bool                 _isClimbing;
	[HideInInspector]
	//Is player able to vault somethin?
	public bool                 _canVault;
	
	bool        _jumping, _crouched, _running, _aiming;

	/// <summary>
	/// Starts grounded. Nothing in this class changes this or the other private flags; only
	/// isAiming has a setter.
	/// </summary>
	bool        _isGrounded = true;
	
	//Getter for crouched status.
	public bool isCrouched{
		get{
			return _crouched;
		}
	}
	
	//Getter for jumping status.
	public bool      isJumping{
		get{
			return _jumping;
		}
	}
	
	//Getter to obtain rigid body.
	public Rigidbody localrigidbody{
		get{
			return _localRigidBody;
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
}
