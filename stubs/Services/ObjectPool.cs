// Replacement for the community ObjectPool script: pools copies of the startup prefabs, spawns spare copies and
// takes recycled ones back.
using System;
using System.Collections.Generic;
using UnityEngine;

public sealed class ObjectPool : MonoBehaviour
{
	public enum StartupPoolMode { Awake, Start }

	[Serializable]
	public class StartupPool
	{
		public int size;
		public GameObject prefab;
	}

	// The pool that woke last; the callers read its startupPools.
	public static ObjectPool instance;
	// Spawn is static: each prefab maps to the spare copies of the pool that built it; each copy to that list.
	static readonly Dictionary<GameObject, List<GameObject>> spares = new Dictionary<GameObject, List<GameObject>>();
	static readonly Dictionary<GameObject, List<GameObject>> made = new Dictionary<GameObject, List<GameObject>>();

	public StartupPoolMode startupPoolMode;
	public StartupPool[] startupPools;
	bool built;

	void Awake()
	{
		instance = this;
		if (startupPoolMode == StartupPoolMode.Awake) CreatePool();
	}

	void Start()
	{
		if (startupPoolMode == StartupPoolMode.Start) CreatePool();
	}

	// Builds each startup pool once: `size` inactive copies under this pool.
	public void CreatePool()
	{
		if (built || startupPools == null) return;
		built = true;
		foreach (StartupPool p in startupPools)
		{
			if (p.prefab == null) continue;
			List<GameObject> list = spares[p.prefab] = new List<GameObject>();
			bool active = p.prefab.activeSelf;
			p.prefab.SetActive(false);
			for (int i = 0; i < p.size; i++)
			{
				GameObject o = (GameObject)Instantiate(p.prefab);
				o.transform.SetParent(transform);
				made[o] = list;
				list.Add(o);
			}
			p.prefab.SetActive(active);
		}
	}

	// A spare copy is placed and turned before it is activated; with none spare a new copy is made.
	public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		spares.TryGetValue(prefab, out List<GameObject> list);
		while (list != null && list.Count > 0)
		{
			GameObject o = list[0];
			list.RemoveAt(0);
			if (o == null) continue;
			o.transform.SetParent(null);
			o.transform.position = position;
			o.transform.rotation = rotation;
			o.SetActive(true);
			return o;
		}
		GameObject n = (GameObject)Instantiate(prefab, position, rotation);
		if (list != null) made[n] = list;
		return n;
	}

	// Deactivates a pooled copy where it stands; an object the pool did not make is destroyed.
	public static void Recycle(GameObject obj)
	{
		if (!made.TryGetValue(obj, out List<GameObject> list)) { Destroy(obj); return; }
		if (list.Contains(obj)) return;
		obj.SetActive(false);
		list.Add(obj);
	}
}
