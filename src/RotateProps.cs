/*
 * Spins this object about its own forward axis, or its right axis when otherAxis is set, at force
 * degrees per second.
 */
using UnityEngine;

public class RotateProps : MonoBehaviour {
	public int force = 400;

	public bool otherAxis;

	void Start () {
	}

	void FixedUpdate(){
		if (!otherAxis) {
			transform.RotateAround (transform.position, transform.forward, Time.deltaTime * force);
		} else {
			transform.RotateAround (transform.position, transform.right, Time.deltaTime * force);
		}
	}
}
