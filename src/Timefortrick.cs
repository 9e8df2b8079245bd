/*
 * Awards bonus points when the body tagged fall passes through this trigger beyond startPosZ while
 * alive, animating the timer and bonus labels and playing a points sound. Start picks the clip
 * lists: a santa set on story level 17, or outside story mode when the Heroes preference is 6,
 * otherwise the standard set. Once NewBehaviourScript.phraseCount reaches 3, a pass plays a taunt
 * if the body is behind the enemy's z, or praise if ahead, and resets the counter.
 */
using UnityEngine;
using System.Collections.Generic;

public class Timefortrick : MonoBehaviour {

	private GameObject temp;
	private UILabel label;
	private UILabel mlabel;
	private UILabel bonus;
	private UILabel mbonus;

	/// <summary>
	/// Clip names for praise and taunts, filled in Start and indexed at random.
	/// </summary>
	List<string> goodPhrases = new List<string>();
	List<string> badPhrases = new List<string>();

	/// <summary>
	/// A pass with the body's z at or below -6 awards nothing.
	/// </summary>
	float startPosZ = -6;

	void Start () {
		if (GAME_CONTROLLER.GameMode == "Story") {
			if (GAME_CONTROLLER.Level != 17) {
				goodPhrases.Clear ();
				goodPhrases.Add ("awesome_rev");
				goodPhrases.Add ("best_jump_ever_rev");
				goodPhrases.Add ("best_trick_ever_rev");
				goodPhrases.Add ("that_was_amazing_rev");
				goodPhrases.Add ("that_was_sick_rev");
				goodPhrases.Add ("unbelievable_rev");
				
				badPhrases.Clear ();
				badPhrases.Add ("i_dare_you2");
				badPhrases.Add ("is_that_all_youve_got");
				badPhrases.Add ("my_grandma_could_do_better");
				badPhrases.Add ("my_grandma_could_do_better2");
				badPhrases.Add ("not_even_close");
				badPhrases.Add ("what_you_are_out_of_breath");
			} else {
				goodPhrases.Clear ();
				goodPhrases.Add ("santa1");
				goodPhrases.Add ("santa2");
				goodPhrases.Add ("santa3");
				
				badPhrases.Clear ();
				badPhrases.Add ("santa4");
				badPhrases.Add ("santa5");
				badPhrases.Add ("santa6");
			}
		} else {
			// Outside story mode the hero preference, not the level, selects the santa set; this
			// variant taunts with all six santa clips.
			if (PlayerPrefs.GetInt ("Heroes") != 6) {
				goodPhrases.Clear ();
				goodPhrases.Add ("awesome_rev");
				goodPhrases.Add ("best_jump_ever_rev");
				goodPhrases.Add ("best_trick_ever_rev");
				goodPhrases.Add ("that_was_amazing_rev");
				goodPhrases.Add ("that_was_sick_rev");
				goodPhrases.Add ("unbelievable_rev");
				
				badPhrases.Clear ();
				badPhrases.Add ("i_dare_you2");
				badPhrases.Add ("is_that_all_youve_got");
				badPhrases.Add ("my_grandma_could_do_better");
				badPhrases.Add ("my_grandma_could_do_better2");
				badPhrases.Add ("not_even_close");
				badPhrases.Add ("what_you_are_out_of_breath");
			} else {
				goodPhrases.Clear ();
				goodPhrases.Add ("santa1");
				goodPhrases.Add ("santa2");
				goodPhrases.Add ("santa3");
				
				badPhrases.Clear ();
				badPhrases.Add ("santa4");
				badPhrases.Add ("santa5");
				badPhrases.Add ("santa6");
				badPhrases.Add ("santa1");
				badPhrases.Add ("santa2");
				badPhrases.Add ("santa3");
			}
		}
		// The labels are looked up only when a timer object exists; OnTriggerEnter checks the same
		// object before using them.
		if (GameObject.Find ("timer") != null) {
			label = GameObject.Find ("timer").GetComponent<UILabel> ();
			bonus = GameObject.Find ("bonus").GetComponent<UILabel> ();
		}
	}

	void Update () {
	
	}

	public void ScoreUp(){
		NewBehaviourScript.Scores += NewBehaviourScript.bonusScore;
		label.text = "" + NewBehaviourScript.Scores;
	}

	void OnTriggerEnter (Collider other) {
		if ((other.transform.position.z > startPosZ) && (other.gameObject.tag == "fall") && (!CollideControl.death) && (GameObject.Find ("timer") != null)) {
			ScoreUp();

			// Each tween is reset and then played, so repeated passes replay the effect from its
			// start.
			label.GetComponent<TweenColor> ().ResetToBeginning ();
			label.GetComponent<TweenColor> ().Play ();
				
			label.GetComponent<TweenScale> ().ResetToBeginning ();
			label.GetComponent<TweenScale> ().Play ();
				
			label.GetComponent<TweenRotation> ().ResetToBeginning ();
			label.GetComponent<TweenRotation> ().Play ();

			SoundPlayer.Instance.Play ("points", 1.0f);

			bonus.GetComponent<UILabel> ().text = "+" + NewBehaviourScript.bonusScore;
			// The bonus label is shown, and its fade and slide replay forward to display the
			// amount just awarded.
			bonus.enabled = true;
			bonus.GetComponent<TweenAlpha> ().ResetToBeginning ();
			bonus.GetComponent<TweenAlpha> ().PlayForward ();
				
			bonus.GetComponent<TweenPosition> ().ResetToBeginning ();
			bonus.GetComponent<TweenPosition> ().PlayForward ();
				
			// The phrase depends on position against the enemy: a z below the enemy's counts as
			// behind and gets a taunt.
			if ((EnemyControl.animator != null) && (NewBehaviourScript.phraseCount >= 3)) {
				if ((other.gameObject.transform.position.z) < (EnemyControl.animator.gameObject.transform.position.z)) {
					// Random.Range with int bounds excludes the upper one, so every index from 0
					// to Count-1 can come up.
					int randomNumberBad = Random.Range (0, badPhrases.Count);
					SoundPlayer.Instance.Play (badPhrases [randomNumberBad], 1.0f);
				} else {
					int randomNumberGood = Random.Range (0, goodPhrases.Count);
					if ((NewBehaviourScript.animator.GetCurrentAnimatorStateInfo (0).IsName ("Slide")) && (randomNumberGood) == 1) {
						randomNumberGood = 1;
					}
					SoundPlayer.Instance.Play (goodPhrases [randomNumberGood], 1.0f);
				}
				// After the reset, no phrase plays until phraseCount climbs back to 3.
				NewBehaviourScript.phraseCount = 0;
			}
		}
	}
}
