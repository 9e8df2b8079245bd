/*
 * Fills this slider by 0.005 per physics step up to level divided by the level count (level 5 of
 * 20: 0.25, after 50 steps), then plays points once.
 */
using UnityEngine;

public class SliderMove : MonoBehaviour {
	private float level;
	bool oncePlay;

	void Start () {
		oncePlay = false;
		level = GAME_CONTROLLER.Level;
	}

	void FixedUpdate () {
		if (gameObject.GetComponent<UISlider> ().value < level / LevelSelect.LevelsArray.Count) {
			gameObject.GetComponent<UISlider> ().value += 0.005f; 		
		} else {
			if(!oncePlay){
				SoundPlayer.Instance.Play ("points", 1.0f);
				oncePlay = true;
			}
		}
	}
}
