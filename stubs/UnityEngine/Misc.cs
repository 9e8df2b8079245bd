// Stand-in for the Unity engine: components that only hold their values, Debug, attributes, UI and events.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			string s = message?.ToString() ?? "Null";
			Host.Log.Add(s);
			if (Host.Echo) Console.WriteLine(s);
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		string state = "";
		public float speed = 1f;
		public void Play(string stateName) => state = stateName;
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
		public void SetFloat(string name, float value) => floats[name] = value;
		public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
	}
	public struct AnimatorStateInfo
	{
		readonly string s;
		internal AnimatorStateInfo(string state) { s = state; }
		public bool IsName(string name) => s == name;
	}

	public enum WrapMode { Once }
	public sealed class AnimationClip : Object { }
	public sealed class AnimationState { public float time; }
	public sealed class Animation : Behaviour
	{
		public AnimationClip clip = new AnimationClip();
		public WrapMode wrapMode;
		public AnimationState this[string name] => new AnimationState();
		public void Play() { }
	}

	public enum ForceMode { Impulse }
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic, useGravity = true;
		/// <summary>
		/// The force is added to velocity unscaled, as if the mass were 1, where Unity's Impulse
		/// mode divides the force by the body's mass.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
		/// <summary>
		/// The position is set at once, where Unity moves the body during the next physics step.
		/// </summary>
		public void MovePosition(Vector3 position) => transform.position = position;
	}

	public class Collider : Component { public bool enabled = true, isTrigger; }
	public class BoxCollider : Collider { }
	public class Collision
	{
		readonly Collider c;
		public Collision(Collider other) { c = other; }
		public GameObject gameObject => c.gameObject;
	}

	public class Renderer : Component { public bool enabled = true; }
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { }
	public class Material : Object { public Color color = Color.white; }
	public class Texture : Object { }
	public sealed class Light : Behaviour { }
	public sealed class Projector : Behaviour { }
	public sealed class LensFlare : Behaviour { public float brightness = 1f; }

	public sealed class ParticleSystem : Component
	{
		public float duration = 5f;
		public Color startColor = Color.white;
		public void Play() { }
		public void Stop() { }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public void Play() { }
	}

	public class Camera : Behaviour
	{
		public float aspect = 16f / 9f, farClipPlane = 1000f;
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Host.objects)
					if (!g.prefab && g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.en) return c;
				return null;
			}
		}
	}

	public enum FogMode { Linear }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor;
		public static FogMode fogMode;
		public static Material skybox;
	}

	public static class Resources
	{
		public static void UnloadUnusedAssets() { }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour { public RectTransform rectTransform => transform as RectTransform; }
	public class Image : Graphic
	{
		float fill = 1f;
		public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
	}
	public class Text : Graphic { public string text = ""; }
}

namespace UnityEngine.Events
{
	// Nothing raises it: the stand-in store never completes a purchase.
	public class UnityEvent<T0>
	{
		/// <summary>
		/// The listener is dropped, unlike Unity, which keeps it so that Invoke can call it.
		/// </summary>
		public void AddListener(System.Action<T0> call) { }
		public void RemoveListener(System.Action<T0> call) { }
	}
}
