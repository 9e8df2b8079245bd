/*
 * Destroys its game object after the attached particle system's duration elapses.
 */
using UnityEngine;

public class AutoDestroyParticles : MonoBehaviour {
	
	
	
	private ParticleSystem ps;
	void Start () {
		ps = GetComponent<ParticleSystem>();
		
		Destroy(gameObject, ps.duration);
		
	}
	
	void Update () {
		
	}
}
