/*
 * Moves the object with a single-finger drag, within a circle around a set centre. A touch move
 * sets a target one drag-step ahead of the current position. Each frame the object then eases
 * toward that target. Once the object has left the circle it eases back toward the centre instead,
 * and any drag target is discarded. Other code can set the target through setTargetVector,
 * reaching the component via the static _localInstance.
 */
using UnityEngine;

public class CameraDragging : MonoBehaviour 
{
    private const float _clampBackSpeed = 0.1f;

    [SerializeField]
    [Header("Camera Motion Drag")]
    private float _dragDamping;

    [SerializeField]
    [Header("Dragging Area")]
    private Vector3 _calculationCentralPosition;
    [SerializeField]
    private float _circleRadius;
    [Header("Out of bounds Sprite")]

    private Vector3 _targetPosition = Vector3.zero;
    [SerializeField]
    private float _touchSenstivity = 1.0f;
    private bool _screenTouched;

    [SerializeField]
    private Color _gizmoColor = Color.red;

    /// <summary>
    /// Assigned in Start, so it is null until this component's first frame.
    /// </summary>
    public static CameraDragging _localInstance = null;

    public Vector3 setTargetVector
    {
        set
        {
            _targetPosition = value;
        }
    }

    private void OnEnable()
    {
        _targetPosition = transform.position;
    }

    private void Start () 
    {
        _localInstance = this;
    }

    void Update () 
    {
        handleCameraDragging();
	}

    private void handleCameraDragging()
    {
        // Only the first touch is read; other fingers are ignored.
        if (Input.touchCount > 0)
        {
            Touch _localTouch = Input.GetTouch(0);

            switch (_localTouch.phase)
            {
                case  TouchPhase.Began:
                    _screenTouched = true;
                    break;
                case TouchPhase.Stationary:
                    break;
                case TouchPhase.Moved:
                    // The target is rebuilt from the current position each moved frame rather than
                    // accumulated. Screen vertical movement maps to negative X, and horizontal
                    // movement maps to Z. For example, a delta of (10, 4) at sensitivity 1 offsets
                    // the target by (-4, 0, 10).
                    _targetPosition = transform.position
                    + new Vector3(-_localTouch.deltaPosition.y, 0.0f, _localTouch.deltaPosition.x) * _touchSenstivity;
                    break;
                case TouchPhase.Ended:
                    _screenTouched = false;
                    break;
            }
        }      
        processDraggingVector();
    }

    private void processDraggingVector()
    {
        // True while the object is within _circleRadius of the centre, including exactly on the
        // edge.
        bool _outOfBound = Vector3.Distance(_calculationCentralPosition, transform.position) > _circleRadius ? false : true;

        if (_outOfBound)
        {
            // Lerp with factor deltaTime times damping gives exponential easing. For example,
            // damping 5 at 0.02 s per frame closes 10% of the remaining gap each frame.
            transform.position = Vector3.Lerp(transform.position, _targetPosition, Time.deltaTime * _dragDamping);
        }
        else
        {
            transform.position = Vector3.Lerp(transform.position, _calculationCentralPosition, Time.deltaTime * _clampBackSpeed);
            // Resets the target to the current position so a stale drag target cannot pull the
            // object back out of the circle.
            _targetPosition = transform.position;
        }
    }
}
