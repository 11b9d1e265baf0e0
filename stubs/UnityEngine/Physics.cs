// Stand-in for the Unity engine's physics (not Unity): bodies move by their velocity each frame,
// with no gravity and no collision response; contacts are raised by the host with SendMessage.
// Raycasts test axis-aligned BoxCollider2D boxes.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float drag;
		public float angularDrag;
		public bool isKinematic;
		public float mass = 1;

		public void AddForce(Vector2 force) { velocity += force / mass * Time.fixedDeltaTime; }
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;
	}

	/// <summary>A contact with another object, as the host reports it.</summary>
	public class Collision2D
	{
		public Collision2D(GameObject other) { gameObject = other; }

		public GameObject gameObject { get; }
		public Rigidbody2D rigidbody { get { return gameObject.GetComponent<Rigidbody2D>(); } }
		public Collider2D collider { get { return gameObject.GetComponent<Collider2D>(); } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public float distance;
	}

	public static class Physics2D
	{
		/// <summary>Nearest enabled box on the ray within distance, skipping boxes that hold the origin.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			var nearest = new RaycastHit2D { distance = float.MaxValue };
			foreach (BoxCollider2D box in Engine.Active().SelectMany(g => g.components.OfType<BoxCollider2D>()).Where(b => b.enabled))
			{
				Vector2 center = (Vector2)box.transform.position + box.offset;
				Vector2 half = box.size / 2;
				float near = 0, far = distance;
				if (!Slab(origin.x, direction.x, center.x - half.x, center.x + half.x, ref near, ref far)
					|| !Slab(origin.y, direction.y, center.y - half.y, center.y + half.y, ref near, ref far)
					|| near == 0 || near >= nearest.distance)
					continue;
				nearest.collider = box;
				nearest.distance = near;
			}
			if (nearest.collider == null) nearest.distance = 0;
			return nearest;
		}

		static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
		{
			if (Math.Abs(direction) < 1e-6f) return origin > min && origin < max;
			float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}

	/// <summary>A 3D box; bounds are centred on the object's position plus center.</summary>
	public class BoxCollider : Component
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public Bounds bounds { get { return new Bounds(transform.position + center, size); } }
	}

	public struct Bounds
	{
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

		public Vector3 center { get; }
		public Vector3 size { get; }
		public Vector3 min { get { return center - size * 0.5f; } }
		public Vector3 max { get { return center + size * 0.5f; } }
	}

	public struct JointMotor2D
	{
		public float motorSpeed;
	}

	public class HingeJoint2D : Component
	{
		public JointMotor2D motor;
	}

	public class LineRenderer : Component
	{
		readonly Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition(int index) { return positions[index]; }
	}
}
