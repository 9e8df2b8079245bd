/*
 * Detects the player hitting an obstacle and puts the player into the dead state that
 * CollideControl respawns from. On hitting an object tagged Block or metal while not already dead,
 * it plays pain and impact sounds. DeathHero then counts the death, freezes the animator and body
 * and, in Story or Runners mode, saves the enemy's position for Respawn.
 */
using UnityEngine;

public class Collisions : MonoBehaviour {

	private Animator animator;
	private AnimatorStateInfo stateInfo;
	public GameObject rigtransform;
	public Collider bone;
	private GameObject Enemy;
	public static Vector3 enemyZ_respawn;
	private bool female;
	
	void Start () {
		Enemy = GameObject.FindGameObjectWithTag("Enemy");
		animator = NewBehaviourScript.animator;
		GameObject playerAnimator = GameObject.FindGameObjectWithTag("PlayerAnimator");
		if (playerAnimator.GetComponent<NewBehaviourScript>() != null) {
			female = playerAnimator.GetComponent<NewBehaviourScript>().Female;
		}
	}

	private void OnCollisionEnter(Collision other)
	{	
		if (other.gameObject.tag == "Block" || other.gameObject.tag == "metal")
		{
			if (!CollideControl.death)
			{
				// Sounds are skipped once the menu shows a win, but the death below still happens.
				if (NGameMenu.Instance.State != NGameMenu.NGameMenuState.Win)
				{
					if (!female)
					{
						// Random.Range with integer bounds excludes the upper one, so the clip
						// suffix runs from 1 to 10.
						SoundPlayer.Instance.Play("pain" + Random.Range(1, 11), 1f);
					}
					else
					{
						SoundPlayer.Instance.Play("female_pain" + Random.Range(1, 11), 1f);
					}
					if (other.gameObject.tag == "Block")
						SoundPlayer.Instance.Play("punch wall", 1.5f);
					if (other.gameObject.tag == "metal")
						SoundPlayer.Instance.Play("new_metal_hit", 0.7f);
				}

				DeathHero();
			}

		}
	}

	public void DeathHero()
	{
		GAME_CONTROLLER.heartCount++;
		CollideControl.death = true;
		animator.SetBool("Jump",false);
		animator.SetBool("Slide",false);
		animator.SetBool("JumpUp", false);
		animator.SetBool("JumpDown", false);
		animator.enabled = false;
		animator.gameObject.GetComponent<Rigidbody>().isKinematic = true;

		if (Enemy != null)
		{
			if (GAME_CONTROLLER.GameMode == "Story" ||  
				GAME_CONTROLLER.GameMode == "Runners")
			{
				if (GAME_CONTROLLER.GameType == 0)
				{
					enemyZ_respawn = Enemy.transform.position;
				}

				if (GAME_CONTROLLER.GameType == GAME_CONTROLLER.VERSUS)
				{
					enemyZ_respawn = Enemy.transform.position;
				}
			}
		}
	}
}
