using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds by name. The clips are blank, so each sound played is listed in Played.
/// </summary>
public class SoundPlayer : MonoBehaviour {

	public static SoundPlayer Instance;

	public List<string> Played = new List<string>();

	void Awake () {
		Instance = this;
	}

	public void Play (string sound, float volume = 1f) {
		if (UserSettings.SoundEnabled) Played.Add(sound);
	}
}
