/*
 * Any collider entering clears roofJump and, if roofSpeed is below 1.2, restores normal time scale
 * and sets roofSpeed to 1.2.
 */
using UnityEngine;

public class RoofOut : MonoBehaviour {
	protected Animator animator;

	void Start () {
		animator = NewBehaviourScript.animator;
	}
	
	void Update () {
	
	}

	void OnTriggerEnter (Collider other) {
		NewBehaviourScript.roofJump = false;
		if(animator.GetFloat("roofSpeed") < 1.2f){
			Time.timeScale = 1f;
			animator.SetFloat("roofSpeed", 1.2f);
		}
	}
}
