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

	// A Story round's prefs, as the menu leaves them for a level of the given map and type.
	public static void Story(int level, string map = "Street", int type = 0, int tutorial = 1)
	{
		PlayerPrefs.SetString("GameMode", "Story");
		PlayerPrefs.SetInt("GameType", type);
		PlayerPrefs.SetInt("Level", level);
		PlayerPrefs.SetString("Map", map);
		PlayerPrefs.SetInt("tutorial", tutorial);
		LevelSelect.LevelsArray.AddRange(new[] { "1", "2", "3", "4", "5" });
	}

	public static void NoErrors() => Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));

	public static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}
}
