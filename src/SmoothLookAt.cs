/*
 * Drives a camera during a bullet action shot. Enabling it detaches it from its parent, freezes
 * game time and hides the main camera. Update then either turns toward the bullet until
 * TargetInterval passes, or reattaches to the old parent and disables itself.
 */
using UnityEngine;

public class SmoothLookAt : MonoBehaviour
{
    [SerializeField, Header("General References")]
    private GameObject _mainCamera;
    [SerializeField]
    private GameObject _bulletReference;

    public float TargetInterval {set; get;}
    private float _calculatedInterval;
    private Transform _currentParent;
    [HideInInspector]public ActionCamera _currentAction;

    private void OnEnable()
    {
		_currentParent = transform.parent;
        transform.parent = null;

		Time.timeScale = 0.0f;
		_mainCamera.gameObject.SetActive (false);
    }

    private void Update()
    {
        // Unscaled time is needed because OnEnable sets timeScale to 0, so scaled delta would stay
        // zero and the interval would never end.
        _calculatedInterval += Time.unscaledDeltaTime;
        switch (_currentAction)
        {
            case ActionCamera.LookAt:
                LookAtBullet();
                break;
			case ActionCamera.Follow:
				followBullet();
				break;
        }
    }

	public void restoreScene()
	{
		ActionBullet _actionBullet = _bulletReference.gameObject.GetComponent<ActionBullet>();
		_actionBullet.BulletNormalSpeed();
		_actionBullet._actionPlayed = true;
	}

	public void followBullet()
	{
		transform.parent = _currentParent;
        this.enabled = false;
	}

	public void LookAtBullet()
	{
		if(killInterval())
		{
            // Switching to None stops Update from calling this again after the bullet is told to
            // follow.
            _currentAction = ActionCamera.None;
			_bulletReference.gameObject.GetComponent<ActionBullet>().BulletFollow();
			return;
		}

        transform.rotation = Quaternion.LookRotation(_bulletReference.transform.position - transform.position);
	}

    public void resetCalculatedInterval()
    {
        _calculatedInterval = 0;
    }

    private bool killInterval()
    {
        if(_calculatedInterval >= TargetInterval)
        {
            return true;
        }
        return false;
    }
}
