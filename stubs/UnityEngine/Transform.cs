// Stand-in for the Unity engine (not Unity's code): the transform hierarchy. Rotation is kept as
// numbers only; positions compose by the parents' positions and scales.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform _parent;
		[NonSerialized] internal readonly List<Transform> _children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent { get { return _parent; } set { SetParent(value); } }
		public Transform root { get { var t = this; while (t._parent != null) { t = t._parent; } return t; } }
		public int childCount { get { return _children.Count; } }
		public Transform GetChild(int i) { return _children[i]; }

		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
		public Vector3 position
		{
			// World position here ignores the parents' rotations, unlike Unity, where a rotated
			// parent also turns its children's offsets.
			get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
			set
			{
				if (_parent == null) { localPosition = value; return; }
				var s = _parent.lossyScale;
				var d = value - _parent.position;
				localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}
		public Vector3 eulerAngles
		{
			// World angles here are the parents' angles added per axis, unlike Unity, which
			// composes rotations as quaternions.
			get { return _parent == null ? localEulerAngles : _parent.eulerAngles + localEulerAngles; }
			set { localEulerAngles = _parent == null ? value : value - _parent.eulerAngles; }
		}
		public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } set { eulerAngles = value.euler; } }
		public Quaternion localRotation { get { return Quaternion.Euler(localEulerAngles); } set { localEulerAngles = value.euler; } }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			var pos = position;
			bool wasActive = gameObject.activeInHierarchy;
			if (_parent != null) { _parent._children.Remove(this); }
			_parent = p;
			if (p != null) { p._children.Add(this); }
			// Only the world position is kept here; unlike Unity, world rotation and scale are not
			// kept when worldPositionStays is true.
			if (worldPositionStays) { position = pos; }
			bool isActive = gameObject.activeInHierarchy;
			if (isActive && !wasActive) { EngineHost.Activate(gameObject); }
			else if (!isActive && wasActive) { EngineHost.Deactivate(gameObject); }
		}
		public void SetAsLastSibling() { if (_parent != null) { _parent._children.Remove(this); _parent._children.Add(this); } }
		public void SetAsFirstSibling() { if (_parent != null) { _parent._children.Remove(this); _parent._children.Insert(0, this); } }
		public int GetSiblingIndex() { return _parent == null ? 0 : _parent._children.IndexOf(this); }
		public void SetSiblingIndex(int i) { if (_parent != null) { _parent._children.Remove(this); _parent._children.Insert(Math.Min(i, _parent._children.Count), this); } }

		/// <summary>A child by name, or by a path of names separated by '/'; inactive children too.</summary>
		public Transform Find(string path)
		{
			var t = this;
			foreach (var part in path.Split('/'))
			{
				Transform next = null;
				foreach (var c in t._children) { if (c.name == part && !c._destroyed) { next = c; break; } }
				if (next == null) { return null; }
				t = next;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }

		public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }

		/// <summary>
		/// This stub moves along world axes; Unity's default Space.Self moves along the transform's
		/// own rotated axes.
		/// </summary>
		public void Translate(Vector3 d) { position = position + d; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 e) { localEulerAngles = localEulerAngles + e; }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

		internal IEnumerable<Transform> SelfAndDescendants()
		{
			yield return this;
			foreach (var c in _children.ToArray()) { foreach (var d in c.SelfAndDescendants()) { yield return d; } }
		}

		public new T GetComponentInChildren<T>(bool includeInactive = false)
		{
			var a = GetComponentsInChildren<T>(includeInactive);
			return a.Length > 0 ? a[0] : default(T);
		}
		public new T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			foreach (var t in SelfAndDescendants())
			{
				if (includeInactive || t.gameObject.activeInHierarchy) { list.AddRange(t.gameObject.GetComponents<T>()); }
			}
			return list.ToArray();
		}
	}

	/// <summary>UI transform. UI positions are screen pixels; the hit rectangle is sizeDelta around position.</summary>
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
		public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
		public Rect screenRect
		{
			get
			{
				var s = lossyScale;
				var w = sizeDelta.x * Math.Abs(s.x);
				var h = sizeDelta.y * Math.Abs(s.y);
				var p = position;
				return new Rect(p.x - pivot.x * w, p.y - pivot.y * h, w, h);
			}
		}
	}
}
