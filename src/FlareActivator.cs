/*
 * Dims this object's lens flare by its z distance ahead of the hero.
 */
using UnityEngine;

public class FlareActivator : MonoBehaviour {

	private LensFlare lens;
	void Start () {
		lens = this.gameObject.GetComponent<LensFlare> ();
	}
	
	void FixedUpdate () {
		float dist = this.gameObject.transform.position.z - GAME_CONTROLLER.HeroTransform.position.z;
		if (dist >= 0) {
			// 10 divided by the distance, capped at 0.5: 40 units gives 0.25, and 20 or less gives
			// 0.5.
			lens.brightness = 10/(this.gameObject.transform.position.z - GAME_CONTROLLER.HeroTransform.position.z);
			if(lens.brightness > 0.5f){
				lens.brightness = 0.5f;
			}
		}else{
			lens.brightness = 0.5f;
		}
	}
}
