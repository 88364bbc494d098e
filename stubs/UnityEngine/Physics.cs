// Stand-in for the Unity engine: box colliders, ray casts, trigger messages, rigidbodies and navigation agents.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Vector3 center;

		internal virtual Vector3 extents { get { return new Vector3(0.5f, 0.5f, 0.5f); } }
		/// <summary>
		/// Every collider is an axis-aligned box built from position, center and extents, with
		/// rotation and scale ignored, so capsules have square ends; in Unity, boxes turn with
		/// their transform and capsules are rounded.
		/// </summary>
		internal Vector3 min { get { return transform.position + center - extents; } }
		internal Vector3 max { get { return transform.position + center + extents; } }
		internal bool solid { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 extents { get { return size / 2; } }
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2;
		internal override Vector3 extents { get { return new Vector3(radius, Math.Max(height / 2, radius), radius); } }
	}

	public class CharacterController : CapsuleCollider
	{
		/// <summary>
		/// This moves only sideways by speed times deltaTime, with no gravity or collisions, and
		/// always returns true; Unity's SimpleMove applies gravity, stops at colliders and returns
		/// whether the controller is grounded.
		/// </summary>
		public bool SimpleMove(Vector3 speed)
		{
			transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
			return true;
		}
	}

	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public bool useGravity = true, isKinematic;
		/// <summary>
		/// This is empty here, as is AddRelativeTorque; in Unity both change the body's motion.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { }
		public void AddRelativeTorque(Vector3 torque) { }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public float distance;
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> All()
		{
			var found = new List<Collider>();
			foreach (GameObject g in Host.objects)
				foreach (Component c in g.components)
					if (c is Collider && ((Collider)c).solid) found.Add((Collider)c);
			return found;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = ~4)
		{
			hitInfo = new RaycastHit { distance = Mathf.Infinity };
			Vector3 d = direction.normalized;
			foreach (Collider c in All())
			{
				if (c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				int axis = -1;
				Vector3 min = c.min, max = c.max;
				for (int i = 0; i < 3; i++)
				{
					float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z, v = i == 0 ? d.x : i == 1 ? d.y : d.z;
					float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
					if (Math.Abs(v) < 1e-7f)
					{
						if (o < lo || o > hi) far = -1;
						continue;
					}
					float t1 = (lo - o) / v, t2 = (hi - o) / v;
					if (Math.Min(t1, t2) > near) { near = Math.Min(t1, t2); axis = i; }
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= 0 || near > far || near > maxDistance || near >= hitInfo.distance) continue;
				var normal = new Vector3(axis == 0 ? -Math.Sign(d.x) : 0, axis == 1 ? -Math.Sign(d.y) : 0, axis == 2 ? -Math.Sign(d.z) : 0);
				hitInfo = new RaycastHit { collider = c, point = origin + d * near, normal = normal, distance = near };
			}
			return hitInfo.collider != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
		{
			return All().FindAll(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Vector3.Distance(position, Closest(c, position)) <= radius).ToArray();
		}

		static Vector3 Closest(Collider c, Vector3 p)
		{
			Vector3 min = c.min, max = c.max;
			return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
		}

		internal static void UpdateTriggers()
		{
			List<Collider> all = All();
			var now = new HashSet<(Collider, Collider)>();
			foreach (Collider trigger in all)
				if (trigger.isTrigger)
					foreach (Collider other in all)
						if (other.gameObject != trigger.gameObject && !now.Contains((other, trigger)) && Overlap(trigger, other))
							now.Add((trigger, other));
			foreach (var pair in now)
				Tell(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in touching)
				if (!now.Contains(pair) && pair.Item1.solid && pair.Item2.solid) Tell(pair, "OnTriggerExit");
			touching = now;
		}

		static void Tell((Collider, Collider) pair, string message)
		{
			pair.Item1.gameObject.SendMessage(message, pair.Item2, SendMessageOptions.DontRequireReceiver);
			pair.Item2.gameObject.SendMessage(message, pair.Item1, SendMessageOptions.DontRequireReceiver);
		}
	}

	public enum NavMeshPathStatus { PathComplete }

	public class NavMeshAgent : Behaviour
	{
		Vector3 target;
		bool hasPath;
		public float speed = 3.5f, stoppingDistance;
		public Vector3 velocity, desiredVelocity;

		public Vector3 destination { get { return target; } set { SetDestination(value); } }
		public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, target) : 0; } }
		public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }

		public bool SetDestination(Vector3 point)
		{
			target = point;
			hasPath = true;
			return true;
		}

		public void Stop(bool stopUpdates = false) { hasPath = false; velocity = desiredVelocity = Vector3.zero; }
		public void ResetPath() { hasPath = false; }

		/// <summary>
		/// The agent walks straight at the target, ignoring any navigation mesh or obstacle, which
		/// Unity's agent would path around.
		/// </summary>
		internal void Move()
		{
			velocity = desiredVelocity = Vector3.zero;
			if (!hasPath || !enabled || !gameObject.activeInHierarchy || Time.deltaTime <= 0) return;
			Vector3 delta = target - transform.position;
			float distance = delta.magnitude;
			if (distance <= stoppingDistance || distance < 1e-4f) return;
			Vector3 direction = delta / distance;
			float step = Math.Min(speed * Time.deltaTime, distance - stoppingDistance);
			transform.position += direction * step;
			velocity = direction * (step / Time.deltaTime);
			desiredVelocity = direction * speed;
			var flat = new Vector3(direction.x, 0, direction.z);
			if (flat.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(flat);
		}
	}
}
