using UnityEngine;

public class BakBonus : MonoBehaviour {
	public UILabel label;
	bool scored;
	// Use this for initialization
	void Start () {
		scored = false;
	}
	void OnTriggerEnter (Collider other) {
		
		// The first entry by a collider tagged "fall" adds 50 and refreshes the label.
		if (other.gameObject.tag == "fall" && !scored) {
			scored = true;
			SoundPlayer.Instance.Play("menu_buy",1f);
			GenerateRagdoll.currentScore+=50;
			label.text = string.Empty + GenerateRagdoll.currentScore;
		}
	}
}
