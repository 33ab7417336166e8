// Stand-in for the Unity engine (not Unity's code): UI state (texts, images, buttons, toggles,
// canvas groups), Unity events and the event system's raycast over the active UI under a point.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		/// <summary>Listeners set as a scene would: a target object and a method name (arguments optional).</summary>
		internal List<(Object target, string method, object arg)> _persistent = new List<(Object, string, object)>();
		public void AddPersistentListener(Object target, string method, object arg = null) { _persistent.Add((target, method, arg)); }

		internal UnityEventBase CloneFor(Dictionary<object, object> map)
		{
			var copy = (UnityEventBase)MemberwiseClone();
			copy._persistent = _persistent.Select(p => { object m; return (map.TryGetValue(p.target, out m) ? (Object)m : p.target, p.method, p.arg); }).ToList();
			copy.CopyRuntime();
			return copy;
		}
		internal abstract void CopyRuntime();

		protected void InvokePersistent(object dynamicArg, bool hasDynamic)
		{
			foreach (var p in _persistent.ToArray())
			{
				if (p.target == null) { continue; }
				var m = p.target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(x => x.Name == p.method)
					.OrderBy(x => x.GetParameters().Length == ((p.arg != null || hasDynamic) ? 1 : 0) ? 0 : 1).FirstOrDefault();
				if (m == null) { Debug.LogError("No method " + p.method + " on " + p.target); continue; }
				var ps = m.GetParameters();
				try { m.Invoke(p.target, ps.Length == 0 ? null : new[] { p.arg ?? dynamicArg }); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			}
		}
	}

	public class UnityEvent : UnityEventBase
	{
		List<UnityAction> _calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { _calls.Add(call); }
		public void RemoveListener(UnityAction call) { _calls.Remove(call); }
		public void RemoveAllListeners() { _calls.Clear(); }
		internal override void CopyRuntime() { _calls = new List<UnityAction>(_calls); }
		public void Invoke()
		{
			InvokePersistent(null, false);
			foreach (var c in _calls.ToArray())
			{
				// Each listener's exception is logged and the next listener still runs, unlike
				// Unity, where UnityEvent.Invoke lets the exception out and skips the remaining
				// listeners.
				try { c(); } catch (Exception e) { Debug.LogException(e); }
			}
		}
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { _calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { _calls.Remove(call); }
		public void RemoveAllListeners() { _calls.Clear(); }
		internal override void CopyRuntime() { _calls = new List<UnityAction<T0>>(_calls); }
		public void Invoke(T0 arg)
		{
			InvokePersistent(arg, true);
			foreach (var c in _calls.ToArray())
			{
				try { c(arg); } catch (Exception e) { Debug.LogException(e); }
			}
		}
	}
}

namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
		public RenderMode renderMode;
		public int sortingOrder;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public abstract class Graphic : Behaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Image : Graphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public Sprite sprite;
		public Type type;
		public float fillAmount = 1f;
		public bool preserveAspect;
		public void SetNativeSize() { if (sprite != null && rectTransform != null) { rectTransform.sizeDelta = sprite.rect.size; } }
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;
		public Image image { get { return targetGraphic as Image ?? GetComponent<Image>(); } }
		/// <summary>Interactable here and in every CanvasGroup above.</summary>
		public bool IsInteractable()
		{
			if (!interactable) { return false; }
			// Every CanvasGroup up to the root counts here; Unity stops climbing at a group with
			// ignoreParentGroups set, a field this stub does not have.
			for (var t = transform; t != null; t = t.parent)
			{
				var g = t.gameObject.GetComponent<CanvasGroup>();
				if (g != null && !g.interactable) { return false; }
			}
			return true;
		}
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		/// <summary>What a click does: onClick, when active and interactable.</summary>
		public void Press() { if (isActiveAndEnabled && IsInteractable()) { onClick.Invoke(); } }
	}

	public class Toggle : Selectable
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		public ToggleGroup group;
		public bool _isOn;
		public Graphic graphic;

		public bool isOn { get { return _isOn; } set { Set(value, true); } }
		public void SetIsOnWithoutNotify(bool value) { Set(value, false); }

		void Set(bool value, bool notify)
		{
			if (_isOn == value) { return; }
			if (!value && group != null && !group.allowSwitchOff && isActiveAndEnabled) { return; }
			_isOn = value;
			// The check graphic is enabled or disabled here, where Unity fades its alpha to 1 or 0
			// instead.
			if (graphic != null) { graphic.enabled = value; }
			if (value && group != null) { group.NotifyOn(this); }
			if (notify) { onValueChanged.Invoke(value); }
		}

		/// <summary>What a click does: flips the toggle (a toggle in a group that allows no switch-off stays on).</summary>
		public void Press() { if (isActiveAndEnabled && IsInteractable()) { isOn = !isOn; } }
	}

	/// <summary>Keeps one toggle on at a time among the active toggles that name it as their group.</summary>
	public class ToggleGroup : Behaviour
	{
		public bool allowSwitchOff;
		IEnumerable<Toggle> Toggles()
		{
			return EngineHost.SceneObjects().SelectMany(o => o.GetComponents<Toggle>()).Where(t => t.group == this);
		}
		internal void NotifyOn(Toggle on)
		{
			var keep = allowSwitchOff;
			allowSwitchOff = true;
			foreach (var t in Toggles().ToArray()) { if (t != on && t._isOn) { t.isOn = false; } }
			allowSwitchOff = keep;
		}
		public bool AnyTogglesOn() { return Toggles().Any(t => t._isOn && t.isActiveAndEnabled); }
		public IEnumerable<Toggle> ActiveToggles() { return Toggles().Where(t => t._isOn && t.isActiveAndEnabled); }
		public void SetAllTogglesOff() { NotifyOn(null); }
	}
}

namespace UnityEngine.UI
{
	/// <summary>Lays out the active children in rows of constraintCount cells from the top left
	/// of the rectangle, each frame after LateUpdate (as Unity rebuilds layouts).</summary>
	public class GridLayoutGroup : Behaviour
	{
		public Vector2 cellSize = new Vector2(100, 100);
		public Vector2 spacing;
		/// <summary>
		/// Rows here always hold constraintCount cells, as with Unity's FixedColumnCount
		/// constraint. Padding, start corner and child alignment are not applied, and Unity's
		/// default Flexible constraint is not offered.
		/// </summary>
		public int constraintCount = 4;

		public GridLayoutGroup() { Layouts.Add(this); }

		internal void Arrange()
		{
			var rt = transform as RectTransform;
			if (rt == null || !isActiveAndEnabled) { return; }
			var left = -rt.pivot.x * rt.sizeDelta.x + cellSize.x / 2;
			var top = (1 - rt.pivot.y) * rt.sizeDelta.y - cellSize.y / 2;
			int n = 0;
			foreach (var child in rt._children)
			{
				if (!child.gameObject.activeSelf || child._destroyed) { continue; }
				int col = n % Math.Max(1, constraintCount), row = n / Math.Max(1, constraintCount);
				child.localPosition = new Vector3(left + col * (cellSize.x + spacing.x), top - row * (cellSize.y + spacing.y), 0);
				n++;
			}
		}
	}

	internal static class Layouts
	{
		static readonly List<GridLayoutGroup> _groups = new List<GridLayoutGroup>();
		public static void Add(GridLayoutGroup g) { _groups.Add(g); }
		public static void Clear() { _groups.Clear(); }
		public static void Arrange()
		{
			_groups.RemoveAll(g => g._destroyed);
			foreach (var g in _groups.ToArray()) { if (g.gameObject != null && !g.gameObject._isAsset) { g.Arrange(); } }
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }

	public class PointerEventData : BaseEventData
	{
		public Vector2 position;
		public PointerEventData(EventSystem eventSystem) { }
	}

	public struct RaycastResult
	{
		public GameObject gameObject;
		public float distance;
		public int index;
	}

	/// <summary>Raycasts hit the active, enabled UI graphics whose screen rectangle holds the point,
	/// the topmost (drawn last) first. A CanvasGroup with blocksRaycasts off hides its children.</summary>
	public class EventSystem : Behaviour
	{
		public static EventSystem current
		{
			get
			{
				foreach (var go in EngineHost.SceneObjects())
				{
					if (!go.activeInHierarchy) { continue; }
					var e = go.GetComponent<EventSystem>();
					if (e != null && e.enabled) { return e; }
				}
				return null;
			}
		}

		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			var hits = new List<GameObject>();
			foreach (var go in EngineHost.SceneObjects())
			{
				if (go.transform.parent != null || !go.activeInHierarchy) { continue; }
				Collect(go.transform, eventData.position, hits);
			}
			hits.Reverse();
			for (int i = 0; i < hits.Count; i++) { raycastResults.Add(new RaycastResult { gameObject = hits[i], index = i }); }
		}

		static void Collect(Transform t, Vector2 p, List<GameObject> hits)
		{
			if (!t.gameObject.activeInHierarchy) { return; }
			var g = t.gameObject.GetComponent<CanvasGroup>();
			if (g != null && !g.blocksRaycasts) { return; }
			var graphic = t.gameObject.GetComponent<UI.Graphic>();
			var rt = t as RectTransform;
			if (graphic != null && graphic.enabled && graphic.raycastTarget && rt != null && rt.screenRect.Contains(p)) { hits.Add(t.gameObject); }
			foreach (var c in t._children.ToArray()) { Collect(c, p, hits); }
		}

		/// <summary>The control a touch began on; only a touch that ends on it again clicks it.</summary>
		GameObject _pressed;

		/// <summary>A touch that begins and ends over the same control clicks it (the topmost button or
		/// toggle under it, on the hit object or its parents), as the input module does.</summary>
		internal void Process()
		{
			if (Input.touchCount == 0) { return; }
			var touch = Input.GetTouch(0);
			if (touch.phase != TouchPhase.Began && touch.phase != TouchPhase.Ended) { return; }
			var control = ControlAt(touch.position);
			if (touch.phase == TouchPhase.Began) { _pressed = control; return; }
			var pressed = _pressed;
			_pressed = null;
			if (control == null || control != pressed) { return; }
			var button = control.GetComponent<UI.Button>();
			if (button != null) { button.Press(); } else { control.GetComponent<UI.Toggle>().Press(); }
		}

		GameObject ControlAt(Vector2 position)
		{
			var list = new List<RaycastResult>();
			RaycastAll(new PointerEventData(this) { position = position }, list);
			if (list.Count == 0) { return null; }
			for (var t = list[0].gameObject.transform; t != null; t = t.parent)
			{
				var button = t.gameObject.GetComponent<UI.Button>();
				if (button != null && button.enabled) { return t.gameObject; }
				var toggle = t.gameObject.GetComponent<UI.Toggle>();
				if (toggle != null && toggle.enabled) { return t.gameObject; }
			}
			return null;
		}

		public bool IsPointerOverGameObject()
		{
			var list = new List<RaycastResult>();
			RaycastAll(new PointerEventData(this) { position = Input.mousePosition }, list);
			return list.Count > 0;
		}
		/// <summary>
		/// The pointer id is ignored here and the mouse position is used, unlike Unity, which
		/// checks the pointer with that id, such as a touch.
		/// </summary>
		public bool IsPointerOverGameObject(int pointerId) { return IsPointerOverGameObject(); }
	}
}
