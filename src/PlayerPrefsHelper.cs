using UnityEngine;

public static class PlayerPrefsHelper {

	/// <summary>
	/// Writes the value and saves at once, for progress that must not be lost.
	/// </summary>
	public static void SetInt (string key, int value) {
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}
}
