/*
 * Shows the end-of-run score panel each time it is enabled: writes NewBehaviourScript.Scores,
 * restarts the alpha, scale and rotation tweens and shows restart. With no saved name, a score
 * above 48 opens the record panel to enter one; otherwise a score above
 * NewBehaviourScript.oldScores shows the new-record mark. EnterName and Ok store the typed name
 * under YourName.
 */
using UnityEngine;

public class ScoreResultActivator : MonoBehaviour {
	TweenAlpha twAlpha;
	TweenScale twScale;
	TweenRotation twRotation;

	[Header ("Scores Panel")]
	public UILabel starsResult;
	public GameObject restart;
	public GameObject newRec;


	[Header ("Record Panel")]
	public GameObject recordPanel;
	public UILabel recordStarsResult;
	public UILabel playerName;
	public GameObject okButton;


	private int oldScores;
	
	void Awake () {
		twAlpha = gameObject.GetComponent<TweenAlpha> ();
		twScale = gameObject.GetComponent<TweenScale> ();
		twRotation = gameObject.GetComponent<TweenRotation> ();

		// Awake sets the starting visibility once; OnEnable only turns items on, so anything it
		// shows stays shown across later enables.
		recordPanel.SetActive (false);
		okButton.SetActive (true);
		newRec.SetActive (false);
		oldScores = PlayerPrefs.GetInt ("Record");

	}
	
	void Update () {	
	}
	
	void OnEnable () {
		Debug.Log ("ENABLE PANEL SCORE!!!");
		Debug.Log ("OLDSCORE = " + oldScores);
		if (!PlayerPrefs.HasKey ("YourName")) {
			if (NewBehaviourScript.Scores > 48) {
				recordPanel.SetActive (true);
				recordStarsResult.text = "" + NewBehaviourScript.Scores;
				newRec.SetActive (true);
			}
		} 
		else {
			if(NewBehaviourScript.Scores > NewBehaviourScript.oldScores){
				newRec.SetActive (true);
			}
		}

		starsResult.text = "" + NewBehaviourScript.Scores;

		twAlpha.enabled = true;
		// Resetting before Play makes each tween restart from its beginning on every enable
		// instead of resuming.
		twAlpha.ResetToBeginning();
		twAlpha.Play();

		twScale.enabled = true;
		twScale.ResetToBeginning();
		twScale.Play();

		twRotation.enabled = true;
		twRotation.ResetToBeginning();
		twRotation.Play();

		restart.SetActive (true);
	}


	public void EnterName () {
		// An empty name hides OK; any other text is saved to preferences at once, before OK is
		// pressed.
		if (playerName.text == "") {
			okButton.SetActive (false);	
		}
		else {
			okButton.SetActive (true);
			PlayerPrefs.SetString("YourName", playerName.text);
		}
	}

	public void Ok() {
		PlayerPrefs.SetString("YourName", playerName.text);
		recordPanel.SetActive (false);
		SoundPlayer.Instance.Play ("click", 1.0f);
	}
}
