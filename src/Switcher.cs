/*
 * On each enable, ragdoll mode shows the ragdoll panel and switches on the four tweens of its
 * score panel; other modes show the normal panel. Neither panel is hidden here.
 */
using UnityEngine;

public class Switcher : MonoBehaviour {
	public GameObject NormalPanel;
	public GameObject RagdollPanel;
	public GameObject RagdollScorePanel;

	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnEnable(){
		if (GAME_CONTROLLER.GameMode == "Ragdoll") {
			RagdollPanel.SetActive (true);
			RagdollScorePanel.GetComponent<TweenAlpha> ().enabled = true;
			RagdollScorePanel.GetComponent<TweenPosition> ().enabled = true;
			RagdollScorePanel.GetComponent<TweenRotation> ().enabled = true;
			RagdollScorePanel.GetComponent<TweenScale> ().enabled = true;
		}
		else {
			NormalPanel.SetActive (true);
		}

	}
}
