// Stand-in for the Unity engine: GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal Transform tr;
		internal bool self = true, prefab, ddol;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			nm = name;
			tr = new Transform { go = this };
			comps.Add(tr);
			Host.objects.Add(this);
		}

		public Transform transform => tr;
		public GameObject gameObject => this;
		public bool activeSelf => self;
		public bool activeInHierarchy => self && (tr.par is null || tr.par.go.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (self == value) return;
			self = value;
			Host.Sync(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type componentType)
		{
			var c = (Component)System.Activator.CreateInstance(componentType, true);
			c.go = this;
			comps.Add(c);
			if (c is UI.Graphic && !(tr is RectTransform)) tr.Become(new RectTransform());
			if (c is MonoBehaviour m) { Host.behaviours.Add(m); m.Sync(); }
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public T GetComponentInChildren<T>()
		{
			var r = new List<T>();
			Collect(r, true);
			return r.Count > 0 ? r[0] : default;
		}
		public T[] GetComponentsInChildren<T>()
		{
			var r = new List<T>();
			Collect(r, false);
			return r.ToArray();
		}
		void Collect<T>(List<T> r, bool first)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in comps) if (c is T t) { r.Add(t); if (first) return; }
			foreach (Transform k in tr.kids) { k.go.Collect(r, first); if (first && r.Count > 0) return; }
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = tr; t is not null; t = t.par)
				if (t.go.activeInHierarchy && t.go.GetComponent(typeof(T)) is T c) return c;
			return default;
		}

		// Reaches every behaviour on this object, disabled ones and private methods too (not inactive objects).
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in comps.ToArray()) if (c is MonoBehaviour m && !m.dead) Host.Call(m, methodName, value);
		}

		public static GameObject Find(string name)
		{
			// The name is compared whole, so a path such as "Parent/Child" matches only an object
			// literally named that, unlike Unity, which reads a name containing "/" as a path
			// through the hierarchy.
			foreach (GameObject g in Host.objects) if (!g.prefab && g.nm == name && g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws a
			// UnityException.
			foreach (GameObject g in Host.objects) if (!g.prefab && g.tag == tag && g.activeInHierarchy) return g;
			return null;
		}
	}
}
