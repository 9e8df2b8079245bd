/*
 * When the body tagged fall enters, sets the animator's roof flag and NewBehaviourScript.roofJump,
 * plus the jump hint if the tutorial preference is 1.
 */
using UnityEngine;

public class RoofIn : MonoBehaviour {
	private Animator animator;

	void Start () {
		animator = NewBehaviourScript.animator;
	}

	void Update () {
	
	}

	void OnTriggerEnter (Collider other) {
		if((other.gameObject.tag == "fall")){
			animator.SetBool("roof", true);
			NewBehaviourScript.roofJump = true;
			if(PlayerPrefs.GetInt("tutorial") == 1){
				GAME_CONTROLLER.helpJump = true;
			}
		}
	}
}
