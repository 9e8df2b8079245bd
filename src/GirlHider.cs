/*
 * Hides this skinned mesh while it is more than 33 units ahead of the hero in z, and shows it
 * otherwise.
 */
using UnityEngine;

public class GirlHider : MonoBehaviour {

	SkinnedMeshRenderer mesh;
	
	void Start () {
		mesh = gameObject.GetComponent<SkinnedMeshRenderer>();
	}
	
	
	void FixedUpdate () {
	    if(gameObject.transform.position.z - GAME_CONTROLLER.HeroTransform.position.z > 33f) {
			mesh.enabled = false;
			} else {
				mesh.enabled = true;
				}
	}
}
