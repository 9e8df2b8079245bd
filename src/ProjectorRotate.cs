/*
 * After death, each frame places this object 2 units above NewBehaviourScript.level at the rig's x
 * and z, facing straight down.
 */
using UnityEngine;

public class ProjectorRotate : MonoBehaviour {
	public GameObject rig;

	void Start () {
	
	}
	
	void Update () {
		if(CollideControl.death){
			transform.position = new Vector3(rig.transform.position.x, NewBehaviourScript.level + 2f, rig.transform.position.z);
			transform.rotation = Quaternion.Euler(90, 0, 0);
		}
	}
}
