using System.Collections.Generic;

/// <summary>
/// The game's texts by key, in English. An unknown key comes back as itself.
/// </summary>
public static class Localizator {

	public static bool isInited = true;

	static readonly Dictionary<string, string> strings = new Dictionary<string, string> {
		{ "NextLevel", "Next level" },
		{ "watchvideo", "Video in {0} s" }
	};

	public static string GetString (string key) {
		string text;
		return strings.TryGetValue(key, out text) ? text : key;
	}
}
