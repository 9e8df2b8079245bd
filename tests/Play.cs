using System;
using System.Reflection;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from cleared PlayerPrefs, the scripts' statics as at start-up and a freshly loaded scene.
public static class Play
{
	static System.Collections.Generic.Dictionary<FieldInfo, object> init;

	public static void Start(string scene, Action prefs = null, int frames = 5)
	{
		Host.Reset();
		AMEvents.Ad.Reset();
		PlayerPrefs.DeleteAll();
		// .NET does not rerun a type initializer invoked by reflection: the start-up values are kept from the first call.
		if (init == null)
		{
			init = new System.Collections.Generic.Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(LevelSelect).Assembly.GetTypes())
				if (!t.ContainsGenericParameters)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly) init[f] = f.GetValue(null);
		}
		foreach (var kv in init)
			kv.Key.SetValue(null, kv.Value is Array a ? a.Clone() : kv.Value is System.Collections.ICollection c && c.Count == 0 ? System.Activator.CreateInstance(c.GetType()) : kv.Value);
		prefs?.Invoke();
		Scenes.Install();
		SceneManager.LoadScene(scene);
		Host.RunFrames(frames);
	}

	public static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}
}
