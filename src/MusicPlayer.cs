using UnityEngine;

/// <summary>
/// Holds the music's AudioSource in a child. Volume is the player's own level; the source gets it
/// scaled by the music settings.
/// </summary>
public class MusicPlayer : MonoBehaviour {

	public static MusicPlayer Instance;

	float volume = 1f;

	void Awake () {
		Instance = this;
		Volume = volume;
	}

	public float Volume {
		get { return volume; }
		set {
			volume = value;
			AudioSource source = GetComponentInChildren<AudioSource>();
			if (source != null) source.volume = UserSettings.MusicEnabled ? value * UserSettings.MusicVolume : 0;
		}
	}
}
