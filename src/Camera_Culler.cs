/*
 * Applies per-layer culling distances and the spherical-culling choice to this object's Camera
 * once, at Start. In Unity, entry i of the array is the distance for layer i, and 0 means the
 * camera's far plane.
 */
using UnityEngine;

public class Camera_Culler : MonoBehaviour 
{
    [SerializeField]
    private float[] _cullingDistance;

    [SerializeField]
    [Header("Layer Culling Distance Settings")]
    private bool _userSphericalCulling = true;

    private Camera _localCamera;

	private void Start () 
    {
        _localCamera                        = GetComponent<Camera>();
        _localCamera.layerCullSpherical     = _userSphericalCulling;
        _localCamera.layerCullDistances     = _cullingDistance;
	}
}
