// Stand-in for the Unity engine (not Unity's code): Instantiate. Copies an object with its children
// and components and their serialized field values; references into the original point at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		public static Object Clone(Object original, Transform parent, Vector3? position)
		{
			var srcGo = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var wasAssets = EngineHost.CreatingAssets;
			var rootCopy = CopyTree(srcGo.transform, map);
			foreach (var pair in new List<KeyValuePair<object, object>>(map))
			{
				if (pair.Key is Component) { CopyFields((Component)pair.Key, (Component)pair.Value, map); }
			}
			rootCopy.name = srcGo.name + "(Clone)";
			var rootT = rootCopy.transform;
			if (parent != null) { rootT._parent = parent; parent._children.Add(rootT); }
			if (position.HasValue) { rootT.position = position.Value; }
			foreach (var t in rootT.SelfAndDescendants())
			{
				foreach (var c in t.gameObject._components.ToArray())
				{
					if (c is Collider2D || c is Rigidbody2D) { Physics2DWorld.Add(c); }
				}
			}
			if (rootCopy.activeInHierarchy) { EngineHost.Activate(rootCopy); }
			return original is GameObject ? (Object)rootCopy : (Object)map[original];
		}

		static GameObject CopyTree(Transform src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name, src is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			go.tag = src.gameObject.tag;
			go.layer = src.gameObject.layer;
			go._activeSelf = src.gameObject._activeSelf;
			map[src.gameObject] = go;
			map[src] = go.transform;
			foreach (var c in src.gameObject._components)
			{
				if (c is Transform) { continue; }
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy._gameObject = go;
				go._components.Add(copy);
				map[c] = copy;
			}
			foreach (var child in src._children)
			{
				var cc = CopyTree(child, map);
				cc.transform._parent = go.transform;
				go.transform._children.Add(cc.transform);
			}
			return go;
		}

		static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			if (src is Behaviour) { ((Behaviour)dst)._enabled = ((Behaviour)src)._enabled; }
			for (var t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) { continue; }
					if (!IsEngineType(t) && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) { continue; }
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null) { return null; }
			object m;
			if (map.TryGetValue(v, out m)) { return m; }
			if (v is Object || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) { return v; }
			if (v is Array)
			{
				var a = (Array)v;
				var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { copy.SetValue(Remap(a.GetValue(i), map), i); }
				return copy;
			}
			if (v is IList && v.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in (IList)v) { copy.Add(Remap(e, map)); }
				return copy;
			}
			if (v is Events.UnityEventBase) { return ((Events.UnityEventBase)v).CloneFor(map); }
			if (v.GetType().IsClass && v.GetType().GetCustomAttribute<SerializableAttribute>() != null)
			{
				var copy = Activator.CreateInstance(v.GetType(), true);
				// Every instance field of a [Serializable] class is copied, private and
				// [NonSerialized] ones too, whereas Unity's Instantiate copies only its serialized
				// fields and leaves the rest as the constructor sets them.
				foreach (var f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					f.SetValue(copy, Remap(f.GetValue(v), map));
				}
				return copy;
			}
			// Any other class instance, such as a Dictionary, is shared with the original by
			// reference; Unity does not serialize such a field, so its copy keeps its own initial
			// value.
			return v;
		}
	}
}
