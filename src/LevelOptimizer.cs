/*
 * Sets up the level's two cameras and hides chosen objects at Start. When culling is enabled, both
 * the main FPS camera and the scope camera get the same per-layer distance array and spherical
 * setting. The listed objects are then deactivated. They can be reactivated through
 * ObjectsEnableStatus on the static _localInstance.
 */
using UnityEngine;

public class LevelOptimizer : MonoBehaviour 
{
    [SerializeField]
    [Header("Camera References")]
    private Camera _mainFPSCamera;
    [SerializeField]
    private Camera _scopeCamera;

    [SerializeField]
    [Header("Camera Culler Settings")]
    private bool _useCulling;
    [SerializeField]
    private float[] _cullingDistance;
    [SerializeField]
    private bool _userSphericalCulling = true;

    [SerializeField]
    [Header("Object to Disable")]
    private GameObject[] _objectsToDisable;

    public static LevelOptimizer _localInstance;

	private void Start () 
    {
        _localInstance                      = this;
        setCuller();
        ObjectsEnableStatus(false);
	}

    public void ObjectsEnableStatus(bool _status)
    {
        foreach (GameObject _obj in _objectsToDisable)
        {
            _obj.SetActive(_status);
        }
    }

    private void setCuller()
    {
        if (!_useCulling)
        {
            return;
        }

        setSphericalCulling();

        // Both cameras are given the same array, so their per-layer cull distances match.
        _mainFPSCamera.layerCullDistances   = _cullingDistance;
        _scopeCamera.layerCullDistances     = _cullingDistance;
    }

    private void setSphericalCulling()
    {
        _mainFPSCamera.layerCullSpherical   = _userSphericalCulling;
        _scopeCamera.layerCullSpherical     = _userSphericalCulling;
    }
}

/// <summary>
/// Serializable pair of a level number and its objective text.
/// </summary>
[System.Serializable]
public class LevelDetails
{
    public int _levelNumber;
    public string _levelObjective;
}
