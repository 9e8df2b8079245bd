// Stand-in for the Unity engine: PlayerPrefs kept in a file (env PLAYERPREFS_PATH, else next to the program).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public sealed class PlayerPrefs
	{
		static Dictionary<string, object> d;
		static bool dirty;

		static string PathName
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
				return string.IsNullOrEmpty(p) ? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt") : p;
			}
		}

		/// <summary>
		/// Unlike Unity's platform store, prefs sit in a tab-separated text file read on first
		/// access and rewritten by Save or, when changed, at process exit.
		/// </summary>
		static Dictionary<string, object> D
		{
			get
			{
				if (d != null) return d;
				d = new Dictionary<string, object>();
				if (File.Exists(PathName))
					foreach (string line in File.ReadAllLines(PathName))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						string k = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
						d[k] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : v;
					}
				AppDomain.CurrentDomain.ProcessExit += (s, e) => { if (dirty) Save(); };
				return d;
			}
		}

		static void Set(string key, object v) { D[key] = v; dirty = true; }
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static int GetInt(string key, int defaultValue = 0) => D.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key) => D.TryGetValue(key, out object v) && v is float f ? f : 0f;
		public static string GetString(string key) => D.TryGetValue(key, out object v) && v is string s ? s : "";
		public static bool HasKey(string key) => D.ContainsKey(key);
		public static void DeleteKey(string key) { D.Remove(key); dirty = true; }
		public static void DeleteAll() { D.Clear(); dirty = true; }

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(PathName)));
			File.WriteAllLines(PathName, D.Select(kv =>
				(kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" +
				Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
			dirty = false;
		}
	}
}
