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
	public static void Start(string scene, Action prefs = null, int frames = 5)
	{
		Host.Reset();
		AMEvents.Ad.Reset();
		PlayerPrefs.DeleteAll();
		foreach (Type t in typeof(LevelSelect).Assembly.GetTypes())
		{
			if (t.ContainsGenericParameters) continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? System.Activator.CreateInstance(f.FieldType) : null);
			t.TypeInitializer?.Invoke(null, null);
		}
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
