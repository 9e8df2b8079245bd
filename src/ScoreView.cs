/*
 * Sets this label once to the localized best-distance caption, then on a new line the saved
 * distance in metres.
 */
using UnityEngine;

public class ScoreView : MonoBehaviour {

	void Start () {
		gameObject.GetComponent<UILabel> ().text = Localizator.GetString ("Best") + " " + Localizator.GetString ("Distance") + ": " + "\n" + PlayerPrefs.GetInt ("Distance").ToString () + " m";
	}
	
	void Update () {
	
	}
}
