/*
 * Keeps at most one of two projectors on: this object's own while alive; after death,
 * deathProjector outside ragdoll mode, or neither in ragdoll mode. The choice is re-applied every
 * physics step from CollideControl.death.
 */
using UnityEngine;

public class ProjectorOff : MonoBehaviour {
	public GameObject deathProjector;
	private Projector shadProj;
	private Projector deathProj;

	void Start () {
		shadProj = gameObject.GetComponent<Projector>();
		shadProj.enabled = true;
	}
	
	void FixedUpdate () {
		if(CollideControl.death){
			if(GAME_CONTROLLER.GameMode != "Ragdoll"){
				gameObject.GetComponent<Projector>().enabled = false;
				deathProjector.GetComponent<Projector>().enabled = true;
			}
			else{
				gameObject.GetComponent<Projector>().enabled = false;
				deathProjector.GetComponent<Projector>().enabled = false;
			}
		}
		else{
			gameObject.GetComponent<Projector>().enabled = true;
			deathProjector.GetComponent<Projector>().enabled = false;
		}
	}
}
