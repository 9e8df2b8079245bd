/*
 * Shows the tap hint while the Tap preference is 0, rechecking every frame so it follows changes;
 * in ragdoll mode Awake deactivates the whole object.
 */
using UnityEngine;

public class Tap : MonoBehaviour {
	public GameObject tap;

	void Awake(){
		if (GAME_CONTROLLER.GameMode != "Ragdoll") {
			if (PlayerPrefs.GetInt ("Tap") == 0) {
				tap.SetActive (true);
			} else {
				tap.SetActive (false);
			}
		} else {
			gameObject.SetActive (false);
		}
	}

	void Start () {
	
	}
	
	void Update () {
		if (PlayerPrefs.GetInt ("Tap") == 0) {
			tap.SetActive (true);
		} else {
			tap.SetActive (false);
		}
	}
}
