using UnityEngine;

/// <summary>
/// A pooled enemy bullet. It flies from where it is fired toward its aim and hits the first
/// collider with the target tag on its way; then it is free again.
/// </summary>
public class Bullets : MonoBehaviour
{
    [SerializeField]
    [Header("Bullet Settings")]
    private float _bulletSpeed = 100f;

    public bool _isAvailable = true;

    private Vector3 _direction;
    private float _remainingDistance;
    private string _targetTag;

    public void BulletInstantiate(Vector3 _from, Vector3 _target, Vector3 _offset, string _targetTag)
    {
        transform.position                  = _from;
        _direction                          = (_target + _offset - _from).normalized;
        _remainingDistance                  = Vector3.Distance(_from, _target + _offset);
        this._targetTag                     = _targetTag;
    }

    private void Update()
    {
        if (_isAvailable)
        {
            return;
        }

        float _step                         = _bulletSpeed * Time.deltaTime;
        RaycastHit _hit;
        if (Physics.Raycast(transform.position, _direction, out _hit, _step, Physics.AllLayers) && _hit.collider.tag == _targetTag)
        {
            if (_targetTag == "Player")
            {
                PlayerHealth._localPlayerHealth.DecreaseHealth();
            }
            _isAvailable                    = true;
            return;
        }

        transform.position                 += _direction * _step;
        _remainingDistance                 -= _step;
        if (_remainingDistance <= 0f)
        {
            _isAvailable                    = true;
        }
    }
}
