// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour and coroutines.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.tr;
		public string tag { get => go.tag; set => go.tag = value; }
		public Component GetComponent(Type type) => go.GetComponent(type);
		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
		public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName);
	}

	public class Behaviour : Component
	{
		internal bool en = true;
		public bool enabled
		{
			get => en;
			set { if (en == value) return; en = value; (this as MonoBehaviour)?.Sync(); }
		}
		public bool isActiveAndEnabled => en && go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, on, started;

		// Brings Awake/OnEnable/OnDisable up to date with enabled and activeInHierarchy.
		internal void Sync()
		{
			if (dead || go.prefab) return;
			if (!awoken && go.activeInHierarchy) { awoken = true; Host.Call(this, "Awake", null); }
			bool want = !dead && en && go.activeInHierarchy;
			if (want && !on) { on = true; Host.Call(this, "OnEnable", null); }
			else if (!want && on) { on = false; Host.Call(this, "OnDisable", null); }
			if (!go.activeInHierarchy) Host.routines.RemoveAll(r => ReferenceEquals(r.mb, this));
		}

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Host.invokes.Add(new Host.Inv { mb = this, name = methodName, due = Time.t + time, rate = repeatRate });
		public void CancelInvoke() => Host.invokes.RemoveAll(i => ReferenceEquals(i.mb, this));
		public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(i => ReferenceEquals(i.mb, this) && i.name == methodName);
		public bool IsInvoking(string methodName) => Host.invokes.Exists(i => ReferenceEquals(i.mb, this) && i.name == methodName);

		public Coroutine StartCoroutine(string methodName)
		{
			// An inactive object yields null here and the coroutine is never created, with nothing
			// logged, where Unity logs an error that the coroutine could not be started.
			if (!go.activeInHierarchy) return null;
			var c = new Coroutine { mb = this, e = (IEnumerator)Host.Find(GetType(), methodName).mi.Invoke(this, null) };
			Host.Step(c);
			return c;
		}

		public static void print(object message) => Debug.Log(message);
	}

	public sealed class WaitForSeconds
	{
		internal float s;
		public WaitForSeconds(float seconds) { s = seconds; }
	}
	public sealed class Coroutine
	{
		internal MonoBehaviour mb;
		internal IEnumerator e;
		internal int frame;
		internal double wake;
	}
}
