/*
 * Shows one costume tile from saved player settings and handles taps on it, either buying the
 * costume with saved coins or toggling it as the worn one. The object's name is the costume
 * number, which builds the "cos<n>enabled" key, and the child label's text is the price. Start
 * reads both once. FixedUpdate redraws the tile each physics step from the stored values, so Buy
 * only writes settings, the coin counter and a scale tween.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuyCostume : MonoBehaviour
{
	public GameObject gal;
	public GameObject coin;
	public GameObject noNet;
	public string Id;
	private bool _INAPP;
	private int number, praise;

	void Start ()
	{
		number = int.Parse(this.gameObject.name);

		_INAPP = GameObject.Find ("LevelSelect").GetComponent<LevelSelect> ().INAPP;

		// Owned costumes skip this parse, so their label text need not be a number, and their
		// price stays 0.
		if(PlayerPrefs.GetInt ("cos" + number + "enabled") != 1) {
			praise = int.Parse (this.gameObject.GetComponentInChildren<UILabel> ().text);
		}
	}
	
	void FixedUpdate ()
	{
		// Only the owned state is applied here; nothing turns the label or coin back on, and the
		// collider is enabled only for owned tiles.
		if (PlayerPrefs.GetInt ("cos" + number + "enabled") == 1) {
//			action state
			gameObject.GetComponentInChildren<UILabel> ().enabled = false;
			gameObject.GetComponent<BoxCollider> ().enabled = true;
			if (coin != null)
				coin.SetActive (false);
			if (noNet != null)
				noNet.SetActive (false);
		}//if Costume active

		// The check marker follows the "Costume" setting, so it moves to whichever tile last
		// changed that value.
		if (number == PlayerPrefs.GetInt ("Costume")) {
			gal.SetActive (true);
		} else {
			gal.SetActive (false);
		}

	}

	public void Buy ()
	{
		// Tapping an owned costume toggles it: it is selected, or "Costume" becomes 0 if it is
		// already worn, which leaves no tile marked.
		if (PlayerPrefs.GetInt ("cos" + number + "enabled") == 1) {
			if (number != PlayerPrefs.GetInt ("Costume")) {
				PlayerPrefs.SetInt ("Costume", number);
			} else
				PlayerPrefs.SetInt ("Costume", 0);
		} else {
			if (PlayerPrefs.GetInt ("PayScores") >= praise) {
				Dictionary<string, string> eventParams = new Dictionary<string, string> ();
				eventParams.Add ("data", "some_data");
				AnalytiAll.EventManager.Custom ("BuyCostume." + number, eventParams);
				print ("BuyCostume." + number);

				SoundPlayer.Instance.Play ("menu_buy", 1);
				PlayerPrefs.SetInt ("cos" + number + "enabled", 1);
				PlayerPrefs.SetInt ("Costume", number);
				gameObject.GetComponent<TweenScale> ().enabled = true;
				gameObject.GetComponent<TweenScale> ().ResetToBeginning ();
				gameObject.GetComponent<TweenScale> ().Play ();

				// Coins are deducted after the flags are saved: with 120 coins and a price of 50,
				// 70 is stored and shown.
				PlayerPrefs.SetInt ("PayScores", PlayerPrefs.GetInt ("PayScores") - praise);
				GameObject.Find ("LevelSelect").GetComponent<LevelSelect> ().yourCoins.text = "" + PlayerPrefs.GetInt ("PayScores");
			} else
				SoundPlayer.Instance.Play ("menu_buy_fail", 1);
		}


	}
}
