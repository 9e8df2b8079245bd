/*
 * Awards the enemy trick points when its hips pass through this trigger. The award is skipped in
 * Runners mode, before the hips pass z = -6, during death, or when no timer object exists. The
 * points go to EnemyControl.Scores, and the score label and a "+N" popup replay their tweens.
 */
using UnityEngine;

public class EnemyTrick : MonoBehaviour {

	GameObject temp;
	UILabel label;
	UILabel bonus;
	/// <summary>
	/// Tricks score only once the hips are past z = -6.
	/// </summary>
	private float startPosZ = -6f;
	

	void Start() {
		if (GameObject.Find ("timer") != null) {
			label = GameObject.Find ("timerEnemy").GetComponent<UILabel> ();
			if (GAME_CONTROLLER.GameMode != "Runners")
			{
				bonus = GameObject.Find("bonusEnemy").GetComponent<UILabel>();
			}
		}
	}
	void Update() {

	}

	public void ScoreUp()
	{
		// Level 1 pays a flat 20; other levels pay the player's current bonusScore.
		if (GAME_CONTROLLER.Level != 1)
		{
			EnemyControl.Scores += NewBehaviourScript.bonusScore;
		}
		else
		{
			EnemyControl.Scores += 20;
		}
		label.text = "" + EnemyControl.Scores;
	}

	void OnTriggerEnter (Collider other) {
		if (GAME_CONTROLLER.GameMode != "Runners") {
			if (other.transform.position.z > startPosZ &&
		    	other.gameObject.tag == "EnemyHips" &&
			    !CollideControl.death &&
			    GameObject.Find ("timer") != null) {

				ScoreUp ();

				label.GetComponent<TweenColor> ().ResetToBeginning ();
				label.GetComponent<TweenColor> ().Play ();
				label.GetComponent<TweenScale> ().ResetToBeginning ();
				label.GetComponent<TweenScale> ().Play ();

				label.GetComponent<TweenRotation> ().ResetToBeginning ();
				label.GetComponent<TweenRotation> ().Play ();
				// The popup repeats the same choice as ScoreUp, so it matches the amount added.
				if (GAME_CONTROLLER.Level != 1) {
					bonus.GetComponent<UILabel> ().text = "+" + NewBehaviourScript.bonusScore;
				} else {
					bonus.GetComponent<UILabel> ().text = "+" + 20;
				}
				bonus.enabled = true;
				bonus.GetComponent<TweenAlpha> ().ResetToBeginning ();
				bonus.GetComponent<TweenAlpha> ().PlayForward ();
				bonus.GetComponent<TweenPosition> ().ResetToBeginning ();
				bonus.GetComponent<TweenPosition> ().PlayForward ();
			}
		}
	}
}
