using UnityEngine;

public class MoveTunnel : MonoBehaviour
{
	float coef;
	// Use this for initialization
	void Start ()
	{
		// Levels below 6 use 15, 6 to 12 use 20, above 12 use 25.
		if (GAME_CONTROLLER.Level < 6) {
			coef = -15f;
		} else if (GAME_CONTROLLER.Level > 12) {
			coef = -25f;
		} else {
			coef = -20f;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// Coef is negative, so the tunnel moves along local up.
		transform.Translate (Vector3.down * Time.deltaTime * coef);
	}
}
