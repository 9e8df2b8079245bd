/*
 * Music changes reach the playing MusicPlayer at once; sound settings are only stored, and
 * SoundPlayer reads them at each Play.
 */
using UnityEngine;

/// <summary>
/// Sound and music settings kept in PlayerPrefs. Volumes run 0..1 and start at 1; both start enabled.
/// </summary>
public static class UserSettings {

	public static float MusicVolume { get { return Volume("MusicVolume"); } }
	public static float SoundVolume { get { return Volume("SoundVolume"); } }
	/// <summary>
	/// A missing key reads as 0, so music stays on until it is turned off.
	/// </summary>
	public static bool MusicEnabled { get { return PlayerPrefs.GetInt("MusicOff") == 0; } }
	public static bool SoundEnabled { get { return PlayerPrefs.GetInt("SoundOff") == 0; } }

	public static void SetMusicVolume (float volume) {
		PlayerPrefs.SetFloat("MusicVolume", volume);
		UpdateMusic();
	}

	public static void SetSoundVolume (float volume) {
		PlayerPrefs.SetFloat("SoundVolume", volume);
	}

	public static void SetMusicEnabled (bool on) {
		PlayerPrefs.SetInt("MusicOff", on ? 0 : 1);
		UpdateMusic();
	}

	public static void SetSoundEnabled (bool on) {
		PlayerPrefs.SetInt("SoundOff", on ? 0 : 1);
	}

	static float Volume (string key) {
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetFloat(key) : 1f;
	}

	/// <summary>
	/// Assigning Volume to itself reruns its setter, which rescales the AudioSource by the new
	/// settings.
	/// </summary>
	static void UpdateMusic () {
		if (MusicPlayer.Instance != null) MusicPlayer.Instance.Volume = MusicPlayer.Instance.Volume;
	}
}
