// Stand-in for Unity's physics: Raycast and SphereCast against the enabled colliders of active
// objects (BoxCollider as an axis-aligned box, CapsuleCollider upright), nearest hit first, and
// rigid bodies that move by their velocity with gravity and come to rest on a collider below.
using System;
using System.Linq;

namespace UnityEngine
{
	public enum QueryTriggerInteraction { UseGlobal, Ignore }
	public enum ForceMode { Force, Impulse }

	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 center;

		// Distance along the ray to where a sphere of radius r first touches this collider; a ray
		// that starts inside does not hit.
		internal virtual bool Cast(Vector3 origin, Vector3 direction, float r, out float distance, out Vector3 normal)
		{
			distance = 0f;
			normal = Vector3.up;
			return false;
		}

		// Distance from the position down to the collider's lowest point.
		internal virtual float Bottom { get { return -center.y; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal override float Bottom { get { return size.y / 2f - center.y; } }

		internal override bool Cast(Vector3 origin, Vector3 direction, float r, out float distance, out Vector3 normal)
		{
			// The box is placed by position plus center only, as an axis-aligned box of the given
			// size; rotation and scale are not applied, unlike Unity's BoxCollider.
			Vector3 c = transform.position + center;
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			int axis = 0;
			distance = 0f;
			normal = Vector3.up;
			for (int i = 0; i < 3; i++)
			{
				float min = c[i] - size[i] / 2f - r, max = c[i] + size[i] / 2f + r;
				if (Math.Abs(direction[i]) < 1e-8f)
				{
					if (origin[i] < min || origin[i] > max)
						return false;
					continue;
				}
				float t1 = (min - origin[i]) / direction[i], t2 = (max - origin[i]) / direction[i];
				if (t1 > t2)
					(t1, t2) = (t2, t1);
				if (t1 > enter)
				{
					enter = t1;
					axis = i;
				}
				exit = Math.Min(exit, t2);
			}
			if (enter > exit || enter < 0f)
				return false;
			distance = enter;
			normal = Vector3.zero;
			normal[axis] = direction[axis] > 0f ? -1f : 1f;
			return true;
		}
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2f;

		internal override float Bottom { get { return height / 2f - center.y; } }

		internal override bool Cast(Vector3 origin, Vector3 direction, float r, out float distance, out Vector3 normal)
		{
			// The capsule always stands along world y here; Unity's CapsuleCollider follows its
			// direction setting and its transform's rotation.
			Vector3 c = transform.position + center;
			float half = Math.Max(0f, height / 2f - radius), R = radius + r;
			distance = float.PositiveInfinity;
			normal = Vector3.up;
			if ((origin - Closest(c, half, origin)).magnitude < R)
				return false;
			// The side of the cylinder.
			Vector3 o = origin - c;
			float a = direction.x * direction.x + direction.z * direction.z;
			float b = 2f * (o.x * direction.x + o.z * direction.z), k = o.x * o.x + o.z * o.z - R * R;
			float disc = b * b - 4f * a * k;
			if (a > 1e-8f && disc >= 0f)
			{
				float t = (-b - (float)Math.Sqrt(disc)) / (2f * a);
				if (t >= 0f && Math.Abs(o.y + direction.y * t) <= half)
					distance = t;
			}
			// The two end spheres.
			foreach (float end in new[] { half, -half })
			{
				Vector3 s = o - new Vector3(0f, end, 0f);
				float bs = Vector3.Dot(s, direction), ks = s.sqrMagnitude - R * R, ds = bs * bs - ks;
				if (ds >= 0f)
				{
					float t = -bs - (float)Math.Sqrt(ds);
					if (t >= 0f && t < distance)
						distance = t;
				}
			}
			if (float.IsPositiveInfinity(distance))
				return false;
			Vector3 p = origin + direction * distance;
			normal = (p - Closest(c, half, p)).normalized;
			return true;
		}

		static Vector3 Closest(Vector3 c, float half, Vector3 p)
		{
			return new Vector3(c.x, Mathf.Clamp(p.y, c.y - half, c.y + half), c.z);
		}
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public bool useGravity = true, isKinematic, freezeRotation;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			// The velocity changes even on a kinematic body, which in Unity takes no force.
			velocity += force * ((mode == ForceMode.Impulse ? 1f : Time.fixedDeltaTime) / mass);
		}
	}

	public static class Physics
	{
		public const int AllLayers = -1;
		public const int DefaultRaycastLayers = -5;
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(ray.origin, ray.direction, 0f, out hitInfo, maxDistance, layerMask, null);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Cast(origin, direction.normalized, 0f, out hitInfo, maxDistance, layerMask, null);
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance,
			int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			// queryTriggerInteraction is ignored here; in Unity it decides whether trigger
			// colliders can be hit.
			return Cast(origin, direction.normalized, radius, out hitInfo, maxDistance, layerMask, null);
		}

		internal static bool Cast(Vector3 origin, Vector3 direction, float radius, out RaycastHit hit, float maxDistance, int layerMask, GameObject ignore)
		{
			hit = new RaycastHit { distance = float.PositiveInfinity };
			foreach (Collider c in Host.components.OfType<Collider>().ToList())
			{
				if (!c.enabled || !c.gameObject.activeInHierarchy || c.gameObject == ignore || (layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				if (c.Cast(origin, direction, radius, out float d, out Vector3 n) && d <= maxDistance + 1e-4f && d < hit.distance)
					hit = new RaycastHit { distance = d, normal = n, point = origin + direction * d - n * radius, collider = c };
			}
			return hit.collider != null;
		}

		// One fixed step: each free body falls with gravity, moves by its velocity and rests on
		// the first collider below it.
		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Host.components.OfType<Rigidbody>().Where(b => !b.isKinematic && b.gameObject.activeInHierarchy).ToList())
			{
				if (body.useGravity)
					body.velocity += gravity * dt;
				Transform t = body.transform;
				Collider own = body.GetComponent<Collider>();
				float bottom = own == null ? 0f : own.Bottom;
				// Sideways movement is not tested against colliders, so a body can pass through a
				// wall, unlike a Unity rigid body.
				t.position += new Vector3(body.velocity.x, 0f, body.velocity.z) * dt;
				float fall = Math.Max(0f, -body.velocity.y * dt);
				if (body.velocity.y <= 0f && Cast(t.position, Vector3.down, 0f, out RaycastHit ground, bottom + fall, AllLayers, body.gameObject))
				{
					t.position = new Vector3(t.position.x, ground.point.y + bottom, t.position.z);
					body.velocity = new Vector3(body.velocity.x, 0f, body.velocity.z);
				}
				else
					t.position += new Vector3(0f, body.velocity.y * dt, 0f);
			}
		}
	}
}
