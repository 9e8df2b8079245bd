/*
 * Shows trick tiles and buys or toggles tricks. Tiles 1 and 2 are jump tricks kept in the float
 * "Select", and tiles 3 and 4 are slide tricks kept in "Select_slide". Each trick is stored as
 * half its index within its group, and 0 means none is chosen. Ownership is "trick<n>enabled".
 * FixedUpdate redraws each physics step from these keys.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuyTricks : MonoBehaviour
{


	private int number, praise;
	public GameObject gal;
	public GameObject coin;
	
	void Start ()
	{
		number = int.Parse(this.gameObject.name);
		if(PlayerPrefs.GetInt ("trick" + number + "enabled") != 1){
			praise = int.Parse(this.gameObject.GetComponentInChildren<UILabel> ().text);
		}
	}
	
	void FixedUpdate ()
	{
		if (PlayerPrefs.GetInt ("trick" + number + "enabled") == 1) {
			gameObject.GetComponentInChildren<UILabel>().enabled = false;
			if (coin != null)
				coin.SetActive (false);
			if(number == 1 || number == 2){
				// Jump value is number/2: trick 1 gives 0.5 and trick 2 gives 1.0. Both are exact
				// floats, so == holds.
				if(PlayerPrefs.GetFloat ("Select") == number/2f){
					if(gal != null)
						gal.SetActive(true);
				} else {
					if(gal != null)
						gal.SetActive(false);
				}
			}
			if(number == 3 || number == 4){
				// Slide value is (number-2)/2: trick 3 gives 0.5 and trick 4 gives 1.0. These are
				// the same values as the jump tricks, kept under a separate key.
				if(PlayerPrefs.GetFloat ("Select_slide") == (number-2f)/2f){
					if(gal != null)
						gal.SetActive(true);
				} else {
					if(gal != null)
						gal.SetActive(false);
				}
			}
		} else {
			// Unowned tiles turn on the label, collider and coin. The owned branch does not change
			// the collider.
			gameObject.GetComponentInChildren<UILabel>().enabled = true;
			gameObject.GetComponent<BoxCollider>().enabled = true;
			if(gal != null)
				gal.SetActive(false);
			if (coin != null)
				coin.SetActive(true);
		}
	}
	
	public void Buy ()
	{
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		eventParams.Add("data", "some_data");
		if (PlayerPrefs.GetInt ("trick" + number + "enabled") != 1) {
			if (PlayerPrefs.GetInt ("PayScores") >= praise) {
				SoundPlayer.Instance.Play ("menu_buy", 1);
				PlayerPrefs.SetInt ("trick" + number + "enabled", 1);
				// Every number other than 1 or 2 goes to the slide branch. The event name uses
				// number-2, so trick 4 reports "Slide_2".
				if (number == 1 || number == 2) {
					PlayerPrefs.SetFloat ("Select", number/2f);
					AnalytiAll.EventManager.Custom("BuyTrick.Jump_"+number, eventParams);
					print("BuyTrick.Jump_"+number);
				} else {
					PlayerPrefs.SetFloat ("Select_slide", (number-2f)/2f);
					AnalytiAll.EventManager.Custom("BuyTrick.Slide_"+(number-2f), eventParams);
					print("BuyTrick.Slide_"+(number-2f));
				}
				gameObject.GetComponent<TweenScale> ().enabled = true;
				gameObject.GetComponent<TweenScale> ().ResetToBeginning ();
				gameObject.GetComponent<TweenScale> ().Play ();
				PlayerPrefs.SetInt ("PayScores", PlayerPrefs.GetInt ("PayScores") - praise);
				GameObject.Find ("LevelSelect").GetComponent<LevelSelect> ().yourCoins.text = "" + PlayerPrefs.GetInt ("PayScores");
			} else
				SoundPlayer.Instance.Play ("menu_buy_fail", 1);
		} else {
			// Tapping an owned trick clears its group to 0 if it is already selected, otherwise it
			// selects it. The other group is unchanged.
			if (  number == 1 || number == 2) {
				if(PlayerPrefs.GetFloat ("Select") == number/2f){
					PlayerPrefs.SetFloat ("Select", 0f);
				} else {
					PlayerPrefs.SetFloat ("Select", number/2f);
				}
			}else{
				if(PlayerPrefs.GetFloat ("Select_slide") == (number-2f)/2f){
					PlayerPrefs.SetFloat ("Select_slide", 0f);
				} else {
					PlayerPrefs.SetFloat ("Select_slide", (number-2f)/2f);
				}
			}
		}
		print (PlayerPrefs.GetFloat ("Select"));
		print (PlayerPrefs.GetFloat ("Select_slide"));
	}
}
