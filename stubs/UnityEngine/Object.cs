// Stand-in for the Unity engine (not Unity's code): Object, GameObject, Component, Transform and
// the behaviours, with Unity's life cycle driven by EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool _destroyed;
		[NonSerialized] private string _name;

		public virtual string name { get { return _name; } set { _name = value; } }

		/// <summary>
		/// This is a runtime hash code, so two objects can share it; Unity gives each object its
		/// own ID.
		/// </summary>
		public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o._destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) { return IsNull(a) && IsNull(b); }
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && IsNull(this)); }
		public override int GetHashCode() { return GetInstanceID(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { EngineHost.QueueDestroy(obj); }
		public static void Destroy(Object obj, float t) { EngineHost.QueueDestroy(obj, t); }
		public static void DestroyObject(Object obj) { EngineHost.QueueDestroy(obj); }
		public static void DestroyObject(Object obj, float t) { EngineHost.QueueDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { EngineHost.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) { go.transform.root.gameObject._scene = SceneManagement.Scene.DontDestroyScene; }
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, null); }
		/// <summary>
		/// worldPositionStays is ignored in this stub.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Cloner.Clone(original, parent, null); }
		/// <summary>
		/// The rotation argument is ignored in this stub; Unity applies it to the copy.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, null, position); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, position); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, null, position); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			foreach (var go in EngineHost.SceneObjects())
			{
				if (!go.activeInHierarchy) { continue; }
				if (type.IsAssignableFrom(typeof(GameObject))) { return go; }
				var c = go.GetComponent(type);
				if (c != null) { return c; }
			}
			return null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var list = new List<T>();
			foreach (var go in EngineHost.SceneObjects())
			{
				if (go.activeInHierarchy) { list.AddRange(go.GetComponents<T>()); }
			}
			return list.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> _components = new List<Component>();
		[NonSerialized] internal SceneManagement.Scene _scene;
		[NonSerialized] internal bool _activeSelf = true;
		[NonSerialized] internal bool _isAsset;
		[NonSerialized] internal int _order;
		/// <summary>
		/// Any string is accepted here; in Unity, setting a tag that is not defined throws.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			_isAsset = EngineHost.CreatingAssets;
			_scene = SceneManagement.SceneManager.GetActiveScene();
			bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
			var t = rect ? new RectTransform() : new Transform();
			t._gameObject = this;
			_components.Add(t);
			EngineHost.Register(this);
			foreach (var c in components)
			{
				if (c != typeof(RectTransform) && c != typeof(Transform)) { AddComponent(c); }
			}
		}

		public Transform transform { get { return (Transform)_components[0]; } }
		public GameObject gameObject { get { return this; } }
		public SceneManagement.Scene scene { get { return transform.root.gameObject._scene; } }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (_destroyed || _isAsset) { return false; }
				for (var t = transform; t != null; t = t.parent) { if (!t.gameObject._activeSelf) { return false; } }
				return true;
			}
		}
		/// <summary>
		/// A tag that is not defined simply gives false here; Unity reports an error.
		/// </summary>
		public bool CompareTag(string t) { return tag == t; }

		public void SetActive(bool value)
		{
			if (_activeSelf == value) { return; }
			if (value)
			{
				_activeSelf = true;
				if (activeInHierarchy) { EngineHost.Activate(this); }
			}
			else
			{
				bool was = activeInHierarchy;
				if (was) { EngineHost.Deactivate(this); }
				_activeSelf = false;
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c._gameObject = this;
			_components.Add(c);
			EngineHost.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (var c in _components) { if (!c._destroyed && type.IsInstanceOfType(c)) { return c; } }
			return null;
		}
		public T[] GetComponents<T>()
		{
			var l = new List<T>();
			foreach (var c in _components) { if (!c._destroyed && c is T) { l.Add((T)(object)c); } }
			return l.ToArray();
		}
		public T GetComponentInChildren<T>(bool includeInactive = false) { return transform.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transform.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			bool found = false;
			foreach (var c in _components.ToArray())
			{
				if (c is MonoBehaviour && !c._destroyed) { found |= Messages.Invoke(c, methodName, value); }
			}
			if (!found) { Debug.LogError("SendMessage " + methodName + " has no receiver on " + name); }
		}

		public static GameObject Find(string name)
		{
			foreach (var go in EngineHost.SceneObjects())
			{
				if (!go.activeInHierarchy) { continue; }
				if (name.Contains("/"))
				{
					var path = name.TrimStart('/');
					var first = path.Split('/')[0];
					if (go.transform.parent == null && go.name == first)
					{
						var rest = path.Substring(first.Length).TrimStart('/');
						var t = rest.Length == 0 ? go.transform : go.transform.Find(rest);
						if (t != null && t.gameObject.activeInHierarchy) { return t.gameObject; }
					}
				}
				else if (go.name == name) { return go; }
			}
			return null;
		}
		public static GameObject FindWithTag(string tag)
		{
			foreach (var go in EngineHost.SceneObjects()) { if (go.activeInHierarchy && go.tag == tag) { return go; } }
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject _gameObject;
		[NonSerialized] internal bool _awoken;
		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
		public bool CompareTag(string t) { return _gameObject.tag == t; }
		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return transform.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transform.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent) { var c = t.gameObject.GetComponent<T>(); if (c != null) { return c; } }
			return default(T);
		}
		public void SendMessage(string methodName) { _gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		[NonSerialized] internal bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) { return; }
				_enabled = value;
				if (_awoken && gameObject.activeInHierarchy && !_destroyed)
				{
					Messages.Invoke(this, value ? "OnEnable" : "OnDisable", null);
				}
			}
		}
		public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool _started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine); }
		public Coroutine StartCoroutine(string methodName)
		{
			var m = Messages.Find(GetType(), methodName);
			return Coroutines.Start(this, (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { null }));
		}
		public void StopCoroutine(Coroutine routine) { Coroutines.Stop(routine); }
		public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(this, routine); }
		public void StopAllCoroutines() { Coroutines.StopAll(this); }
		/// <summary>
		/// The delay runs as a coroutine in this stub, so StopCoroutine and StopAllCoroutines
		/// cancel it; in Unity they do not, and CancelInvoke does.
		/// </summary>
		public void Invoke(string methodName, float time) { StartCoroutine(InvokeLater(methodName, time)); }
		IEnumerator InvokeLater(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Messages.Invoke(this, methodName, null);
		}
		public static void print(object message) { Debug.Log(message); }
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// The new object is named after its type in this stub; in Unity it starts with an empty
		/// name.
		/// </summary>
		public static T CreateInstance<T>() where T : ScriptableObject { var o = (T)Activator.CreateInstance(typeof(T), true); o.name = typeof(T).Name; return o; }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	/// <summary>Finds and calls message methods (Awake, Update, OnTriggerEnter2D, animation events) by name.</summary>
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> _cache = new Dictionary<(Type, string), MethodInfo>();

		public static MethodInfo Find(Type type, string name)
		{
			MethodInfo m;
			if (_cache.TryGetValue((type, name), out m)) { return m; }
			for (var t = type; t != null && m == null; t = t.BaseType)
			{
				foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethod) { m = mi; break; }
				}
			}
			_cache[(type, name)] = m;
			return m;
		}

		/// <summary>Calls the method if the component has it; an IEnumerator result runs as a coroutine.</summary>
		public static bool Invoke(Component c, string name, object arg)
		{
			var m = Find(c.GetType(), name);
			if (m == null) { return false; }
			var ps = m.GetParameters();
			object result;
			try
			{
				result = m.Invoke(c, ps.Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return true;
			}
			if (result is IEnumerator && c is MonoBehaviour) { ((MonoBehaviour)c).StartCoroutine((IEnumerator)result); }
			return true;
		}
	}
}
