// Stand-in for the Unity engine: Input, fed by the host for the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, Return = 13, Space = 32, Alpha1 = 49, Alpha2, Alpha3, UpArrow = 273, DownArrow, RightArrow, LeftArrow }
	public enum TouchPhase { Began, Ended, Canceled }

	public struct Touch
	{
		public Touch(TouchPhase phase, Vector2 position) { this.phase = phase; this.position = position; }
		public TouchPhase phase { get; }
		public Vector2 position { get; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> next = new HashSet<KeyCode>(), now = new HashSet<KeyCode>();
		static Touch[] nextTouches;
		static readonly bool[] held = new bool[3], cur = new bool[3], was = new bool[3];

		public static Vector3 mousePosition { get; set; }
		public static Touch[] touches { get; private set; } = new Touch[0];
		public static int touchCount => touches.Length;

		public static void PressKey(KeyCode k) => next.Add(k);
		public static void SetTouches(params Touch[] t) => nextTouches = t;
		public static void SetMouseButton(int button, bool down) => held[button] = down;

		public static bool GetKeyDown(KeyCode key) => now.Contains(key);
		public static bool GetKeyDown(string name) => now.Contains(Code(name));
		public static bool GetMouseButton(int button) => cur[button];
		public static bool GetMouseButtonDown(int button) => cur[button] && !was[button];
		public static bool GetMouseButtonUp(int button) => !cur[button] && was[button];

		/// <summary>
		/// Only these eight names are known. Any other name maps to None and GetKeyDown reads
		/// false. Unity also accepts names such as letters and "escape", and throws an
		/// ArgumentException for a name it does not know.
		/// </summary>
		static KeyCode Code(string n) => n switch
		{
			"left" => KeyCode.LeftArrow, "right" => KeyCode.RightArrow, "up" => KeyCode.UpArrow, "down" => KeyCode.DownArrow,
			"space" => KeyCode.Space, "1" => KeyCode.Alpha1, "2" => KeyCode.Alpha2, "3" => KeyCode.Alpha3,
			_ => KeyCode.None
		};

		internal static void BeginFrame()
		{
			now.Clear(); now.UnionWith(next); next.Clear();
			touches = nextTouches ?? new Touch[0]; nextTouches = null;
			Array.Copy(cur, was, 3); Array.Copy(held, cur, 3);
		}
		internal static void EndFrame() { now.Clear(); touches = new Touch[0]; }
		internal static void Reset()
		{
			EndFrame(); next.Clear(); nextTouches = null; mousePosition = default;
			Array.Clear(held); Array.Clear(cur); Array.Clear(was);
		}
	}
}
