using UnityEngine;

public class CorrectScale : MonoBehaviour
{
	private Vector3 scale;
	
	// Use this for initialization
	void Start ()
	{
		Correct();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void Correct()
	{
		scale = transform.localScale;
		
		// Aspects under 1.7, narrower than about 16:9, shrink to 70%; this is checked once, at
		// Start.
		if (Camera.main.aspect < 1.7f)
		{
		transform.localScale = scale * 0.7f;
		}
	}
}
