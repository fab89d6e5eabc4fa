// Stand-in for the Unity engine: camera rays, colliders as spheres or boxes, raycasts and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main
		{
			get { return GameObject.all.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		/// <summary>Half the view's height, and width, at one unit in front of the camera.</summary>
		float HalfHeight { get { return (float)Math.Tan(fieldOfView * Math.PI / 360); } }
		float HalfWidth { get { return HalfHeight * Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			var local = new Vector3((2 * position.x / Screen.width - 1) * HalfWidth, (2 * position.y / Screen.height - 1) * HalfHeight, 1);
			return new Ray(transform.position, transform.rotation * local);
		}

		internal bool Sees(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (point - transform.position);
			return local.z > 0 && Math.Abs(local.y) <= local.z * HalfHeight && Math.Abs(local.x) <= local.z * HalfWidth;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public abstract class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;

		/// <summary>
		/// A collider here sits at its object's position with no offset of its own, and it ignores
		/// the object's rotation and scale, whereas Unity's colliders have a center and follow the
		/// transform's rotation and scale.
		/// </summary>
		internal Vector3 center { get { return transform.position; } }
		internal abstract Vector3 Closest(Vector3 point);
		internal abstract float Cast(Ray ray);
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override Vector3 Closest(Vector3 point)
		{
			Vector3 away = point - center;
			return away.magnitude <= radius ? point : center + away.normalized * radius;
		}

		internal override float Cast(Ray ray)
		{
			Vector3 toCenter = center - ray.origin;
			float along = Vector3.Dot(toCenter, ray.direction);
			float square = radius * radius - (toCenter.magnitude * toCenter.magnitude - along * along);
			if (square < 0) return -1;
			float near = along - (float)Math.Sqrt(square);
			return near >= 0 ? near : along + (float)Math.Sqrt(square);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal override Vector3 Closest(Vector3 point)
		{
			Vector3 c = center, h = size / 2;
			return new Vector3(Mathf.Clamp(point.x, c.x - h.x, c.x + h.x), Mathf.Clamp(point.y, c.y - h.y, c.y + h.y), Mathf.Clamp(point.z, c.z - h.z, c.z + h.z));
		}

		internal override float Cast(Ray ray)
		{
			float enter = float.MinValue, exit = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] low = { center.x - size.x / 2, center.y - size.y / 2, center.z - size.z / 2 };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < low[i] || o[i] > low[i] + new[] { size.x, size.y, size.z }[i]) return -1;
					continue;
				}
				float a = (low[i] - o[i]) / d[i], b = (low[i] + new[] { size.x, size.y, size.z }[i] - o[i]) / d[i];
				enter = Math.Max(enter, Math.Min(a, b));
				exit = Math.Min(exit, Math.Max(a, b));
			}
			return exit < Math.Max(enter, 0) ? -1 : Math.Max(enter, 0);
		}
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Active()
		{
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled).ToList();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Active().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				float distance = c.Cast(ray);
				if (distance >= 0 && distance <= maxDistance && distance < hitInfo.distance)
				{
					hitInfo = new RaycastHit { collider = c, distance = distance };
				}
			}
			return hitInfo.collider != null;
		}

		static bool Overlap(Collider a, Collider b)
		{
			if (b is SphereCollider) (a, b) = (b, a);
			return a is SphereCollider sphere
				? Vector3.Distance(b.Closest(sphere.center), sphere.center) <= sphere.radius
				: b.Closest(a.Closest(b.center)) == a.Closest(b.center);
		}

		/// <summary>Sends OnTriggerEnter and OnTriggerExit to both objects of each pair that begins or ends overlapping.</summary>
		internal static void Step()
		{
			List<Collider> active = Active();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < active.Count; i++)
			{
				for (int j = i + 1; j < active.Count; j++)
				{
					Collider a = active[i], b = active[j];
					// Any pair in which one collider is a trigger counts here, whereas Unity also
					// needs a Rigidbody on one of the two objects before it sends trigger
					// messages.
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b)) now.Add((a, b));
				}
			}
			// Only the enter and exit messages are sent in this stub. Unity also sends
			// OnTriggerStay on each physics step while a pair keeps overlapping.
			foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToList()) Send(a, b, "OnTriggerEnter");
			foreach (var (a, b) in touching.Where(p => !now.Contains(p) && active.Contains(p.Item1) && active.Contains(p.Item2)).ToList()) Send(a, b, "OnTriggerExit");
			touching = now;
		}

		static void Send(Collider a, Collider b, string message)
		{
			a.gameObject.SendMessage(message, b);
			b.gameObject.SendMessage(message, a);
		}
	}
}
