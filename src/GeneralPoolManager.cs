/*
 * Keeps a fixed pool of bullet objects, created under a container at Start. It reuses them through
 * FireBullet. Each shot takes the first bullet whose _isAvailable flag is set and marks it as in
 * use. The pool never grows: when every bullet is in use, the shot is dropped without error.
 */
using UnityEngine;

public class GeneralPoolManager : MonoBehaviour 
{
    [Header("Bullet Pools")]
    [SerializeField]
    private GameObject _bulletsPrefab;
    [SerializeField]
    private Transform _bulletContainer;
    [SerializeField]
    private int _bulletInstanceCount;

    private Bullets[] _bulletInstances;

    public static GeneralPoolManager _instance;

    private void Start () 
    {
        setReferences();
        loadPools();
	}

    private void setReferences()
    {
        _instance = this;
    }

    private void loadPools()
    {
        InstantiateBullets();
    }

    /// <summary>
    /// Needs Start to have built _bulletInstances first. The search always begins at index 0, so
    /// lower-numbered bullets are reused first.
    /// </summary>
    public void FireBullet(Vector3 _instancePostion, Vector3 _targetPosition, Vector3 _offset, string _targetTag)
    {
        for (int _i = 0; _i < _bulletInstances.Length; _i++)
        {
            if (_bulletInstances[_i]._isAvailable)
            {
                _bulletInstances[_i].BulletInstantiate(_instancePostion, _targetPosition, _offset, _targetTag);
                _bulletInstances[_i]._isAvailable = false;
                break;
            }
        }
    }

    private void FireDebrisParticle()
    {

    }

    /// <summary>
    /// The pool size is read once here; changing _bulletInstanceCount later has no effect on the
    /// array.
    /// </summary>
    private void InstantiateBullets()
    {
        _bulletInstances                    = new Bullets[_bulletInstanceCount];
        for (int _i = 0; _i < _bulletInstanceCount; _i++)
        {
            GameObject _obj                 = Instantiate(_bulletsPrefab, Vector3.zero, Quaternion.identity);
            _obj.transform.parent           = _bulletContainer;
            _bulletInstances[_i]            = _obj.GetComponent<Bullets>();
        }
    }
}
