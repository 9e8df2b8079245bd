/*
 * Above level 6, each instance has an even chance to turn 180 degrees about y and shift 8 units
 * along z; lower levels keep their placement.
 */
using UnityEngine;

public class Rotator : MonoBehaviour {
	public int Rotated;

	void Awake () {
		if (GAME_CONTROLLER.Level > 6) {
			Rotated = Random.Range(0,2);
		}
		else {
			Rotated = 0;
		}
	}

	void Start () {
		Vector3 angle = transform.rotation.eulerAngles;
		Vector3 pos = transform.position;
		if (Rotated == 1) {
			angle.y = 180f;
			pos.z = transform.position.z + 8f;
		}
		transform.position = pos;
		transform.rotation = Quaternion.Euler (angle); 
	}
	
	void Update () {
	
	}
}
