// Part of the engine stand-in (stubs/UnityEngine): a plain stand-in for the game engine, not the engine.
// Plain physics: bodies move by their velocity, boxes that meet are reported; no forces and no vehicle simulation.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 centerOfMass;
	}

	public class Collider : Component
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public bool isTrigger;

		public Bounds bounds => new Bounds(transform.position + center, size);
	}

	public struct WheelHit
	{
		public Collider collider;
	}

	public class WheelCollider : Collider
	{
		public float motorTorque, brakeTorque, steerAngle;

		/// <summary>The first collider outside the wheel's own body whose bounds hold the wheel.</summary>
		public bool GetGroundHit(out WheelHit hit)
		{
			var body = Physics.Body(transform);
			hit = new WheelHit { collider = Physics.Colliders().FirstOrDefault(c => Physics.Body(c.transform) != body && c.bounds.Contains(transform.position)) };
			return hit.collider;
		}
	}

	public class Collision
	{
		internal Collision(Collider other) => collider = other;

		public Collider collider { get; }
		public GameObject gameObject => collider.gameObject;
	}

	static class Physics
	{
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static IEnumerable<Collider> Colliders() => Engine.Components<Collider>();

		/// <summary>A vehicle's own root: the nearest object up the hierarchy with a Rigidbody, else the top.</summary>
		internal static Transform Body(Transform t)
		{
			for (var p = t; p is not null; p = p.parent)
				if (p.GetComponent<Rigidbody>())
					return p;
			return t.root;
		}

		internal static void Step()
		{
			foreach (var body in Engine.Components<Rigidbody>().ToList())
				body.transform.position += body.velocity * Time.deltaTime;

			var solid = Colliders().Where(c => !c.isTrigger && !(c is WheelCollider)).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < solid.Count; i++)
				for (int j = i + 1; j < solid.Count; j++)
				{
					Collider a = solid[i], b = solid[j];
					Transform bodyA = Body(a.transform), bodyB = Body(b.transform);
					if (bodyA == bodyB || !(bodyA.GetComponent<Rigidbody>() || bodyB.GetComponent<Rigidbody>()) || !a.bounds.Intersects(b.bounds))
						continue;
					now.Add((a, b));
					if (!touching.Contains((a, b)))
					{
						Hit(a, b);
						Hit(b, a);
					}
				}
			touching = now;
		}

		static void Hit(Collider self, Collider other)
		{
			foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
				Engine.Send(b, "OnCollisionEnter", new Collision(other));
		}
	}
}
