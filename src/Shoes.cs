/*
 * At start, forces the saved Shoes_Class to 1 on level 0, then caches both shoe preferences in
 * public static fields and keeps the shared animator.
 */
using UnityEngine;

public class Shoes : MonoBehaviour {
	private Animator animator;

	public static float Shoes_Speed;
	public static float Shoes_Class;
	private float koef = 0.0001f;

	void Awake () {
	}

	void Start () {
		if (GAME_CONTROLLER.Level == 0) { 
			PlayerPrefs.SetFloat ("Shoes_Class", 1); 
		}
		Shoes_Speed = PlayerPrefs.GetFloat("Shoes_Speed");
		Shoes_Class = PlayerPrefs.GetFloat("Shoes_Class");
		animator = NewBehaviourScript.animator;
	}

	void Update () {
	}

	void FixedUpdate () {
	}
}
