/*
 * Deactivates this object as soon as any listed pref key holds 1, checking at Start and then once
 * a second.
 */
using UnityEngine;

public class HideObject : MonoBehaviour {

	[Header("Prefs Key")]
	public string[] prefsKey; 
	private int i;
	void Start () {
		for(i = 0; i < prefsKey.Length; i++) {
			if(prefsKey[i] == "") {
				prefsKey[i] = "empty";
			}
			
		}
		for(i = 0; i < prefsKey.Length; i++) {
		if (PlayerPrefs.GetInt (prefsKey[i]) == 1) {
			gameObject.SetActive (false);
		} else {
			// Each key not yet set schedules its own repeating Check; CancelInvoke by name in
			// Check stops them all.
			InvokeRepeating("Check",0f,1f);
			}
		}
	}
	void Check() {
		for(i = 0; i < prefsKey.Length; i++) {
			if (PlayerPrefs.GetInt (prefsKey[i]) == 1) {
				if(IsInvoking("Check")){
					CancelInvoke("Check");
				}
				gameObject.SetActive (false);
				
			}
		}
	}
}
