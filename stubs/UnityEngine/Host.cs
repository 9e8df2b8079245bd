// Stand-in for the Unity engine: the host's side (frame loop, scene loading) and the engine's bookkeeping.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		public static Action<string> SceneBuilder;
		public static List<string> Log = new List<string>();

		internal const float Dt = 0.02f;
		internal static readonly bool Echo = Environment.GetEnvironmentVariable("UNITY_LOG") == "1";
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Inv> invokes = new List<Inv>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<(Object o, double due)> doomed = new List<(Object, double)>();
		internal static bool inFrame;
		internal static string pending;
		static int frame;
		static double acc;
		static readonly Dictionary<(Type, string), (MethodInfo mi, int n)> methods = new Dictionary<(Type, string), (MethodInfo, int)>();

		internal class Inv { public MonoBehaviour mb; public string name; public double due; public float rate; }

		// One frame of 0.02 unscaled seconds: fixed steps, Start, Update, invokes and coroutines, LateUpdate,
		// end-of-frame Destroy, then a scene load requested during the frame.
		public static void Frame()
		{
			inFrame = true;
			frame++;
			Time.dt = Dt * Time.timeScale;
			Time.t += Time.dt; Time.lt += Time.dt; Time.ut += Dt;
			Input.BeginFrame();
			Starts();
			if (Time.timeScale > 0)
			{
				acc += Time.dt;
				Time.inFixed = true;
				while (Time.fixedDeltaTime > 0 && acc >= Time.fixedDeltaTime - 1e-6) { acc -= Time.fixedDeltaTime; Pass("FixedUpdate"); }
				Time.inFixed = false;
			}
			Pass("Update");
			Invokes();
			foreach (Coroutine c in routines.ToArray())
				if (routines.Contains(c) && c.frame < frame && Time.t + 1e-6 >= c.wake) Step(c);
			Pass("LateUpdate");
			for (int i; (i = doomed.FindIndex(x => x.due <= Time.t + 1e-6)) >= 0;) { Object o = doomed[i].o; doomed.RemoveAt(i); Kill(o); }
			Input.EndFrame();
			inFrame = false;
			if (pending != null) { string s = pending; pending = null; Load(s); }
		}

		public static void RunFrames(int n) { for (int i = 0; i < n; i++) Frame(); }
		public static void RunSeconds(float unscaledSeconds) => RunFrames((int)Math.Ceiling(unscaledSeconds / Dt - 1e-3));

		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) if (g.tr.par is null) Kill(g);
			objects.Clear(); behaviours.Clear(); invokes.Clear(); routines.Clear(); doomed.Clear();
			pending = null; inFrame = false; frame = 0; acc = 0;
			Time.t = Time.ut = Time.lt = 0; Time.dt = Dt; Time.timeScale = 1; Time.fixedDeltaTime = Dt; Time.inFixed = false;
			Input.Reset();
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			SceneManager.active = ""; SceneManager.names.Clear();
			Log.Clear();
		}

		// The template's root counts as active (silently), so its copies come out active, as from a prefab asset.
		public static void Prefab(GameObject go)
		{
			go.self = true;
			Mark(go);
		}
		static void Mark(GameObject go)
		{
			go.prefab = true;
			foreach (Component c in go.comps) if (c is MonoBehaviour m) m.on = false;
			foreach (Transform k in go.tr.kids) Mark(k.go);
		}

		internal static void Load(string name)
		{
			foreach (GameObject g in objects.ToArray()) if (!g.dead && g.tr.par is null && !g.ddol) Kill(g);
			SceneManager.active = name;
			if (!SceneManager.names.Contains(name)) SceneManager.names.Add(name);
			Time.lt = 0;
			SceneBuilder?.Invoke(name);
		}

		static void Starts()
		{
			for (bool any = true; any;)
			{
				any = false;
				foreach (MonoBehaviour m in behaviours.ToArray())
					if (m.on && !m.started && !m.dead && !m.go.prefab) { any = true; m.started = true; Call(m, "Start", null); }
			}
		}

		static void Pass(string message)
		{
			foreach (MonoBehaviour m in behaviours.ToArray())
			{
				if (!m.on || m.dead || m.go.prefab) continue;
				if (!m.started) { m.started = true; Call(m, "Start", null); }
				if (m.on && !m.dead) Call(m, message, null);
			}
		}

		static void Invokes()
		{
			while (true)
			{
				Inv best = null;
				foreach (Inv i in invokes) if (i.due <= Time.t + 1e-6 && (best == null || i.due < best.due)) best = i;
				if (best == null) return;
				if (best.mb.dead || best.mb.go.prefab) { invokes.Remove(best); continue; }
				if (best.rate > 0) best.due += best.rate; else invokes.Remove(best);
				Call(best.mb, best.name, null);
			}
		}

		internal static void Step(Coroutine c)
		{
			bool more;
			try { more = c.e.MoveNext(); } catch (Exception x) { Err(x); more = false; }
			routines.Remove(c);
			if (!more || c.mb.dead || !c.mb.go.activeInHierarchy) return;
			routines.Add(c);
			c.frame = frame;
			// Only WaitForSeconds delays the resume. Any other yielded value gives wake 0, so the
			// coroutine goes on in the next frame. This includes a nested Coroutine and
			// WaitForEndOfFrame: Unity waits for a nested coroutine to finish and runs
			// WaitForEndOfFrame later in the same frame.
			c.wake = c.e.Current is WaitForSeconds w ? Time.t + w.s : 0;
		}

		internal static void Sync(GameObject g)
		{
			if (g.dead || g.prefab) return;
			foreach (Component c in g.comps.ToArray()) if (c is MonoBehaviour m) m.Sync();
			foreach (Transform k in g.tr.kids.ToArray()) Sync(k.go);
		}

		internal static void Kill(Object o)
		{
			if (o is null || o.dead || o.dying || o is Transform) return;
			o.dying = true;
			if (o is GameObject g)
			{
				foreach (Component c in g.comps.ToArray()) Kill1(c);
				foreach (Transform k in g.tr.kids.ToArray()) Kill(k.go);
				g.tr.par?.kids.Remove(g.tr);
				objects.Remove(g);
				foreach (Component c in g.comps) c.dead = true;
			}
			else if (o is Component c) { Kill1(c); c.go.comps.Remove(c); c.dead = true; }
			o.dead = true;
		}

		static void Kill1(Component c)
		{
			if (!(c is MonoBehaviour m) || m.dying) return;
			m.dying = true;
			if (m.on) { m.on = false; Call(m, "OnDisable", null); }
			if (m.awoken) Call(m, "OnDestroy", null);
			behaviours.Remove(m);
			invokes.RemoveAll(i => ReferenceEquals(i.mb, m));
			routines.RemoveAll(r => ReferenceEquals(r.mb, m));
		}

		// Finds a message method by name (private and inherited too, at most one parameter), cached per type.
		internal static (MethodInfo mi, int n) Find(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out var r)) return r;
			for (Type b = t; r.mi == null && b != null && b != typeof(MonoBehaviour); b = b.BaseType)
				foreach (MethodInfo mi in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1) { r = (mi, mi.GetParameters().Length); break; }
			return methods[(t, name)] = r;
		}

		internal static void Call(MonoBehaviour m, string name, object arg)
		{
			var (mi, n) = Find(m.GetType(), name);
			if (mi == null) return;
			try { mi.Invoke(m, n == 0 ? null : new[] { arg }); }
			catch (Exception x) { Err(x is TargetInvocationException t ? t.InnerException : x); }
		}

		// Like Unity, an exception in a script is logged and the frame goes on.
		static void Err(Exception x)
		{
			Log.Add("Exception: " + x);
			if (Echo) Console.Error.WriteLine(x);
		}
	}
}
