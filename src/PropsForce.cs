/*
 * Turns this prop's box collider into a trigger once the falling body or the player hits it, then
 * pushes rigidbodies inside along its forward axis. In story mode the collider turns solid again
 * once the hero's z drops below the parent's z.
 */
using UnityEngine;

public class PropsForce : MonoBehaviour {
	public int force = 2000;
	private bool activated;

	void Start () {
		activated = false;
	}

	void FixedUpdate(){
		if ((GAME_CONTROLLER.GameMode == "Story") && (activated)) {
			if (GAME_CONTROLLER.HeroTransform.position.z < transform.parent.position.z) {
					gameObject.GetComponent<BoxCollider> ().isTrigger = false;
					activated = false;
				}
		}
	}

	void OnCollisionEnter(Collision other){
		if((other.gameObject.tag == "fall") || (other.gameObject.tag == "Player")){
			gameObject.GetComponent<BoxCollider>().isTrigger = true;
			activated = true;
		}
	}

	void OnTriggerStay(Collider other){
		if (GAME_CONTROLLER.GameMode == "Ragdoll") {
			// Applied on every physics step the body stays inside, so impulses add up; in story
			// mode only after death and never to EnemyHips.
			other.GetComponent<Rigidbody> ().AddForce (transform.forward * force , ForceMode.Impulse);
		}
		if((GAME_CONTROLLER.GameMode == "Story") && (CollideControl.death)  && (other.gameObject.tag != "EnemyHips")){
			other.GetComponent<Rigidbody> ().AddForce (transform.forward * force , ForceMode.Impulse);
		}
	}
}
