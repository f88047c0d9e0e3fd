// Stand-in for Unity's engine: plain physics. Rigidbodies integrate gravity, forces and torques; colliders
// are boxes or spheres (a capsule or mesh by its bounds); a body's solid colliders are pushed out of static
// ones (resting contact: no bounce, friction or spin); triggers and collisions raise their messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Rigidbody : Component
	{
		internal float m_Mass = 1f;
		internal Vector3 m_Velocity, m_AngularVelocity, m_Force, m_Torque;
		internal Vector3? m_CenterOfMass, m_InertiaTensor;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public bool freezeRotation { get; set; }
		/// <summary>
		/// This is a fixed cap here, while Unity's Rigidbody exposes it as the settable
		/// maxAngularVelocity.
		/// </summary>
		const float maxAngularVelocity = 7f;

		public float mass { get { return m_Mass; } set { m_Mass = Mathf.Max(1e-7f, value); } }
		public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
		public Vector3 angularVelocity { get { return m_AngularVelocity; } set { m_AngularVelocity = value; } }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public Vector3 centerOfMass { get { return m_CenterOfMass ?? Vector3.zero; } set { m_CenterOfMass = value; } }
		internal Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

		/// <summary>Unless set, that of a solid box filling the bounds of the body's colliders.</summary>
		public Vector3 inertiaTensor
		{
			get
			{
				if (m_InertiaTensor.HasValue) return m_InertiaTensor.Value;
				Vector3 s = Vector3.one;
				Bounds? b = Physics.LocalBounds(this);
				if (b.HasValue) s = Vector3.Max(b.Value.size, Vector3.one * 0.1f);
				return new Vector3(s.y * s.y + s.z * s.z, s.x * s.x + s.z * s.z, s.x * s.x + s.y * s.y) * (m_Mass / 12f);
			}
			set { m_InertiaTensor = value; }
		}

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: m_Force += force; break;
				case ForceMode.Acceleration: m_Force += force * m_Mass; break;
				case ForceMode.Impulse: m_Velocity += force / m_Mass; break;
				case ForceMode.VelocityChange: m_Velocity += force; break;
			}
		}
		public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force), ForceMode.Force); }
		public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.TransformDirection(force), mode); }
		public void AddRelativeForce(float x, float y, float z) { AddRelativeForce(new Vector3(x, y, z)); }
		public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
		public void AddTorque(float x, float y, float z) { AddTorque(new Vector3(x, y, z), ForceMode.Force); }
		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: m_Torque += torque; break;
				case ForceMode.Acceleration: m_Torque += ApplyInertia(torque, true); break;
				case ForceMode.Impulse: m_AngularVelocity += ApplyInertia(torque, false); break;
				case ForceMode.VelocityChange: m_AngularVelocity += torque; break;
			}
		}
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForceAtPosition(force, position, ForceMode.Force); }
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
		{
			AddForce(force, mode);
			AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
		}
		public Vector3 GetPointVelocity(Vector3 worldPoint) { return m_Velocity + Vector3.Cross(m_AngularVelocity, worldPoint - worldCenterOfMass); }

		/// <summary>Torque to angular acceleration (or the reverse) through the body-frame inertia tensor.</summary>
		Vector3 ApplyInertia(Vector3 worldTorque, bool toTorque)
		{
			Quaternion frame = rotation;
			Vector3 local = Quaternion.Inverse(frame) * worldTorque, inertia = inertiaTensor;
			local = toTorque ? Vector3.Scale(local, inertia)
				: new Vector3(inertia.x > 0f ? local.x / inertia.x : 0f, inertia.y > 0f ? local.y / inertia.y : 0f, inertia.z > 0f ? local.z / inertia.z : 0f);
			return frame * local;
		}

		internal void Integrate(float dt)
		{
			if (isKinematic) { m_Force = m_Torque = Vector3.zero; return; }
			Vector3 acc = m_Force / m_Mass + (useGravity ? Physics.gravity : Vector3.zero);
			m_Velocity += acc * dt;
			m_Velocity *= Mathf.Clamp01(1f - drag * dt);
			if (freezeRotation) m_AngularVelocity = Vector3.zero;
			else
			{
				m_AngularVelocity += ApplyInertia(m_Torque, false) * dt;
				m_AngularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
				if (m_AngularVelocity.magnitude > maxAngularVelocity) m_AngularVelocity = m_AngularVelocity.normalized * maxAngularVelocity;
			}
			m_Force = m_Torque = Vector3.zero;
			Vector3 com = worldCenterOfMass;
			float w = m_AngularVelocity.magnitude;
			if (w > 1e-7f)
			{
				Quaternion spin = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, m_AngularVelocity / w);
				transform.rotation = spin * transform.rotation;
				transform.position += com - worldCenterOfMass;
			}
			transform.position += m_Velocity * dt;
		}
	}


	public class Collider : Component
	{
		internal bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger { get; set; }
		internal Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }
		public Bounds bounds { get { Physics.Shape s = Shape(); Vector3 e = s.Extents(); return new Bounds(s.center, e * 2f); } }
		internal virtual Bounds LocalBox() { return new Bounds(Vector3.zero, Vector3.one); }
		internal virtual bool IsSphere { get { return false; } }
		internal Physics.Shape Shape()
		{
			Bounds b = LocalBox();
			Transform t = transform;
			Vector3 s = t.lossyScale;
			Physics.Shape shape = new Physics.Shape { center = t.TransformPoint(b.center), sphere = IsSphere };
			Quaternion r = t.rotation;
			shape.axes = new[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward };
			shape.half = new[] { Mathf.Abs(b.extents.x * s.x), Mathf.Abs(b.extents.y * s.y), Mathf.Abs(b.extents.z * s.z) };
			if (IsSphere) shape.radius = Mathf.Max(shape.half[0], Mathf.Max(shape.half[1], shape.half[2]));
			return shape;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Bounds LocalBox() { return new Bounds(center, size); }
	}
	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		internal override bool IsSphere { get { return true; } }
		internal override Bounds LocalBox() { return new Bounds(center, Vector3.one * radius * 2f); }
	}
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }
		internal override Bounds LocalBox() { return sharedMesh != null ? sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one); }
	}
	/// <summary>
	/// In the contact pass this collides as a solid sphere, while Unity's wheel touches the ground
	/// only through its suspension raycast and works out its own tire friction.
	/// </summary>
	public class WheelCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		/// <summary>
		/// This is an internal field here, while Unity's suspensionDistance is a public property.
		/// </summary>
		internal float suspensionDistance = 0.3f;
		internal override bool IsSphere { get { return true; } }
		internal override Bounds LocalBox() { return new Bounds(center, Vector3.one * radius * 2f); }
		/// <summary>On the ground when a ray down from its centre meets a collider within radius and suspension travel.</summary>
		public bool isGrounded
		{
			get
			{
				RaycastHit hit;
				Vector3 origin = transform.TransformPoint(center);
				return Physics.RaycastExcept(attachedRigidbody, origin, -transform.up, radius + suspensionDistance, out hit);
			}
		}
	}


	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Collider thisCollider { get; internal set; }
		public Collider otherCollider { get; internal set; }
	}

	public class Collision
	{
		internal ContactPoint[] m_Contacts;
		internal Collider m_Collider;
		public ContactPoint[] contacts { get { return m_Contacts; } }
		public Collider collider { get { return m_Collider; } }
		/// <summary>
		/// This is always the collider's own GameObject, while Unity gives the GameObject of the
		/// other side's Rigidbody when it has one. The two differ for a mirrored Collision whose
		/// body collider sits on a child.
		/// </summary>
		public GameObject gameObject { get { return m_Collider.gameObject; } }
		public Transform transform { get { return m_Collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
		const int DefaultRaycastLayers = ~(1 << 2);

		/// <summary>A world-space box (centre, axes, half sizes) or sphere.</summary>
		internal struct Shape
		{
			internal Vector3 center;
			internal Vector3[] axes;
			internal float[] half;
			internal bool sphere;
			internal float radius;

			internal Vector3 Extents()
			{
				if (sphere) return Vector3.one * radius;
				Vector3 e = Vector3.zero;
				for (int i = 0; i < 3; i++)
					e += new Vector3(Mathf.Abs(axes[i].x), Mathf.Abs(axes[i].y), Mathf.Abs(axes[i].z)) * half[i];
				return e;
			}
			internal Vector3 Closest(Vector3 p)
			{
				if (sphere) { Vector3 d = p - center; return d.magnitude <= radius ? p : center + d.normalized * radius; }
				Vector3 r = center;
				for (int i = 0; i < 3; i++) r += axes[i] * Mathf.Clamp(Vector3.Dot(p - center, axes[i]), -half[i], half[i]);
				return r;
			}
			internal float Project(Vector3 axis)
			{
				if (sphere) return radius;
				float r = 0f;
				for (int i = 0; i < 3; i++) r += Mathf.Abs(Vector3.Dot(axes[i], axis)) * half[i];
				return r;
			}
		}

		/// <summary>Overlap of a and b; normal points from b to a, depth is how far a must move along it.</summary>
		internal static bool Overlap(Shape a, Shape b, out Vector3 normal, out float depth)
		{
			normal = Vector3.up; depth = 0f;
			if (a.sphere && b.sphere)
			{
				Vector3 d = a.center - b.center;
				float dist = d.magnitude;
				depth = a.radius + b.radius - dist;
				normal = dist > 1e-6f ? d / dist : Vector3.up;
				return depth > 0f;
			}
			if (a.sphere || b.sphere)
			{
				Shape s = a.sphere ? a : b, box = a.sphere ? b : a;
				Vector3 c = box.Closest(s.center), d = s.center - c;
				float dist = d.magnitude;
				if (dist > s.radius) return false;
				if (dist > 1e-6f) { normal = d / dist; depth = s.radius - dist; }
				else
				{
					depth = float.MaxValue;
					for (int i = 0; i < 3; i++)
					{
						float off = Vector3.Dot(s.center - box.center, box.axes[i]);
						float pen = box.half[i] - Mathf.Abs(off) + s.radius;
						if (pen < depth) { depth = pen; normal = box.axes[i] * (off >= 0f ? 1f : -1f); }
					}
				}
				if (!a.sphere) normal = -normal;
				return true;
			}
			depth = float.MaxValue;
			Vector3 between = a.center - b.center;
			List<Vector3> candidates = new List<Vector3>(15);
			candidates.AddRange(b.axes);
			candidates.AddRange(a.axes);
			for (int i = 0; i < 3; i++) for (int j = 0; j < 3; j++) candidates.Add(Vector3.Cross(a.axes[i], b.axes[j]));
			foreach (Vector3 raw in candidates)
			{
				if (raw.sqrMagnitude < 1e-8f) continue;
				Vector3 axis = raw.normalized;
				float dist = Vector3.Dot(between, axis);
				float pen = a.Project(axis) + b.Project(axis) - Mathf.Abs(dist);
				if (pen <= 0f) return false;
				if (pen < depth - 1e-4f) { depth = pen; normal = dist >= 0f ? axis : -axis; }
			}
			return true;
		}

		internal struct ColliderInfo { internal Collider collider; internal Rigidbody body; internal Shape shape; }

		static List<ColliderInfo> Colliders()
		{
			List<ColliderInfo> list = new List<ColliderInfo>();
			foreach (Object o in Loop.FindAll(typeof(Collider)))
			{
				Collider c = (Collider)o;
				if (!c.m_Enabled) continue;
				list.Add(new ColliderInfo { collider = c, body = c.attachedRigidbody, shape = c.Shape() });
			}
			return list;
		}

		internal static Bounds? LocalBounds(Rigidbody body)
		{
			Bounds? result = null;
			foreach (Collider c in body.GetComponentsInChildren<Collider>())
			{
				if (c.isTrigger || c.attachedRigidbody != body) continue;
				Bounds wb = c.bounds;
				foreach (Vector3 corner in new[] { wb.min, wb.max })
				{
					Vector3 p = body.transform.InverseTransformPoint(corner);
					if (result == null) result = new Bounds(p, Vector3.zero);
					else { Bounds b = result.Value; b.Encapsulate(p); result = b; }
				}
			}
			return result;
		}

		static readonly HashSet<KeyValuePair<Collider, Collider>> s_Triggers = new HashSet<KeyValuePair<Collider, Collider>>();
		static readonly Dictionary<KeyValuePair<Collider, Collider>, Collision> s_Collisions = new Dictionary<KeyValuePair<Collider, Collider>, Collision>();
		internal static void Reset() { s_Triggers.Clear(); s_Collisions.Clear(); s_IgnoredLayers.Clear(); gravity = new Vector3(0f, -9.81f, 0f); }

		/// <summary>The project's layer collision matrix: pairs of layers that never meet.</summary>
		internal static readonly HashSet<int> s_IgnoredLayers = new HashSet<int>();
		internal static int LayerPair(int a, int b) { return Math.Min(a, b) * 32 + Math.Max(a, b); }
		static bool Ignored(ColliderInfo a, ColliderInfo b) { return s_IgnoredLayers.Contains(LayerPair(a.collider.gameObject.layer, b.collider.gameObject.layer)); }

		internal static void Step(float dt)
		{
			List<Rigidbody> bodies = new List<Rigidbody>();
			foreach (Object o in Loop.FindAll(typeof(Rigidbody))) bodies.Add((Rigidbody)o);
			foreach (Rigidbody rb in bodies) rb.Integrate(dt);

			List<ColliderInfo> all = Colliders();
			Dictionary<KeyValuePair<Collider, Collider>, Collision> contacts = new Dictionary<KeyValuePair<Collider, Collider>, Collision>();
			foreach (Rigidbody rb in bodies)
			{
				if (rb.isKinematic) continue;
				for (int i = 0; i < all.Count; i++)
				{
					ColliderInfo mine = all[i];
					if (mine.body != rb || mine.collider.isTrigger) continue;
					foreach (ColliderInfo other in all)
					{
						if (other.body != null || other.collider.isTrigger || Ignored(mine, other)) continue;
						Shape shape = mine.collider.Shape();
						Vector3 n; float depth;
						if (!Overlap(shape, other.shape, out n, out depth)) continue;
						rb.transform.position += n * depth;
						float into = Vector3.Dot(rb.m_Velocity, n);
						if (into < 0f) rb.m_Velocity -= n * into;
						// Each pair gets one contact point, the deepest point of this collider
						// along the normal, while Unity can report several.
						Vector3 point = shape.sphere ? shape.center - n * shape.radius : shape.center - n * shape.Project(n);
						contacts[new KeyValuePair<Collider, Collider>(mine.collider, other.collider)] = new Collision
						{
							m_Collider = other.collider,
							m_Contacts = new[] { new ContactPoint { point = point, normal = n, thisCollider = mine.collider, otherCollider = other.collider } }
						};
					}
				}
			}
			Report(contacts);

			all = Colliders();
			HashSet<KeyValuePair<Collider, Collider>> triggers = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
			{
				if (!all[i].collider.isTrigger) continue;
				for (int j = 0; j < all.Count; j++)
				{
					if (i == j) continue;
					ColliderInfo a = all[i], b = all[j];
					if (a.body == null && b.body == null) continue;
					if (a.body != null && a.body == b.body) continue;
					if ((b.collider.isTrigger && j < i) || Ignored(a, b)) continue;
					Vector3 n; float d;
					if (Overlap(a.shape, b.shape, out n, out d)) triggers.Add(new KeyValuePair<Collider, Collider>(a.collider, b.collider));
				}
			}
			foreach (KeyValuePair<Collider, Collider> p in triggers)
				SendPair(p, s_Triggers.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (KeyValuePair<Collider, Collider> p in new List<KeyValuePair<Collider, Collider>>(s_Triggers))
				if (!triggers.Contains(p)) SendPair(p, "OnTriggerExit");
			s_Triggers.Clear();
			s_Triggers.UnionWith(triggers);
		}

		static void SendPair(KeyValuePair<Collider, Collider> p, string message)
		{
			if (p.Key) SendTo(p.Key, message, p.Value);
			if (p.Value) SendTo(p.Value, message, p.Key);
		}

		static void SendTo(Collider c, string message, object arg)
		{
			HashSet<GameObject> targets = new HashSet<GameObject> { c.gameObject };
			Rigidbody rb = c.attachedRigidbody;
			if (rb != null) targets.Add(rb.gameObject);
			foreach (GameObject go in targets)
			{
				if (!go || !go.activeInHierarchy) continue;
				foreach (Component comp in go.m_Components.ToArray())
					if (comp is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed) Loop.Send(mb, message, arg);
			}
		}

		/// <summary>Collision messages for body-on-static contacts, also for a pair the host raises.</summary>
		internal static void Report(Dictionary<KeyValuePair<Collider, Collider>, Collision> contacts)
		{
			foreach (KeyValuePair<KeyValuePair<Collider, Collider>, Collision> c in contacts)
			{
				string message = s_Collisions.ContainsKey(c.Key) ? "OnCollisionStay" : "OnCollisionEnter";
				SendTo(c.Key.Key, message, c.Value);
				SendTo(c.Key.Value, message, Mirror(c.Value, c.Key.Key));
			}
			foreach (KeyValuePair<KeyValuePair<Collider, Collider>, Collision> c in new List<KeyValuePair<KeyValuePair<Collider, Collider>, Collision>>(s_Collisions))
				if (!contacts.ContainsKey(c.Key))
				{
					if (c.Key.Key) SendTo(c.Key.Key, "OnCollisionExit", c.Value);
					if (c.Key.Value) SendTo(c.Key.Value, "OnCollisionExit", Mirror(c.Value, c.Key.Key));
				}
			s_Collisions.Clear();
			foreach (KeyValuePair<KeyValuePair<Collider, Collider>, Collision> c in contacts) s_Collisions[c.Key] = c.Value;
		}

		static Collision Mirror(Collision c, Collider other)
		{
			ContactPoint[] points = new ContactPoint[c.m_Contacts.Length];
			for (int i = 0; i < points.Length; i++)
			{
				ContactPoint p = c.m_Contacts[i];
				points[i] = new ContactPoint { point = p.point, normal = -p.normal, thisCollider = p.otherCollider, otherCollider = p.thisCollider };
			}
			return new Collision { m_Collider = other, m_Contacts = points };
		}


		internal static bool RaycastOne(Collider c, Vector3 origin, Vector3 direction, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Shape s = c.Shape();
			Vector3 dir = direction.normalized;
			float t;
			Vector3 normal;
			if (s.sphere)
			{
				Vector3 oc = origin - s.center;
				float b = Vector3.Dot(oc, dir), cc = oc.sqrMagnitude - s.radius * s.radius, disc = b * b - cc;
				if (disc < 0f) return false;
				t = -b - Mathf.Sqrt(disc);
				// A ray that starts inside the sphere hits it at distance 0, while Unity's
				// raycasts do not detect a collider that contains their origin.
				if (t < 0f) t = cc <= 0f ? 0f : -1f;
				if (t < 0f) return false;
				normal = (origin + dir * t - s.center).normalized;
			}
			else
			{
				// Because tMin starts at 0, a ray that starts inside the box hits it at distance 0
				// with the normal facing against the ray, where Unity skips that collider.
				float tMin = 0f, tMax = maxDistance;
				normal = -dir;
				for (int i = 0; i < 3; i++)
				{
					float e = Vector3.Dot(s.axes[i], s.center - origin), f = Vector3.Dot(s.axes[i], dir);
					if (Mathf.Abs(f) > 1e-8f)
					{
						float t1 = (e + s.half[i]) / f, t2 = (e - s.half[i]) / f;
						Vector3 n = -s.axes[i] * (f >= 0f ? 1f : -1f);
						if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
						if (t1 > tMin) { tMin = t1; normal = n; }
						if (t2 < tMax) tMax = t2;
						if (tMin > tMax) return false;
					}
					else if (-e - s.half[i] > 0f || -e + s.half[i] < 0f) return false;
				}
				t = tMin;
			}
			if (t > maxDistance) return false;
			hit = new RaycastHit { point = origin + dir * t, normal = normal, distance = t, collider = c };
			return true;
		}

		static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, Rigidbody except, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (ColliderInfo info in Colliders())
			{
				if (except != null && info.body == except) continue;
				if (((1 << info.collider.gameObject.layer) & layerMask) == 0) continue;
				RaycastHit hit;
				if (RaycastOne(info.collider, origin, direction, maxDistance, out hit) && (!found || hit.distance < hitInfo.distance))
				{
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}
		internal static bool RaycastExcept(Rigidbody except, Vector3 origin, Vector3 direction, float maxDistance, out RaycastHit hit)
		{
			return Cast(origin, direction, maxDistance, DefaultRaycastLayers, except, out hit);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Cast(origin, direction, maxDistance, layerMask, null, out hitInfo); }
	}
}
