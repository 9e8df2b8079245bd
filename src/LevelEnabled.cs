/*
 * Dims a level button whose "level<n>enabled" PlayerPrefs value is not 1. On click it saves the
 * level, game type and map, then hands off to LevelSelect's energy check. While the map is shown,
 * the button for the furthest unlocked level writes its number into LevelSelect.showLev and is
 * dimmed as well.
 */
using UnityEngine;

public class LevelEnabled : MonoBehaviour {
	
	public int current;
	/// <summary>
	/// Keys such as "level3enabled" for current 3.
	/// </summary>
	string str,strNext;
	public int next;
	// Use this for initialization
	void Start () {
		
		// assign string, based on value of int passed in
		str = "level" + current + "enabled";
		strNext = "level" + next + "enabled";
		// check to see if this level should be available
		if (PlayerPrefs.GetInt (str) != 1) {
			GetComponent<UITexture>().alpha = 0.4f ;
		}
		else
		{
			GetComponent<UITexture>().alpha = 1f ;
		}

		// Level 18 skips the next-level test, so once it is unlocked it always counts as the
		// furthest.
		if(current != 18)
		{
			if (LevelSelect.showMap == true && PlayerPrefs.GetInt(str) == 1 && PlayerPrefs.GetInt(strNext) == 0) {
				LevelSelect.showLev = current;
				GetComponent<UITexture>().alpha = 0.4f ;
			}
		}
		else
		{
			if (LevelSelect.showMap == true && PlayerPrefs.GetInt(str) == 1) {
				LevelSelect.showLev = current;
				GetComponent<UITexture>().alpha = 0.4f ;
			}
		}

	}
	
	public void SelectLevel() {

		// A locked level only plays a sound and saves nothing.
		if (PlayerPrefs.GetInt (str) != 1) {
			SoundPlayer.Instance.Play("menu_level_locked",1);
			return;
		}

		PlayerPrefsHelper.SetInt("Level", current);

		print("Level" + current + " loading");
		// Needs a GameTypeActivator on the same object.
		PlayerPrefs.SetInt ("GameType", gameObject.GetComponent<GameTypeActivator> ().GameType);
		PlayerPrefs.SetString ("Map", gameObject.GetComponent<GameTypeActivator> ().map.ToString ());
			GameObject.FindGameObjectWithTag("Main").GetComponent<LevelSelect> ().Play_EnergyCheck ();
	}



	/// <summary>
	/// Runs before Start, so SelectLevel has keys from the current field values.
	/// </summary>
	void OnEnable() {


		str = "level" + current + "enabled";
		strNext = "level" + next + "enabled";

	}

}
