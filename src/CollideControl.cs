/*
 * Handles the player's respawn after a death and tracks which animation move is active.
 * Collisions.DeathHero sets the shared static death flag and saves the enemy's position. Update
 * here then waits for a space press or click and calls Respawn. Respawn restores the animator and
 * physics, moves the player back, clears the move bools and, in Story or Runners mode, places the
 * enemy again from that saved position.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class CollideControl : MonoBehaviour
{

	private AnimatorStateInfo stateInfo;
	private Animator animator;
	/// <summary>
	/// Shared with Collisions, which sets it true on a hit; Respawn clears it, so respawn input is
	/// only acted on between the two.
	/// </summary>
	public static bool death;
	public static float deathpoint;
	public GameObject rigtransform;

	private bool jumpflag, slideflag, runflag;
	private GameObject liveProjector;
	private GameObject Enemy;
	private Transform wall;
	private GameObject energyPanel;

	void Start()
	{
		energyPanel = GameObject.FindGameObjectWithTag("EnergySlider");
		Enemy = GameObject.FindGameObjectWithTag("Enemy");
		liveProjector = GameObject.FindGameObjectWithTag("LiveProjector");

		if (GAME_CONTROLLER.GameMode == "Ragdoll")
		{
			// The wall is only looked up in Ragdoll mode, and Respawn only moves it in that same
			// mode.
			wall = GameObject.FindGameObjectWithTag("wall").transform; 
		}

		animator = NewBehaviourScript.animator;

		death = false;
		// Respawn puts the player at z = deathpoint - 8, so with this start value the player
		// returns to z 8.
		deathpoint = 16;
	}

	void FixedUpdate()
	{
		stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		FlagsCheck();
	}

	void Update()
	{
		ResetAfterDeath();
	}

	void FlagsCheck()
	{
		if (stateInfo.IsName("Jump")) jumpflag = true;

		if (jumpflag) { }

		if (animator.GetBool("Jump") == true && slideflag) { }

		if (runflag) { }

		if (stateInfo.IsName("Jump_up")) { }

		if (stateInfo.IsName("Jump_down")) { }
	}

	void ResetAfterDeath()
	{
		// Respawn is offered only while dead, while the heart counter (raised by one per death in
		// Collisions) is not 3, and while the menu is not showing a loss.
		if (death && GAME_CONTROLLER.heartCount != 3 && NGameMenu.Instance.State != NGameMenu.NGameMenuState.Loss)
		{
			if (GAME_CONTROLLER.GameMode != "Ragdoll")
			{
				if (Input.GetKeyDown("space") || Input.GetMouseButtonUp(0))
				{
					Respawn();
				}
			}
			else if (Input.GetKeyDown("space") || Input.GetMouseButtonUp(0))
			{
				// In Ragdoll mode a press is ignored until GenerateRagdoll signals readiness, and
				// clearing the flag afterwards lets each signal allow one respawn.
				if (GenerateRagdoll.readyRespawn)
				{
					Respawn();
					GenerateRagdoll.readyRespawn = false;
				}
			}
		}
	}

	public void Respawn()
	{
		gameObject.GetComponent<NewBehaviourScript>().ResetMob();
		// Undoes DeathHero, which made the body kinematic and disabled the animator.
		gameObject.GetComponent<Rigidbody>().isKinematic = false;
		gameObject.GetComponent<Rigidbody>().useGravity = false;
		animator.enabled = true;
		animator.Play("start");

		death = false;

		if (GAME_CONTROLLER.GameMode == "Story" ||
			GAME_CONTROLLER.GameMode == "Runners")
		{
			if (GAME_CONTROLLER.GameType == 0)
			{
				transform.position = new Vector3(transform.position.x, NewBehaviourScript.level,
					deathpoint - 8);
			}

			if (GAME_CONTROLLER.GameType == GAME_CONTROLLER.VERSUS)
			{
				transform.position = new Vector3(transform.position.x, NewBehaviourScript.level,
					deathpoint - 8);
			}
		}

		if (GAME_CONTROLLER.GameMode == "Ragdoll")
		{
			transform.position = new Vector3(transform.position.x, NewBehaviourScript.level,
				deathpoint - 8);
		}

		animator.SetBool("Jump", false);
		animator.SetBool("Slide", false);
		animator.SetBool("strLeft", false);
		animator.SetBool("strRight", false);
		animator.SetBool("roof", false);

		NewBehaviourScript.flag = true;
		runflag = true;
		jumpzone.mayJumpUp = false;

		if (liveProjector != null)
		{
			liveProjector.SetActive(true);
		}

		NewBehaviourScript.ForwardPerc = NewBehaviourScript._buf_ForwardPerc;

		if (Enemy != null)
		{
			if (GAME_CONTROLLER.GameMode == "Story" ||
				GAME_CONTROLLER.GameMode == "Runners")
			{
				if (GAME_CONTROLLER.GameType == 0)
				{
					// The enemy is placed relative to the position saved at death. If it is more
					// than 18 ahead of the player it is pulled back 8, if it is more than 9 behind
					// it goes 1 behind the player, and otherwise it is kept. For example, with the
					// player at z 8 and the enemy at 30, 30 > 26, so the saved z drops by 8.
					if (Enemy.transform.position.z > transform.position.z + 18)
					{
						Collisions.enemyZ_respawn.z -= 8;
					}
					else if (Enemy.transform.position.z < transform.position.z - 9)
					{
						Collisions.enemyZ_respawn.z = transform.position.z - 1;
					}
					else
					{
						Collisions.enemyZ_respawn.z = Collisions.enemyZ_respawn.z;
					}

					if (EnemyControl.dist > GAME_CONTROLLER.Distance)
					{
						Enemy.GetComponent<Animator>().SetBool("End", false);
					}

					Enemy.transform.position = Collisions.enemyZ_respawn;
					Enemy.GetComponent<Animator>().Play("start");
				}

				if (GAME_CONTROLLER.GameType == GAME_CONTROLLER.VERSUS)
				{
					if (Enemy.transform.position.z > transform.position.z + 18)
					{
						// Versus uses the same bands but pulls a far-ahead enemy back by only 1.
						Collisions.enemyZ_respawn.z -= 1;
					}
					else if (Enemy.transform.position.z < transform.position.z - 9)
					{
						Collisions.enemyZ_respawn.z = transform.position.z - 1;
					}
					else
					{
						Collisions.enemyZ_respawn.z = Collisions.enemyZ_respawn.z;
					}

					if (EnemyControl.dist > GAME_CONTROLLER.Distance)
					{
						Enemy.GetComponent<Animator>().SetBool("End", false);
					}

					Enemy.transform.position = Collisions.enemyZ_respawn;
					Enemy.GetComponent<Animator>().Play("start");
				}
			}
		}

		if (GAME_CONTROLLER.GameMode == "Ragdoll")
		{
			wall.position = wall.GetComponent<MoveWallCollider>().startPos;
		}
	}

	void ColOn()
	{
		if (stateInfo.IsName("Jump"))
		{
			jumpflag = true;
			slideflag = false;
			runflag = false;
		}

		if (stateInfo.IsName("Slide"))
		{
			jumpflag = false;
			slideflag = true;
			runflag = false;
		}

		if (stateInfo.IsName("JumpRoof"))
		{
			jumpflag = true;
			slideflag = false;
			runflag = false;
		}

		if (stateInfo.IsName("Jump_up"))
		{
			jumpflag = false;
			slideflag = false;
			runflag = false;
		}
	}

	void ColOff()
	{
		jumpflag = false;
		slideflag = false;
		runflag = true;
		animator.SetBool("Slide", false);
		animator.SetBool("Jump", false);
	}

	public bool V3Equal(Vector3 a, Vector3 b)
	{
		// Compares squared distance, so points closer than about 0.032 units count as equal.
		return Vector3.SqrMagnitude(a - b) < 0.001;
	}


	void ColliderUp()
	{
	}

	void ColliderDown()
	{
	}

	private void ChangeEnergyValueAtPanel()
	{
		if (energyPanel)
		{
			// Shows the remaining energy as maxEnergy minus the stored Energy count. The label
			// turns red once at most one is left; for example, maxEnergy 5 with Energy 4 shows 1
			// in red.
			energyPanel.GetComponent<EnergyMenuPanel>().energyLabel.text =
				string.Empty + (LevelSelect.maxEnergy - PlayerPrefs.GetInt("Energy"));

			if (PlayerPrefs.GetInt("Energy") < LevelSelect.maxEnergy - 1)
			{
				energyPanel.GetComponent<EnergyMenuPanel>().energyLabel.color = Color.white;
			}
			else
			{
				energyPanel.GetComponent<EnergyMenuPanel>().energyLabel.color = Color.red;
			}
		}
	}
}
