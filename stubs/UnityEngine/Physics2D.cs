// Stand-in for the Unity engine (not Unity's code): 2D bodies, circle and box colliders, triggers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RigidbodyType2D { Dynamic, Kinematic, Static }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool simulated = true;
		/// <summary>
		/// gravityScale, isKinematic and bodyType are kept but never read by Physics2DWorld.Step,
		/// so no gravity acts, unlike in Unity.
		/// </summary>
		public float gravityScale = 1f;
		public bool isKinematic;
		public RigidbodyType2D bodyType;
		public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
		/// <summary>
		/// Moves at once in this stub; Unity moves the body during the next physics step.
		/// </summary>
		public void MovePosition(Vector2 p) { position = p; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
		internal virtual Bounds WorldBounds(Vector3 at) { return new Bounds(at, Vector3.zero); }
		internal Vector3 Center(Vector3 pos)
		{
			var s = transform.lossyScale;
			return pos + new Vector3(offset.x * s.x, offset.y * s.y, 0);
		}
		internal bool Usable { get { return !_destroyed && _enabled && gameObject.activeInHierarchy; } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal float WorldRadius { get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
		internal override Bounds WorldBounds(Vector3 at) { var r = WorldRadius * 2; return new Bounds(Center(at), new Vector3(r, r, 0)); }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override Bounds WorldBounds(Vector3 at)
		{
			var s = transform.lossyScale;
			return new Bounds(Center(at), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
		}
	}

	internal static class Physics2DWorld
	{
		static readonly List<Component> _items = new List<Component>();
		static readonly HashSet<(Collider2D, Collider2D)> _touching = new HashSet<(Collider2D, Collider2D)>();

		public static void Add(Component c) { if (!c.gameObject._isAsset && !_items.Contains(c)) { _items.Add(c); } }
		public static void Remove(Component c) { _items.Remove(c); }
		public static void Clear() { _items.Clear(); _touching.Clear(); }

		static Vector3 BodyOffset(Collider2D c, Rigidbody2D body, Vector3 delta)
		{
			return c.GetComponentInParent<Rigidbody2D>() == body ? c.transform.position + delta : c.transform.position;
		}

		static bool Overlap(Collider2D a, Vector3 pa, Collider2D b, Vector3 pb)
		{
			var ca = a as CircleCollider2D;
			var cb = b as CircleCollider2D;
			if (ca != null && cb != null)
			{
				return Vector2.Distance(a.Center(pa), b.Center(pb)) < ca.WorldRadius + cb.WorldRadius;
			}
			if (ca != null || cb != null)
			{
				var circle = ca ?? cb;
				var box = ca != null ? b : a;
				var cc = circle.Center(ca != null ? pa : pb);
				var bb = box.WorldBounds(ca != null ? pb : pa);
				var nx = Mathf.Clamp(cc.x, bb.min.x, bb.max.x);
				var ny = Mathf.Clamp(cc.y, bb.min.y, bb.max.y);
				return new Vector2(cc.x - nx, cc.y - ny).magnitude < circle.WorldRadius;
			}
			var x = a.WorldBounds(pa);
			var y = b.WorldBounds(pb);
			return x.min.x < y.max.x && y.min.x < x.max.x && x.min.y < y.max.y && y.min.y < x.max.y;
		}

		public static void Step(float dt)
		{
			var colliders = _items.OfType<Collider2D>().Where(c => c.Usable).ToList();
			foreach (var body in _items.OfType<Rigidbody2D>().Where(r => !r._destroyed && r.simulated && r.gameObject.activeInHierarchy).ToList())
			{
				var delta = (Vector3)(body.velocity * dt);
				if (delta == Vector3.zero) { continue; }
				var own = colliders.Where(c => c.attachedRigidbody == body && !c.isTrigger).ToList();
				bool blocked = false;
				foreach (var o in own)
				{
					foreach (var other in colliders)
					{
						if (other.isTrigger || other.attachedRigidbody == body) { continue; }
						if (Overlap(o, o.transform.position + delta, other, other.transform.position) &&
							!Overlap(o, o.transform.position, other, other.transform.position))
						{
							blocked = true;
						}
					}
				}
				// A blocked body stops where it stands and gets no collision message; Unity moves
				// it into contact and calls OnCollisionEnter2D.
				if (blocked) { body.velocity = Vector2.zero; }
				else { body.transform.position = body.transform.position + delta; }
			}
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					var a = colliders[i];
					var b = colliders[j];
					if (!a.isTrigger && !b.isTrigger) { continue; }
					if (a.attachedRigidbody == null && b.attachedRigidbody == null) { continue; }
					if (a.gameObject == b.gameObject) { continue; }
					if (Overlap(a, a.transform.position, b, b.transform.position)) { now.Add((a, b)); }
				}
			}
			foreach (var p in now.Where(p => !_touching.Contains(p)).ToList())
			{
				Send(p.Item1, p.Item2, "OnTriggerEnter2D");
			}
			foreach (var p in _touching.Where(p => !now.Contains(p)).ToList())
			{
				Send(p.Item1, p.Item2, "OnTriggerExit2D");
			}
			_touching.Clear();
			_touching.UnionWith(now);
		}

		static void Send(Collider2D a, Collider2D b, string message)
		{
			if (!a._destroyed && a.gameObject.activeInHierarchy) { Deliver(a.gameObject, b, message); }
			if (!b._destroyed && b.gameObject.activeInHierarchy) { Deliver(b.gameObject, a, message); }
		}

		static void Deliver(GameObject go, Collider2D other, string message)
		{
			foreach (var c in go._components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb != null && mb._enabled && !mb._destroyed) { Messages.Invoke(mb, message, other); }
			}
		}
	}
}
