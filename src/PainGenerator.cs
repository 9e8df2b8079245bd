/*
 * In ragdoll mode, each hit of this body against a wall or ragdoll block adds a point to the
 * shared ragdoll score. If GAME_CONTROLLER.backSound is false, the hit also plays a pain sound and
 * a bone-break sound. The shared backSound flag gates those sounds: a sounded hit sets it, and
 * SoundStop, invoked soundDelay seconds later, clears it. FixedUpdate watches CollideControl.death
 * and disables this object's Collisions component the first time death is seen.
 */
using UnityEngine;

public class PainGenerator : MonoBehaviour {

	private UILabel score;
	private bool female;
	private bool switchFall;
	private GenerateRagdoll genRag;
	private string str;
	private float soundDelay;

	/// <summary>
	/// Outside ragdoll mode the component removes itself; the female flag is read from the player
	/// animator object so pain sounds can use the matching voice.
	/// </summary>
	void Awake(){
		if (GAME_CONTROLLER.GameMode != "Ragdoll") {
			Destroy (this);
		}
		if ((GameObject.FindGameObjectWithTag ("PlayerAnimator").GetComponent<NewBehaviourScript> ()) != null) {
			female = GameObject.FindGameObjectWithTag ("PlayerAnimator").GetComponent<NewBehaviourScript> ().Female;
		}
	}

	void Start () {
		// Seconds until SoundStop clears the shared gate, so hits within 0.3 s of a sounded hit
		// still score but play nothing.
		soundDelay = 0.3f;
		//girl
		if ((GameObject.FindGameObjectWithTag ("PlayerAnimator").GetComponent<NewBehaviourScript> ()) != null) {
			female = GameObject.FindGameObjectWithTag ("PlayerAnimator").GetComponent<NewBehaviourScript> ().Female;
		}
		switchFall = false;
		score = GameObject.FindGameObjectWithTag ("GameCrutchLabel").GetComponent<UILabel> ();
	}

	void FixedUpdate(){
		// switchFall latches, so Collisions is disabled on the first physics step after death is
		// flagged and never touched again.
		if (!switchFall) {
			if ((CollideControl.death == true)) {
				if (GetComponent<Collisions> () != null) {
					GetComponent<Collisions> ().enabled = false;
				}
				switchFall = true;
			}
		}
	}

	void SoundStop(){
		GAME_CONTROLLER.backSound = false;
	}

	void OnCollisionEnter(Collision other){
		if ((other.gameObject.tag == "wall") || (other.gameObject.tag == "RagdollBlock")) {
			if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.running) {
				if (!GAME_CONTROLLER.backSound) {
					if (!female) {
						// Random.Range with int bounds excludes the upper one, so pain clips 1 to
						// 10 are picked; bone_break uses 1 to 6.
						SoundPlayer.Instance.Play ("pain" + Random.Range (1, 11), 1.0f);
					} else {
						SoundPlayer.Instance.Play ("female_pain" + Random.Range (1, 11), 1f);
					}
					SoundPlayer.Instance.Play ("bone_break" + Random.Range (1, 7), 1.0f);
					Invoke ("SoundStop", soundDelay);

					GAME_CONTROLLER.backSound = true;
				}
				// Scoring sits outside the sound gate: every qualifying hit while the menu is
				// running adds exactly one.
				GenerateRagdoll.currentScore++;
				score.text = "" + GenerateRagdoll.currentScore;
			}
		}
	}
}
