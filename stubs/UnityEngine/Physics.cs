// Stand-in for Unity's physics, plainly: bodies fall and move by their velocity, colliders are spheres
// (half the largest world scale), a TerrainCollider is the plane at its height, wheels push their body.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Rigidbody forces change velocity directly, and Physics.Step moves each body under gravity
	/// and its wheels, sweeps its own collider against other colliders and terrain planes, and
	/// keeps a contact list that drives OnCollisionEnter and OnCollisionExit messages.
	/// </summary>
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		internal Vector3 angularVelocity;
		public float mass = 1;
		[NonSerialized] internal Vector3? settled;

		/// <summary>
		/// Velocity changes at once and can be read back right away, while Unity holds added forces
		/// until its next physics step; Force mode here scales by Time.deltaTime, not the fixed
		/// step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += Change(force, mode);

		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(transform.rotation * force, mode);

		/// <summary>
		/// Torque is divided by mass alone, where Unity divides it by the body's inertia tensor.
		/// </summary>
		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => angularVelocity += Change(transform.rotation * torque, mode);

		// Pushes away from the explosion, weaker with distance, nothing beyond the radius.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0, ForceMode mode = ForceMode.Force)
		{
			Vector3 away = transform.position - (explosionPosition + Vector3.down * upwardsModifier);
			if (explosionRadius > 0 && away.magnitude > explosionRadius) return;
			float falloff = explosionRadius > 0 ? 1 - away.magnitude / explosionRadius : 1;
			AddForce(away.normalized * explosionForce * falloff, mode);
		}

		Vector3 Change(Vector3 force, ForceMode mode) => mode switch
		{
			ForceMode.Force => force * (Time.deltaTime / mass),
			ForceMode.Acceleration => force * Time.deltaTime,
			ForceMode.Impulse => force / mass,
			_ => force
		};
	}

	public class Collider : Component
	{
		public bool enabled = true;

		internal float radius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return 0.5f * MathF.Max(MathF.Abs(s.x), MathF.Max(MathF.Abs(s.y), MathF.Abs(s.z)));
			}
		}
	}

	public class BoxCollider : Collider { }
	public class SphereCollider : Collider { }
	public class MeshCollider : Collider { }
	public class TerrainCollider : Collider { }

	// Touches the ground only: motorTorque pushes its body forward, brakeTorque slows it.
	public class WheelCollider : Collider
	{
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;

		public bool isGrounded => Physics.Terrains(this).Any(t => Physics.Touching(this, t));

		/// <summary>
		/// Gives only the transform position and steer turn, where Unity's pose also shows
		/// suspension travel and wheel spin; steerAngle here never turns the body.
		/// </summary>
		public void GetWorldPose(out Vector3 pos, out Quaternion quat)
		{
			pos = transform.position;
			quat = transform.rotation * Quaternion.Euler(0, steerAngle, 0);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Transform transform;
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public static class LayerMask
	{
		// No layers are defined here; the masks built from it are ignored.
		public static int NameToLayer(string layerName) => -1;
	}

	public static class Physics
	{
		const float touch = 0.01f;
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static readonly List<(Collider body, Collider other)> contacts = new List<(Collider, Collider)>();

		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
			ignored.Add((collider1, collider2));
			ignored.Add((collider2, collider1));
		}

		internal static void Clear()
		{
			ignored.Clear();
			contacts.Clear();
		}

		static IEnumerable<Collider> Solid() => Engine.Live<Collider>().Where(c => c.enabled && !(c is WheelCollider));

		internal static IEnumerable<Collider> Terrains(Collider c) => Solid().Where(t => t is TerrainCollider && !ignored.Contains((c, t)));

		public static Collider[] OverlapSphere(Vector3 position, float radius) => Engine.Live<Collider>().Where(c => c.enabled && (c is TerrainCollider
			? MathF.Abs(position.y - c.transform.position.y) <= radius
			: Vector3.Distance(position, c.transform.position) <= radius + c.radius)).ToArray();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity, ~0);

		// The nearest collider along the ray, leaving out one the ray starts in; layerMask is ignored.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			float nearest = maxDistance;
			foreach (Collider c in Solid())
			{
				float t = c is TerrainCollider
					? (origin.y > c.transform.position.y && d.y < 0 ? (c.transform.position.y - origin.y) / d.y : -1)
					: Sweep(origin, d, c.transform.position, c.radius);
				if (t < 0 || t > nearest) continue;
				nearest = t;
				hitInfo = new RaycastHit { point = origin + d * t, transform = c.transform };
			}
			return hitInfo.transform != null;
		}

		// The first t >= 0 at which origin + d * t touches the sphere, or -1 (also when it starts inside or moves away).
		static float Sweep(Vector3 origin, Vector3 d, Vector3 center, float radius)
		{
			Vector3 m = origin - center;
			float a = Vector3.Dot(d, d), b = 2 * Vector3.Dot(m, d), c = m.sqrMagnitude - radius * radius;
			if (m.magnitude <= radius + 1e-3f || b >= 0 || a == 0) return -1;
			float disc = b * b - 4 * a * c;
			return disc < 0 ? -1 : (-b - MathF.Sqrt(disc)) / (2 * a);
		}

		internal static void Step(float dt)
		{
			Collider[] solid = Solid().ToArray();
			var entered = new List<(Collider, Collider, Vector3)>();
			foreach (Rigidbody body in Engine.Live<Rigidbody>())
			{
				Transform t = body.transform;
				body.velocity += gravity * dt;
				float push = 0, brake = 0;
				foreach (WheelCollider wheel in Engine.Live<WheelCollider>().Where(w => w.GetComponentInParent<Rigidbody>() == body && w.isGrounded))
				{
					push += wheel.motorTorque / wheel.radius;
					brake += wheel.brakeTorque / wheel.radius;
				}
				body.velocity += t.forward * (push / body.mass * dt);
				var flat = new Vector3(body.velocity.x, 0, body.velocity.z);
				float slow = MathF.Min(flat.magnitude, brake / body.mass * dt);
				body.velocity -= flat.normalized * slow;
				if (body.angularVelocity != Vector3.zero)
				{
					t.rotation = Quaternion.AngleAxis(body.angularVelocity.magnitude * Mathf.Rad2Deg * dt, body.angularVelocity) * t.rotation;
				}

				// A body that a script moved since the last step meets what it now overlaps; a new one does not.
				Vector3 from = t.position, step = body.velocity * dt, to = from + step;
				bool moved = body.settled.HasValue && body.settled.Value != from;
				Collider own = body.gameObject.components.OfType<Collider>().FirstOrDefault(c => c.enabled && !(c is WheelCollider));
				if (own != null)
				{
					Collider hit = null;
					float first = 1;
					foreach (Collider other in solid)
					{
						if (other is TerrainCollider || other.transform.root == t.root || ignored.Contains((own, other))) continue;
						float at = Sweep(from, step, other.transform.position, own.radius + other.radius);
						if (moved && Vector3.Distance(from, other.transform.position) <= own.radius + other.radius) at = 0;
						if (at >= 0 && at <= first)
						{
							first = at;
							hit = other;
						}
					}
					if (hit != null)
					{
						entered.Add((own, hit, body.velocity - (hit.GetComponentInParent<Rigidbody>()?.velocity ?? Vector3.zero)));
						to = from + step * first;
						// A hit stops the body dead with no bounce or slide, unlike Unity, which
						// resolves contacts with restitution and friction.
						body.velocity = Vector3.zero;
					}
					foreach (Collider terrain in Terrains(own))
					{
						float floor = terrain.transform.position.y + own.radius;
						if (to.y >= floor) continue;
						entered.Add((own, terrain, body.velocity));
						to.y = floor;
						body.velocity.y = MathF.Max(body.velocity.y, 0);
					}
				}
				t.position = to;
				body.settled = to;
			}

			// Only enter and exit messages are sent; Unity also sends OnCollisionStay each step
			// while contact lasts.
			foreach ((Collider body, Collider other) pair in contacts.ToArray())
			{
				if (Touching(pair.body, pair.other)) continue;
				contacts.Remove(pair);
				Tell(pair.body, pair.other, "OnCollisionExit", Vector3.zero);
			}
			foreach ((Collider body, Collider other, Vector3 velocity) in entered)
			{
				if (contacts.Contains((body, other)) || contacts.Contains((other, body))) continue;
				contacts.Add((body, other));
				Tell(body, other, "OnCollisionEnter", velocity);
			}
		}

		internal static bool Touching(Collider a, Collider b)
		{
			if (!a || !b || !a.enabled || !b.enabled || !Engine.Live(a) || !Engine.Live(b)) return false;
			if (b is TerrainCollider) return a.transform.position.y - a.radius <= b.transform.position.y + touch;
			return Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius + touch;
		}

		static void Tell(Collider a, Collider b, string message, Vector3 relativeVelocity)
		{
			if (!Engine.Live(a) || !Engine.Live(b)) return;
			foreach ((Collider self, Collider other, Vector3 velocity) in new[] { (a, b, relativeVelocity), (b, a, -relativeVelocity) })
			{
				foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
				{
					Engine.Send(m, message, new Collision { gameObject = other.gameObject, relativeVelocity = velocity });
				}
			}
		}
	}
}
