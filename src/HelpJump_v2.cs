/*
 * Switches this block's box collider off when the hero, with mobU set, comes within 16 units
 * behind it. It switches the collider back on once the hero is more than 1 unit past; executeFlag
 * keeps each switch to once per pass.
 */
using UnityEngine;

public class HelpJump_v2 : MonoBehaviour {
	private bool executeFlag;
	private BoxCollider boxCol;
	private NewBehaviourScript Hero;
	private float distance = 16f;
	void Start () {
		executeFlag = false;
		boxCol = gameObject.GetComponent<BoxCollider>();
		Hero = GameObject.FindGameObjectWithTag("PlayerAnimator").GetComponent<NewBehaviourScript>();
	}
	
	// Update is called once per frame
	void Update () {
		// Logs the gap whenever this block is within 30 units ahead and mobU is set.
		if(transform.position.z > GAME_CONTROLLER.HeroTransform.position.z && Hero.mobU) {
			if(transform.position.z - GAME_CONTROLLER.HeroTransform.position.z < 30f) {
				print("Rasstojanie = " + (transform.position.z - GAME_CONTROLLER.HeroTransform.position.z));
			}
		}
		if(!executeFlag) {
			if(transform.position.z > GAME_CONTROLLER.HeroTransform.position.z) {
				if(transform.position.z - GAME_CONTROLLER.HeroTransform.position.z < distance && Hero.mobU ) {
					boxCol.enabled = false;
					executeFlag = true;
					}
				}
			} else {
				if(transform.position.z < GAME_CONTROLLER.HeroTransform.position.z - 1f) {
					boxCol.enabled = true;
					executeFlag = false;
					}
				}
	}
}
