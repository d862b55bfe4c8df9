// Stands in for Unity's 2D physics as the game uses it: trigger colliders and their Enter/Stay/Exit messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public Vector2 offset;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public static partial class Engine
	{
		static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		struct Shape
		{
			public Vector2 center, ax, ay;
			public float radius, hx, hy;
			public bool circle;
		}

		static Shape ShapeOf(Collider2D c)
		{
			Transform t = c.transform;
			Vector3 s = t.lossyScale;
			var sh = new Shape { center = t.TransformPoint(c.offset) };
			if (c is BoxCollider2D b)
			{
				Quaternion r = t.rotation;
				sh.ax = ((Vector2)(r * new Vector3(1, 0, 0))).normalized;
				sh.ay = ((Vector2)(r * new Vector3(0, 1, 0))).normalized;
				sh.hx = Math.Abs(b.size.x * s.x) / 2;
				sh.hy = Math.Abs(b.size.y * s.y) / 2;
			}
			else
			{
				sh.circle = true;
				sh.radius = (c as CircleCollider2D)?.radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)) ?? 0f;
			}
			return sh;
		}

		static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;

		static bool Overlap(Shape a, Shape b)
		{
			if (a.circle && b.circle) return (a.center - b.center).sqrMagnitude < (a.radius + b.radius) * (a.radius + b.radius);
			if (a.circle) return Overlap(b, a);
			Vector2 d = b.center - a.center;
			if (b.circle)
			{
				float lx = Mathf.Clamp(Dot(d, a.ax), -a.hx, a.hx), ly = Mathf.Clamp(Dot(d, a.ay), -a.hy, a.hy);
				return (b.center - (a.center + a.ax * lx + a.ay * ly)).sqrMagnitude < b.radius * b.radius;
			}
			foreach (var axis in new[] { a.ax, a.ay, b.ax, b.ay })
			{
				float ra = a.hx * Math.Abs(Dot(a.ax, axis)) + a.hy * Math.Abs(Dot(a.ay, axis));
				float rb = b.hx * Math.Abs(Dot(b.ax, axis)) + b.hy * Math.Abs(Dot(b.ay, axis));
				if (Math.Abs(Dot(d, axis)) >= ra + rb) return false;
			}
			return true;
		}

		/// <summary>
		/// Unity sends trigger messages only when one collider of the pair is a trigger and one has
		/// a Rigidbody2D; this stub treats every overlapping pair of enabled colliders on different
		/// objects as a trigger contact.
		/// </summary>
		static void Triggers()
		{
			var cols = comps.OfType<Collider2D>().Where(c => !c.destroyed && c.enabled && c.go.activeInHierarchy).ToArray();
			var shapes = cols.Select(ShapeOf).ToArray();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < cols.Length; i++)
				for (int j = i + 1; j < cols.Length; j++)
					if (cols[i].go != cols[j].go && Overlap(shapes[i], shapes[j]))
						now.Add(cols[i].id < cols[j].id ? (cols[i], cols[j]) : (cols[j], cols[i]));
			foreach (var p in contacts.ToArray())
				if (!now.Contains(p)) { contacts.Remove(p); Contact(p, Msg.OnTriggerExit2D); }
			foreach (var p in now)
				Contact(p, contacts.Add(p) ? Msg.OnTriggerEnter2D : Msg.OnTriggerStay2D);
		}

		static void Contact((Collider2D a, Collider2D b) p, Msg msg)
		{
			foreach (var (self, other) in new[] { (p.a, p.b), (p.b, p.a) })
				if (!self.destroyed)
					foreach (var b in self.go.components.OfType<MonoBehaviour>().ToArray())
						if (!b.destroyed) Send(b, msg, other);
		}
	}
}
