using UnityEngine;

/// <summary>
/// One shot as its target receives it through the "MessageReceiver" message.
/// </summary>
public class ShotDemage
{
	public float _bulletDemage;
	public Vector3 _bulletForceDirection;
	public float _bulletImpactFoce;
	public RAG_DOLL_BODY_PARTS _shotHitPart;
}
