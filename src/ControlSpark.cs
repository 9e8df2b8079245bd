using UnityEngine;

public class ControlSpark : MonoBehaviour {

	public float lifetime = 3.0f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Counts scaled time, so a timeScale of 0 holds the effect.
		lifetime -= Time.deltaTime;
		if (lifetime <= 0f)
		{
			Destroy(gameObject);
		}
	}
}
