// Stand-in for the Unity engine: UnityEngine.Object with Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool dead, dying;
		internal string nm = "";
		public string name { get => this is Component c ? c.go.nm : nm; set { if (this is Component c) c.go.nm = value; else nm = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.dead, bn = b is null || b.dead;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !(o is null) && !o.dead;
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj is null) return;
			// Outside a frame the object is killed at once, while Unity always defers Destroy
			// until after the current update loop.
			if (t > 0 || Host.inFrame) Host.doomed.Add((obj, Time.t + t));
			else Host.Kill(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// Only a GameObject is accepted here, so passing a component throws an
			// InvalidCastException, unlike Unity, which also accepts a component and uses its
			// GameObject.
			Transform t = ((GameObject)target).tr;
			while (t.par != null) t = t.par;
			t.go.ddol = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var r = new List<T>();
			foreach (GameObject g in Host.objects)
				if (!g.prefab && g.activeInHierarchy)
				{
					if (g is T x) r.Add(x);
					foreach (Component c in g.comps) if (c is T y) r.Add(y);
				}
			return r.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, default);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, position, rotation);

		// Copies the whole hierarchy, built inactive, then activates it so Awake/OnEnable see the copied fields.
		static Object Clone(Object o, Vector3? pos, Quaternion rot)
		{
			GameObject src = o as GameObject ?? ((Component)o).go;
			var map = new Dictionary<Object, Object>();
			GameObject dst = Copy(src, map, null);
			foreach (var kv in map)
				if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
			Transform d = dst.tr;
			d.lp = pos ?? src.tr.position;
			d.lr = pos.HasValue ? rot : src.tr.rotation;
			dst.nm = src.nm + "(Clone)";
			if (src.self) dst.SetActive(true);
			return map[o];
		}

		static GameObject Copy(GameObject s, Dictionary<Object, Object> map, Transform parent)
		{
			var g = new GameObject(s.nm) { tag = s.tag };
			if (parent is null) g.self = false;
			else { g.self = s.self; g.tr.par = parent; parent.kids.Add(g.tr); }
			map[s] = g;
			for (int i = 1; i < s.comps.Count; i++) map[s.comps[i]] = g.AddComponent(s.comps[i].GetType());
			g.tr.lp = s.tr.lp; g.tr.lr = s.tr.lr; g.tr.ls = s.tr.ls;
			map[s.tr] = g.tr;
			foreach (Transform k in s.tr.kids) Copy(k.go, map, g.tr);
			return g;
		}

		static void CopyFields(Component s, Component d, Dictionary<Object, Object> map)
		{
			// Every instance field is copied, private ones included, and so are dictionaries.
			// Unity copies only serialized fields, so in Unity the copy's private unserialized
			// fields and dictionary fields keep their field initializers.
			for (Type t = s.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(d, Remap(f.GetValue(s), map));
			if (s is Behaviour b) ((Behaviour)d).en = b.en;
		}

		static object Remap(object v, Dictionary<Object, Object> m)
		{
			object One(object e) => e is Object o && m.TryGetValue(o, out Object r) ? r : e;
			switch (v)
			{
				case Object _: return One(v);
				case Array a:
					var b = (Array)a.Clone();
					for (int i = 0; i < b.Length; i++) b.SetValue(One(b.GetValue(i)), i);
					return b;
				case IList l:
					var n = (IList)System.Activator.CreateInstance(v.GetType());
					foreach (object e in l) n.Add(One(e));
					return n;
				case IDictionary dc:
					var nd = (IDictionary)System.Activator.CreateInstance(v.GetType());
					foreach (DictionaryEntry e in dc) nd[e.Key] = e.Value;
					return nd;
				default: return v;
			}
		}
	}
}
