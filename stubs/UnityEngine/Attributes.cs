// Stand-in for the Unity engine (not Unity's code): the inspector attributes the scripts carry.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class PropertyAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class MultilineAttribute : PropertyAttribute
	{
		public MultilineAttribute() { }
		public MultilineAttribute(int lines) { }
	}
	[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : PropertyAttribute
	{
		/// <summary>
		/// Unity's RangeAttribute keeps min and max as fields; this one drops both arguments.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class CreateAssetMenuAttribute : Attribute
	{
		public string menuName { get; set; }
		public string fileName { get; set; }
	}
}
