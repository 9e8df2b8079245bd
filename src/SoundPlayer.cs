using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds by name. The clips are blank, so each sound played is listed in Played
/// and its final volume kept in LastVolume.
/// </summary>
public class SoundPlayer : MonoBehaviour {

	public static SoundPlayer Instance;

	public List<string> Played = new List<string>();
	public float LastVolume;

	void Awake () {
		Instance = this;
	}

	public void Play (string sound, float volume = 1f) {
		if (!UserSettings.SoundEnabled) return;
		Played.Add(sound);
		LastVolume = volume * UserSettings.SoundVolume;
	}
}
