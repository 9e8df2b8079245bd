/*
 * Turns track trigger zones into animator commands for the enemy. Each zone's object name picks
 * the action when a collider tagged EnemyHips enters it: a strafe that also steps
 * EnemyControl.way, a jump variant, a slide or a roof jump. Exiting the zone clears that action's
 * bool, and ResetState clears all of them shortly after either event. The animator is looked up by
 * the Enemy tag in Awake and Start, and again on trigger if none was found yet.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour {

	private Animator animator; 
	private AnimatorStateInfo stateInfo;
	GameObject enemy;
	
	void Awake() {
		if (GameObject.FindGameObjectWithTag("Enemy") != null) {
			enemy = GameObject.FindGameObjectWithTag("Enemy");
			if (enemy.GetComponentInParent<Animator>() != null) {
				animator = enemy.GetComponentInParent<Animator>();
				// 0.5 is the resting slide blend; the ctrl_Slide zone sets it to 0.
				animator.SetFloat("Select_slide", 0.5f);
			}
		}
	}

	// Use this for initialization
	void Start () {
		if (GameObject.FindGameObjectWithTag("Enemy") != null) {
			enemy = GameObject.FindGameObjectWithTag("Enemy");
			if (enemy.GetComponentInParent<Animator>() != null) {
				animator = enemy.GetComponentInParent<Animator>();
				animator.SetFloat("Select_slide", 0.5f);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "EnemyHips")
		{
			// Covers the case where the Enemy-tagged object did not exist yet when Awake and Start
			// ran.
			if (animator == null) {
				enemy = GameObject.FindGameObjectWithTag("Enemy");
				if (enemy.GetComponentInParent<Animator>() != null) {
					animator = enemy.GetComponentInParent<Animator>();
					animator.SetFloat("Select_slide", 0.5f);
				}
			}

			switch (gameObject.name) {
			case "ctrl_Left":
				// The bounds keep way within 1 to 3, so a left zone in the leftmost lane starts no
				// strafe.
				if (EnemyControl.way > 1) {
					animator.SetBool ("strLeft", true);
					EnemyControl.way--;
				}
				break;
			case "ctrl_Right":
				if (EnemyControl.way < 3) {
					animator.SetBool ("strRight", true);
					EnemyControl.way++;
				}
				break;
			case "ctrl_Jump":
				// Select picks the jump variant: 0 here and 0.5 for ctrl_Jump2.
				animator.SetFloat ("Select", 0.0f);
				animator.SetBool ("Jump", true);
				break;
			case "ctrl_Slide":
				animator.SetFloat ("Select_slide", 0.0f);
				animator.SetBool ("Slide", true);
				break;
			case "ctrl_Roof":
				animator.SetBool ("roof", true);
				animator.SetBool ("Jump", true);
				break;
			case "ctrl_Jump2":
				animator.SetFloat ("Select", 0.5f);
				animator.SetBool ("Jump", true);
				break;
			}
			// Each enter and each exit schedules its own ResetState, so all five bools clear 0.2 s
			// later even while the hips are still inside the zone.
			Invoke("ResetState", 0.2f);
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "EnemyHips")
		{
			switch (gameObject.name) {
			case "ctrl_Left":
				animator.SetBool ("strLeft", false);
				break;
			case "ctrl_Right":
				animator.SetBool ("strRight", false);
				break;
			case "ctrl_Jump":
				animator.SetBool ("Jump", false);
				break;
			case "ctrl_Slide":
				animator.SetBool ("Slide", false);
				break;
			case "ctrl_Roof":
				animator.SetBool ("roof", false);
				animator.SetBool ("Jump", false);
				break;
			case "ctrl_Jump2":
				animator.SetBool ("Jump", false);
				break;
			}
			Invoke("ResetState", 0.2f);
		}
	}

	void ResetState()
	{
		animator.SetBool("strLeft", false);
		animator.SetBool ("strRight", false);
		animator.SetBool ("Jump", false);
		animator.SetBool ("Slide", false);
		animator.SetBool ("roof", false);
	}

}
