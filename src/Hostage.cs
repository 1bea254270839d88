/*
 * Handles the hostage's death when a shot reaches it. MessageReceiver takes the shot data from
 * SendMessageUpwards and calls OnDeath. OnDeath swaps the live model for a detached ragdoll, plays
 * a random death sound and pushes the ragdoll with the shot's force. It then reports a LOSE to the
 * game manager and disables the level's enemies. The static _hostage reference is set in Start.
 */
using UnityEngine;

public class Hostage : MonoBehaviour 
{
    [SerializeField]
    [Header("General References")]
    private GameObject _localRagdoll;
    [SerializeField]
    private Rigidbody _ragDollImpactPoint;

    [Header("Audio Sources")]
    private AudioSource _localAudioSource;
    [SerializeField]
    private AudioClip[] _localDeathClips;

    public static Hostage _hostage = null;

	private void Start () 
    {
        setReferences();
        getReferences();
	}

    private void getReferences()
    {
        // The audio source is taken from the ragdoll rather than this object, because OnDeath
        // deactivates this object while the ragdoll stays active.
        _localAudioSource                       = _localRagdoll.GetComponent<AudioSource>();
    }

    private void setReferences()
    {
        _hostage                                = this;
    }

    private void OnDeath(Vector3 _forceDirection, float _impactForce)
    {
        // Detaching first keeps the ragdoll active after this object is disabled below.
        _localRagdoll.transform.parent          = null;
        _localRagdoll.SetActive(true);
        // The integer Random.Range excludes its upper bound, so any clip in the array can be
        // picked.
        _localAudioSource.PlayOneShot(_localDeathClips[Random.Range(0, _localDeathClips.Length)]);
        _ragDollImpactPoint.AddForce(_forceDirection * _impactForce, ForceMode.Impulse);
        gameObject.SetActive(false);
        SendGameOverMessage();
    }

    public void MessageReceiver(ShotDemage _localShot)
    {
        OnDeath(_localShot._bulletForceDirection, _localShot._bulletImpactFoce);
    }

    private void SendGameOverMessage()
    {
        Gamemanager._gameManagerInstance.OnGameDecision(GAME_STATE.LOSE);
        EnemyAndPaths._enemyAndPaths.DisableCurrentLevelEnemies();
    }
}
