/*
 * Keeps two sliders and their on/off icons in step with the stored music and sound volumes. Start
 * copies the stored volumes into the sliders and shows the enabled or disabled icon for each. The
 * slider handlers write a changed value back and swap the icons at 0. The button handlers either
 * mute to 0 or restore the last remembered value. Whether the enabled icon is active decides which
 * way a button click toggles.
 */
using UnityEngine;

public class GameSettingPanel : MonoBehaviour
{
    public GameObject SoundEnable;
    public GameObject SoundDisable;

    public GameObject MusicEnable;
    public GameObject MusicDisable;

    public UISlider Music;
    public UISlider Sound;

    /// <summary>
    /// Volume to bring back when a muted channel is switched on again; it is set at Start and each
    /// time a button mutes.
    /// </summary>
    float prevValueMus;
    float prevValueSound;

	// Use this for initialization
	void Start ()
	{
        Music.value = UserSettings.MusicVolume;
        Sound.value = UserSettings.SoundVolume;

	    prevValueMus = Music.value;
	    prevValueSound = Sound.value;


	    if (Music.value > 0)
	    {
	        MusicEnable.SetActive(true);
	        MusicDisable.SetActive(false);
	    }
	    else
	    {
	        MusicEnable.SetActive(false);
	        MusicDisable.SetActive(true);
	    }

	    if (Sound.value > 0)
	    {
	        SoundEnable.SetActive(true);
	        SoundDisable.SetActive(false);
	    }
	    else
	    {
	        SoundEnable.SetActive(false);
	        SoundDisable.SetActive(true);

	    }

	    Music.ForceUpdate();
        Sound.ForceUpdate();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Saves the slider value as the sound volume and marks sound enabled exactly when it is above
    /// 0, so dragging to 0 shows the disabled icon.
    /// </summary>
    public void SetSoundVolume()
    {
        UserSettings.SetSoundVolume(Sound.value);

        if (Sound.value > 0)
        {
            UserSettings.SetSoundEnabled(true);

            SoundEnable.SetActive(true);
            SoundDisable.SetActive(false);
        }
        else
        {
            UserSettings.SetSoundEnabled(false);

            SoundEnable.SetActive(false);
            SoundDisable.SetActive(true);

        }

    }

    public void SetMusicVolume()
    {
        UserSettings.SetMusicVolume(Music.value);

        if (Music.value > 0)
        {
            UserSettings.SetMusicEnabled(true);

            MusicEnable.SetActive(true);
            MusicDisable.SetActive(false);
        }
        else
        {
            UserSettings.SetMusicEnabled(false);

            MusicEnable.SetActive(false);
            MusicDisable.SetActive(true);
        }

    }

    /// <summary>
    /// Toggles mute. With the enabled icon showing and the slider at 0.7, the 0.7 is remembered and
    /// both volume and slider go to 0. The next click restores 0.7 and redraws the slider.
    /// </summary>
    public void SoundButtonClick()
    {
        if (SoundEnable.activeSelf)
        {
            prevValueSound = Sound.value;
            
            UserSettings.SetSoundVolume(0);
            SoundEnable.SetActive(false);
            SoundDisable.SetActive(true);

            Sound.value = 0;
        }
        else
        {
            UserSettings.SetSoundVolume(prevValueSound);
            SoundEnable.SetActive(true);
            SoundDisable.SetActive(false);

            Sound.value = prevValueSound;
            Sound.ForceUpdate();
        }
    }

    public void MusicButtonClick()
    {
        if (MusicEnable.activeSelf)
        {
            prevValueMus = Music.value;
            
            UserSettings.SetMusicVolume(0);
            MusicEnable.SetActive(false);
            MusicDisable.SetActive(true);

            Music.value = 0;

        }
        else
        {
            UserSettings.SetMusicVolume(prevValueMus);
            MusicEnable.SetActive(true);
            MusicDisable.SetActive(false);

            Music.value = prevValueMus;
            Music.ForceUpdate();
        }
    }
}
