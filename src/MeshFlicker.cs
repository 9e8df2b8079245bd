/*
 * Blinks the child skinned mesh while it is within 2 units of the hero on z. The mesh turns off
 * every 0.2 seconds and back on 0.1 seconds after each off.
 */
using UnityEngine;

public class MeshFlicker : MonoBehaviour
{
	SkinnedMeshRenderer mesh;
	bool flicker;

	// Use this for initialization
	void Start ()
	{
		flicker = true;
		mesh = gameObject.GetComponentInChildren<SkinnedMeshRenderer> ();
	}

	void FixedUpdate ()
	{
		if (Mathf.Abs (transform.position.z - GAME_CONTROLLER.HeroTransform.position.z) < 2) {
			if (!IsInvoking ("MeshOff")) {
				Flicker ();
			}
		} else {
			// Calling CancelInvoke with no arguments stops both MeshOff and MeshOn.
			CancelInvoke ();
			mesh.enabled = true;
		}

	}

	void Flicker ()
	{
		InvokeRepeating ("MeshOff", 0.0f, 0.2f);
		InvokeRepeating ("MeshOn", 0.1f, 0.2f);
	}

	void MeshOff ()
	{
		mesh.enabled = false;
	}

	void MeshOn ()
	{
		mesh.enabled = true;
	}
}
