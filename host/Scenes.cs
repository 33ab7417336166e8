// The host's scenes: each scene is made of parts, static methods marked [ScenePart("SceneName")],
// run in their order when the scene loads, as the scene file would make its objects.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public class ScenePart : Attribute
	{
		public readonly string Scene;
		public readonly int Order;
		public ScenePart(string scene, int order = 0) { Scene = scene; Order = order; }
	}

	public static class Scenes
	{
		public static void RegisterAll()
		{
			Assets.Reset();
			var parts = typeof(Scenes).Assembly.GetTypes()
				.SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.SelectMany(m => m.GetCustomAttributes<ScenePart>().Select(a => (a, m)))
				.GroupBy(p => p.a.Scene);
			foreach (var g in parts)
			{
				var ordered = g.OrderBy(p => p.a.Order).ThenBy(p => p.m.DeclaringType.Name).Select(p => p.m).ToList();
				EngineHost.RegisterScene(g.Key, () =>
				{
					Build.BeginScene();
					foreach (var m in ordered) { m.Invoke(null, null); }
				});
			}
		}
	}
}
