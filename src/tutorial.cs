/*
 * Slows the game when the hero touches a trigger tagged "fall" inside a tutorial zone named Left,
 * Right, Up or Down, and shows the matching hand hint. While the hero is inside, the time scale
 * shrinks every frame. Once NewBehaviourScript.tutorMove equals the zone's name, the hero makes
 * that move, time returns to normal, the hints hide, and clearing slowOn keeps the zone from
 * firing again. Half a second later, Reset clears the matching animator flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class tutorial : MonoBehaviour {
	[Header("Direction Hands")]
	public GameObject Left;
	public GameObject Right;
	public GameObject Up;
	public GameObject Down;
	public GameObject currentBlock;
	
	private string state;
	private bool inside;
	private bool slowOn;
	private bool forward;
	private NewBehaviourScript hero;
	private Animator animator;
	public bool roof;

	
	static Dictionary<string, int> hw;
	
	static Dictionary<string, int> hx;
	
	static Dictionary<string, int> hy;
	
	
	void Start () {
		animator = NewBehaviourScript.animator;
		hero = NewBehaviourScript.animator.gameObject.GetComponent<NewBehaviourScript>();
		inside = false;
		slowOn = true;
		forward = true;
	}
	
	/// <summary>
	/// Saves tutorial completion under the "tutorial" key and stops the hero's pending direction.
	/// </summary>
	void TutorialDone()
	{
		PlayerPrefs.SetInt("tutorial", 1);
		NewBehaviourScript.instance.direction = NewBehaviourScript.Direction.None;
		hero.tutorial = 1;
	}
	
	
	void Update () {
		if (inside && slowOn)
		{
			// Compounds every frame: 1 becomes 0.7, then 0.49, and so on. It keeps shrinking until
			// the matching move clears inside.
			Time.timeScale = Time.timeScale * 0.7f;
		}

		// The zone's own object name is compared, so each zone must be named exactly Left, Right,
		// Up or Down.
		if (name == NewBehaviourScript.tutorMove && inside && Time.timeScale < 0.9f)
		{
			switch (name)
			{
			case "Left":
				hero.Left ();
				break;
			case "Right":
				hero.Right ();
				break;
			case "Up":
				// On a roof zone, Up also finishes the tutorial one second later. Invoke uses
				// scaled time, which has just been set back to 1.
				if( roof)
				{
					Invoke ("TutorialDone", 1f);
				}
				NewBehaviourScript.willJump = true;
				break;
			case "Down":
				hero.Down();
				break;
			}
			
			hero.ResetMob();
			NewBehaviourScript.tutorMove = string.Empty;
			Time.timeScale = 1f;
			// Keeps the physics step tied to the time scale; at scale 1 it is 0.02 seconds.
			Time.fixedDeltaTime = 0.02f * Time.timeScale;
			Left.SetActive(false);
			Right.SetActive(false);
			Up.SetActive(false);
			Down.SetActive(false);
			inside = false;
			slowOn = false;
			forward = false;
			// Reset runs 0.5 seconds later to clear the animator flag that the move set.
			Invoke ("Reset", 0.5f);
			print ("WAY = " + NewBehaviourScript.way);
			
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Fires only at normal speed, only once per zone, and only if the hero is not already
		// inside. Clearing tutorMove stops earlier input from completing the move at once.
		if (other.tag == "fall" && Time.timeScale > 0.9f && !inside && slowOn)
		{
			hero.ResetMob();
			NewBehaviourScript.tutorMove = string.Empty;	
			
			inside = true;
			switch (name)
			{
			case "Left":
				// Rewinds the hint tweens so the animation plays from the start every time the
				// hint appears.
				Left.GetComponent<TweenPosition>().ResetToBeginning();
				Left.GetComponent<TweenAlpha>().ResetToBeginning();
				Left.SetActive(true);
				Right.SetActive(false);
				Up.SetActive(false);
				Down.SetActive(false);
				break;
			case "Right":
				Right.GetComponent<TweenPosition>().ResetToBeginning();
				Right.GetComponent<TweenAlpha>().ResetToBeginning();
				Left.SetActive(false);
				Right.SetActive(true);
				Up.SetActive(false);
				Down.SetActive(false);
				break;
			case "Up":
				// Up zones also pass their block to NewBehaviourScript, and on a roof they set the
				// animator's "roof" flag.
				NewBehaviourScript.currentblock = currentBlock;
				print ("CurrentBlock - " + NewBehaviourScript.currentblock.name );
				if( roof)
				{
					animator.SetBool ("roof", true);
				}
				Up.GetComponent<TweenPosition>().ResetToBeginning();
				Up.GetComponent<TweenAlpha>().ResetToBeginning();
				Left.SetActive(false);
				Right.SetActive(false);
				Up.SetActive(true);
				Down.SetActive(false);
				break;
			case "Down":
				Down.GetComponent<TweenPosition>().ResetToBeginning();
				Down.GetComponent<TweenAlpha>().ResetToBeginning();
				Left.SetActive(false);
				Right.SetActive(false);
				Up.SetActive(false);
				Down.SetActive(true);
				break;
			}
		}
		
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.tag == "fall")
		{
			
			if (!slowOn)
			{
			}
		}
	}
	
	void Reset()
	{
		switch (name)
		{
		case "Left":
			animator.SetBool ("strLeft", false);
			break;
		case "Right":
			animator.SetBool ("strRight", false);
			break;
		case "Up":
			animator.SetBool ("Jump", false);
			break;
		case "Down":
			animator.SetBool ("Slide", false);
			break;
		}
	}
}
