using System;
using System.Reflection;
using UnityEngine;

namespace Example
{
	// What the editor would do by hand: make objects, add scripts, fill inspector fields with blank placeholders.
	public static class Kit
	{
		public static GameObject Obj(string name, Transform parent = null, string tag = null, bool active = true)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent);
			if (tag != null) go.tag = tag;
			if (!active) go.SetActive(false);
			return go;
		}

		public static T Add<T>(string name, Transform parent = null, string tag = null) where T : Component
		{
			return Obj(name, parent, tag).AddComponent<T>();
		}

		public static UILabel Label(string name, Transform parent, string text = "", string tag = null)
		{
			UILabel label = Add<UILabel>(name, parent, tag);
			label.text = text;
			return label;
		}

		// A tween as the inspector leaves it: off until played, its end wired to a method.
		public static T Tween<T>(GameObject go, bool on = false, Action done = null) where T : UITweener
		{
			T t = go.AddComponent<T>();
			t.enabled = on;
			if (done != null) t.onFinished.Add(new EventDelegate(done));
			return t;
		}

		// A button's click wired to a method, as in the inspector.
		public static void OnClick(GameObject button, EventDelegate call)
		{
			(button.GetComponent<UIEventTrigger>() ?? button.AddComponent<UIEventTrigger>()).onClick.Add(call);
		}

		// A player's tap on a button: runs the methods its trigger is wired to.
		public static void Click(GameObject button)
		{
			foreach (EventDelegate d in button.GetComponent<UIEventTrigger>().onClick.ToArray()) d.Execute();
		}

		// Fills the public engine/NGUI-typed fields left empty with blank placeholder children named after the field.
		public static T AutoWire<T>(T script) where T : Component
		{
			Assembly engine = typeof(GameObject).Assembly;
			foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type t = f.FieldType;
				if (t.IsArray)
				{
					if (f.GetValue(script) == null && t.GetElementType().Assembly == engine)
						f.SetValue(script, Array.CreateInstance(t.GetElementType(), 0));
					continue;
				}
				if (t.Assembly != engine || t.IsAbstract || f.GetValue(script) as UnityEngine.Object != null) continue;
				if (t == typeof(GameObject)) f.SetValue(script, Obj(f.Name, script.transform));
				else if (t == typeof(Transform)) f.SetValue(script, Obj(f.Name, script.transform).transform);
				else if (typeof(Component).IsAssignableFrom(t)) f.SetValue(script, Obj(f.Name, script.transform).AddComponent(t));
			}
			return script;
		}
	}
}
