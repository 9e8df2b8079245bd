/*
 * Drives a lane-based runner hero. Each frame, outside the tutorial, keyboard, touch-swipe and
 * mouse-drag input set the four mob request flags. The control methods turn those flags into
 * Animator bools and changes to the way lane index, and WayAnchor eases X toward the chosen lane.
 * Each physics step moves the body forward, derives dist from the Z travelled, and in Story mode
 * decides win or lose, scheduling Win or Lose with Invoke. Most run state is static (flag, strafe,
 * way, dist, Scores), is shared with classes such as CollideControl, EnemyControl and
 * GAME_CONTROLLER, and is reset in Start.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {
	/// <summary>
	/// Static, so other scripts reach the hero's Animator without a reference. Awake assigns it, so
	/// the most recently awoken instance wins.
	/// </summary>
	public static Animator animator;
	
	/// <summary>
	/// Refreshed at the top of Update and again in Effect. The control methods branch on its state
	/// name ("Run", "StrafeLeft", "StrafeRight", "start").
	/// </summary>
	private AnimatorStateInfo stateInfo;
	
	[Header("Is your Hero female?")]
	public bool Female;	
	
	public static int Scores;
	/// <summary>
	/// Lane index from 1 to 3, with 2 the middle lane. WayAnchor maps 1, 2 and 3 to X -1.4, 0 and
	/// 1.4. Left and Right do not clamp it, so their callers check way&gt;1 or way&lt;3 first.
	/// </summary>
	public static int way;
	public static bool lerp;
	private Vector3 cur;
	/// <summary>
	/// Base Y used for the start position. JumpUpEnd and JumpDownEnd shift it by height, so 0.064
	/// becomes 2.435 after one JumpUpEnd.
	/// </summary>
	public static float level;
	public static bool roofJump;
	private float smooth;
	private float height;
	
	private float start_pos;
	private float start_pos_tut;
	
	[Header("Other")]
	public bool dblStrafe;
	/// <summary>
	/// Cleared by Up, Down and FlagOff while a jump or slide plays. Lane changes and swipes need it
	/// true, so input is blocked until FlagOn or ifDeath sets it back.
	/// </summary>
	public static bool flag;
	public bool flag_clone;
	/// <summary>
	/// Set by Left and Right until StrafeOff. While true, another single strafe from Run is refused
	/// and WayAnchor pauses unless dblStrafe is set.
	/// </summary>
	public static bool strafe;
	/// <summary>
	/// Latch for one run. Every Win/Lose scheduling branch checks it first and then sets it.
	/// </summary>
	private bool resultDecided;
	
	private float startX;
	private float nowX;
	private float startY;
	private float nowY;
	private float difX;
	private float difY;
	private bool calculate;
	
	/// <summary>
	/// Mouse-drag distance in pixels, on either axis, that SwipeDetect needs before it registers a
	/// move.
	/// </summary>
	public float Sens = 45f;
	
	private Vector2 fingerStartPos = Vector2.zero;
	/// <summary>
	/// A touch counts as a swipe only if it travels more than 50 pixels in under 0.5 seconds
	/// between Began and Ended.
	/// </summary>
	private float minSwipeDist = 50f;
	private float maxSwipeTime = 0.5f;
	
	/// <summary>
	/// Pending move requests. Input sets them, and they are cleared when Left, Right, Up or Down
	/// consumes them, when a lane change is refused, or by ResetMob.
	/// </summary>
	public bool mobR;
	public bool mobL;
	public bool mobU;
	public bool mobD;

	/// <summary>
	/// Whole units of Z travelled past start_pos, truncated by ShowDistance.
	/// </summary>
	public static int dist;
	/// <summary>
	/// Base forward speed. Start sets it to 3, and PlayerAcceleration adds shoe and Runners bonuses
	/// on top.
	/// </summary>
	public static float ForwardPerc;
	public static float _buf_ForwardPerc;
	
	private float levelDistance;
	

	private GameObject Enemy;
	
	private bool canvas;
	
	private UILabel label;
	private UILabel bonus;
	/// <summary>
	/// Score value of the last jump or slide: 100, 200 or 300 by animation variant, forced to 1 in
	/// Runners mode.
	/// </summary>
	public static int bonusScore;
	public static int phraseCount;
	public static int bonusCoin;
	private UILabel coins;
	/// <summary>
	/// Next dist threshold for a coin award. It starts at 50 and grows by 50 after each award.
	/// </summary>
	private int stepCoin;
	
	public TrailRenderer trail;
	public TrailRenderer trail2;
	public ParticleSystem particle;
	public Color partColor;
	
	private bool action_jump;
	private bool action_slide;
	
	public static bool action;
	
	private Vector3 camPos;
	
	public static bool warning;
	
	public enum Direction {Left=0, Right, Up, Down, None};
	public Direction direction;
	public Direction old_direction;
	
	
	public static NewBehaviourScript instance;
	
	private float fingerStartTime;
	private bool isSwipe;	
	
	private NGameMenu.NGameMenuState oldState;
	
	public static string tutorMove;
	
	public static GameObject currentblock;
	
	/// <summary>
	/// Other code sets currentblock, willJump and rotatedBlock. AlternateJumpHelper consumes them
	/// to trigger one automatic jump.
	/// </summary>
	public static bool willJump;
	public static bool rotatedBlock;

    Rigidbody body;
    Transform cachedTransform;
    Vector3 bodyMove;
    GAME_CONTROLLER MainController;

    /// <summary>
    /// Extra speed in Runners mode, equal to dist*0.005 and capped at 5.
    /// </summary>
    float runnersPerc;

    public static int oldScores;
	
	public static float helpJumpDistance;

	public int tutorial;
	
	void Awake()
	{
        // Caches references that Start and the per-step methods rely on. oldScores keeps the
        // stored record as it stood before this run.
        cachedTransform = transform;
        MainController = GameObject.FindGameObjectWithTag("Main").GetComponent<GAME_CONTROLLER>();
		animator = GetComponent<Animator>();
		instance = this;
		oldScores = PlayerPrefs.GetInt("Record");
	}
	
	/// <summary>
	/// Statics outlive a scene load in Unity, so every shared run flag is reset here before the run
	/// starts.
	/// </summary>
	void Start()
	{
		energyPanel = GameObject.FindGameObjectWithTag("EnergySlider");
		
		
		tutorial = PlayerPrefs.GetInt("tutorial");


        runnersPerc = 0f;

		body = GetComponent<Rigidbody>();

        vForward = Vector3.forward;


		willJump = false;
		currentblock = null;

        rotatedBlock = false;
		
		warning = false;


		
		action = false;
		
		// action_jump and action_slide set to true suppress the slow-motion camera shot. In Arcade
		// or Ragdoll they start true, so there is no shot. Otherwise the first qualifying jump and
		// slide each get one, and RestoreJ or RestoreS then sets the flag back to true.
		if(GAME_CONTROLLER.GameType!=GAME_CONTROLLER.ARCADE&&GAME_CONTROLLER.GameMode!="Ragdoll")
		{
			action_jump=false;
			action_slide=false;
		}
		else
		{
			action_jump=true;
			action_slide=true;
		}
		
		EffectSettings();
		
		
		
		// Drops any pending Invoke on this behaviour (Win, Lose, RestoreJ, RestoreS) left from
		// earlier.
		CancelInvoke();
		dist = 0;
		// The UI labels exist only in some scenes. Without "timer", label, bonus and coins stay
		// null, and ProgressCheck writes to them.
		if(GameObject.Find("timer")!=null)
		{
			label = GameObject.Find("timer").GetComponent<UILabel>();
			bonus = GameObject.Find("bonus").GetComponent<UILabel>();
			coins = GameObject.Find("TimerCoinBonus").GetComponent<UILabel>();
		}
		
		Enemy = GameObject.FindGameObjectWithTag("Enemy");
		
		if(Enemy!=null)
		{
			EnemyTransform = Enemy.transform;
		}
		
		Scores=0;
		bonusScore=100;
		bonusCoin = 0;
		stepCoin = 50;
		canvas=false;
		
		way=2;
		lerp=true;
		level=0.064f;
		height = 2.371f;
		smooth =20;
		flag=true;
		strafe=false;
		dblStrafe=false ;
		roofJump=false;
		
		levelDistance = GAME_CONTROLLER.Distance;
		
		
		
		// The Versus race starts with the hero animating at 0.3 speed instead of 1.
		if(GAME_CONTROLLER.GameType!=GAME_CONTROLLER.VERSUS)
		{
			animator.speed=1;
		}
		else
		{
			animator.speed=0.3f;
		}
	
		animator.SetBool("start", true);
		
		
		animator.SetFloat("Select", PlayerPrefs.GetFloat("Select"));
		// Arcade and Runners always use slide variant 0, so their slides score 100 and never
		// trigger slow motion.
		if(GAME_CONTROLLER.GameType==GAME_CONTROLLER.ARCADE ||GAME_CONTROLLER.GameMode=="Runners" )
			animator.SetFloat("Select_slide", 0);
		else
			animator.SetFloat("Select_slide", PlayerPrefs.GetFloat("Select_slide"));	
		
		ForwardPerc=3;
		_buf_ForwardPerc = ForwardPerc;
		
		// dist is measured from start_pos: -6 normally and -4 in Arcade.
		start_pos=-6;	
		if(GAME_CONTROLLER.GameType==GAME_CONTROLLER.ARCADE)
			start_pos = -4;	
		
		start_pos_tut=-132;	
		
		// A tutorial pref of 0 means the tutorial is not done. The hero then starts far back at Z
		// -132, and ShowDistance leaves dist at 0 until Z passes start_pos.
		if(PlayerPrefs.GetInt("tutorial")==0)
			transform.position = new Vector3(0, level, start_pos_tut);
		else
			transform.position = new Vector3(0, level, start_pos);
	}
	
	/// <summary>
	/// Order matters here. Input is read before oldState is stored, so a gesture is only accepted
	/// when the menu was running on both this frame and the last one. The frame a menu closes never
	/// triggers a move.
	/// </summary>
	void Update()
	{
        // Publishes the hero position to the shared HeroTransform every frame for other scripts.
        GAME_CONTROLLER.HeroTransform.position = transform.position;
        stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		AlternateJumpHelper();

       
		
		// Touch and mouse detection both run every frame. In the tutorial branch only tutorMove is
		// acted on, and the mob flags those detectors set are not consumed here.
		SwipeDetector();
		SwipeDetect();
        if (tutorial==0)
        {
            TutorialKeyboardControl();
        }
        else
        {
            KeyBoardControl();
            PlayerControl_LeftRight();
            PlayerControl_JumpSlide();
            PlayerControl_AfterStrafe();
        }
		
		oldState = NGameMenu.Instance.State;
		
		// Runs after the control methods, so a lane change made this frame starts easing at once.
		WayAnchor();
	}
	
	/// <summary>
	/// Fires one automatic jump for the block in currentblock. Unrotated: it jumps once the hero is
	/// at least 2.1 past the block, e.g. block Z 10 and hero Z 12.2 gives 2.2. Rotated: it jumps
	/// once the block is ahead by 5.9 or less, e.g. 20 - 14.5 = 5.5. Clearing willJump and
	/// currentblock stops it from repeating.
	/// </summary>
	void AlternateJumpHelper()
	{
		if(currentblock!=null && willJump)
		{
			if(rotatedBlock==false)
			{
				if(currentblock.transform.position.z<transform.position.z)
				{
					if(transform.position.z - currentblock.transform.position.z >=2.1f)
					{
						Up();
						willJump=false;
						currentblock=null;
					}
				} 
				else {}
			}
			else
			{
				if(currentblock.transform.position.z>transform.position.z)
				{
					if(currentblock.transform.position.z - transform.position.z <=5.9f)
					{

						Up();
						rotatedBlock =false;
						willJump=false;
						currentblock=null;
					}
				} 
				else {}
			}
		}
        else {}
	}
	
	/// <summary>
	/// On death, drops any queued move requests.
	/// </summary>
	void ResetMob2()
	{
		if(CollideControl.death)
		{
			mobD=false;
			mobU=false;
			mobR=false;
			mobL=false;
		}
	}
	
	/// <summary>
	/// Each frame while dead, restores normal time scale where applicable, ends the action camera
	/// and disables further slow-motion shots.
	/// </summary>
	void LateUpdate()
	{
		if (CollideControl.death)
		{
			RestoreJ();
			RestoreS();
		}
	}
	
	/// <summary>
	/// ProgressCheck runs before ShowDistance, so it sees the dist from the previous physics step.
	/// </summary>
	void FixedUpdate()
	{
        PlayerAcceleration();	
		ProgressCheck();
		ShowDistance();
		ifDeath();
		flag_clone=flag;
		Effect();
		// While a slow-motion shot is active, the camera follows the hero every physics step.
		if(action)
			ActionJump();
            
    }
	
	/// <summary>
	/// Trails and particles show only in plain running. They stop during Jump, JumpRoof, start and
	/// End_Run, and on death. Components nulled by EffectSettings are skipped through the null
	/// checks.
	/// </summary>
	void Effect()
	{
		stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		if(!(stateInfo.IsName("Jump") || stateInfo.IsName("JumpRoof") || stateInfo.IsName("start") || stateInfo.IsName("End_Run") || (CollideControl.death)))
		{
			if(particle!=null){
				particle.Play();
			}
			
			if(trail!=null)
				trail.enabled=true;
			if(trail2!=null)
				trail2.enabled=true;
		}
		else
		{
			if(particle!=null){
				particle.Stop();
			}	
			
			if(trail!=null)
				trail.enabled=false;
			if(trail2!=null)
				trail2.enabled=false;
		}
		
	}
	
	/// <summary>
	/// Shoe class is stored as a float and truncated. 0 removes every effect. 1 keeps only the
	/// particles, in cyan. 2 keeps trail and cyan particles. 3 keeps trail2 and particles in
	/// partColor. Any other value leaves all three as assigned. The references each case touches
	/// must be set in the inspector.
	/// </summary>
	void EffectSettings()
	{
		switch ((int)PlayerPrefs.GetFloat("Shoes_Class"))
		{
			case 0:	
			trail.enabled=false;
			trail=null;
			trail2.enabled=false;
			trail2=null;
			particle=null;
				break;
			case 1:	
			trail.enabled=false;
			trail=null;
			trail2.enabled=false;
			trail2=null;
			particle.startColor=Color.cyan;
				break;
			case 2:	
				trail2.enabled=false;
				trail2=null;
			particle.startColor=Color.cyan;
				break;
			case 3:	
				trail.enabled=false;
				trail=null;
			particle.startColor=partColor;
				break;
		}
	}
	
	
	

	
	/// <summary>
	/// Raises the base Y by one storey height, 2.371.
	/// </summary>
	void JumpUpEnd()
	{
		lerp=true;
		level+=height;
	}
	
	void JumpDownEnd()
	{
		lerp=true;
		level-=height;
	}
	
	void FlagOff()
	{
		flag=false;
		lerp=false;
	}
	
	/// <summary>
	/// Besides re-enabling input, clears the "roof" bool that blocks slow-motion shots.
	/// </summary>
	void FlagOn()
	{
		flag=true;
		lerp=true;
		animator.SetBool("roof", false);
	}
	
	void StrafeOn()
	{
		strafe=true;
	}
	
	void StrafeOff()
	{
		strafe=false;
	}
	
	void SoundJump()
	{
		SoundPlayer.Instance.Play("jump1", 1f);
	}
	
	void SoundSalto()
	{
		SoundPlayer.Instance.Play("jump somersault", 1f);
	}
	
	void SoundStep1()
	{
		// Random.Range with int bounds excludes the upper bound, so rand is 0 to 3 and exactly one
		// of the four step clips plays.
		int rand = Random.Range(0, 4);
		
		if(rand==0)
		{
			SoundPlayer.Instance.Play("step1", 0.6f);
		}
		
		if(rand==1)
		{
			SoundPlayer.Instance.Play("step2", 0.6f);
		}
		
		if(rand==2)
		{
			SoundPlayer.Instance.Play("step3", 0.6f);
		}
		
		if(rand==3)
		{
			SoundPlayer.Instance.Play("step4", 0.6f);
		}
		
	}
		
	void SoundStep2()
	{
		// Same selection as SoundStep1: one of four step clips at volume 0.6.
		int rand = Random.Range(0, 4);
		
		if(rand==0)
		{
			SoundPlayer.Instance.Play("step1", 0.6f);
		}
		
		if(rand==1)
		{
			SoundPlayer.Instance.Play("step2", 0.6f);
		}
		
		if(rand==2)
		{
			SoundPlayer.Instance.Play("step3", 0.6f);
		}
		
		if(rand==3)
		{
			SoundPlayer.Instance.Play("step4", 0.6f);
		}
	}
	
	void SoundWall()
	{
		SoundPlayer.Instance.Play("climb to the roof", 1f);
	}
	
	void SoundSlide1()
	{
		SoundPlayer.Instance.Play("slide1", 1f);
	}
	
	void SoundSlide2()
	{
		SoundPlayer.Instance.Play("slide2", 1f);
	}
	
	void SoundSlide3()
	{
		SoundPlayer.Instance.Play("slide3",1f);
	}
	
	void JumpConcrete()
	{
		SoundPlayer.Instance.Play("new_concrete_hit", 0.6f);
	}
	
	public bool V3Equal(Vector3 a, Vector3 b){
    // Squared distance below 0.001 means the points are within about 0.0316 units.
    return Vector3.SqrMagnitude(a - b) < 0.001;
	}
	
	public bool V2Equal(Vector2 a, Vector2 b){
    return Vector2.SqrMagnitude(a - b) < 0.001;
	}
	
	void slideoff()
	{
		animator.SetBool("Slide",false);
	}

    GameObject energyPanel;
    /// <summary>
    /// Unless energy was bought, raises the "Energy" pref by one, up to maxEnergy, and shows the
    /// remainder. With maxEnergy 5 and Energy 2, Energy becomes 3 and the label shows "2".
    /// </summary>
    void EnergyDown()
    {
        if (PlayerPrefs.GetInt("EnergyBought") != 1)
        {
            if (PlayerPrefs.GetInt("Energy") < LevelSelect.maxEnergy)
            {
                PlayerPrefs.SetInt("Energy", PlayerPrefs.GetInt("Energy") + 1);
            }

            if (energyPanel)
            {
                energyPanel.GetComponent<EnergyMenuPanel>().energyLabel.text = "" + (LevelSelect.maxEnergy - PlayerPrefs.GetInt("Energy"));
            }
        }
        else {}
    }
	
	
	/// <summary>
	/// Called every physics step. resultDecided makes sure Win or Lose is scheduled only once per run, and
	/// everything in this method runs only in Story mode.
	/// </summary>
	void ProgressCheck()
	{
        if(GAME_CONTROLLER.GameMode=="Story")
        {
		// Awards coins on each 50-unit step. At Level 3 that is 10 + 2*10 = 30 coins. Only one
		// award happens per physics step.
		if(dist>stepCoin)
		{
			bonusCoin+=10+(GAME_CONTROLLER.Level-1)*10;
			stepCoin+=50;
			coins.text = ""+bonusCoin;
		}

		if(GAME_CONTROLLER.GameType==GAME_CONTROLLER.VERSUS)
		{

                if(EnemyControl.animator!=null)
			    {
			             // The hero overtakes once its Z is at least one unit past the enemy's Z.
			             if(transform.position.z>=EnemyTransform.position.z+1 && !canvas && !resultDecided)
			             {
			             	animator.SetBool("End", true);	
						 	EnemyControl.animator.SetBool("End", true);	
						 	// whoisfirst is shared with the enemy side, so only the first to
						 	// finish gets the finish bonus of Level*200+100, e.g. 500 at Level 2.
						 	if(!GAME_CONTROLLER.whoisfirst)
						 	{
						 		GAME_CONTROLLER.whoisfirst = true;
						 		
								Scores+=GAME_CONTROLLER.Level*200+100;
								label.text = ""+Scores;
								label.GetComponent<TweenColor>().ResetToBeginning();
								label.GetComponent<TweenColor>().Play();
								label.GetComponent<TweenScale>().ResetToBeginning();
								label.GetComponent<TweenScale>().Play();
								label.GetComponent<TweenRotation>().ResetToBeginning();
								label.GetComponent<TweenRotation>().Play();
								
								bonus.enabled = true;
								bonus.text = "+"+(GAME_CONTROLLER.Level*200+100);
								
								if(Scores>EnemyControl.Scores)
									SoundPlayer.Instance.Play("that_was_amazing_rev", 1.0f);
							
								bonus.GetComponent<TweenAlpha>().ResetToBeginning();
								bonus.GetComponent<TweenAlpha>().PlayForward();
								bonus.GetComponent<TweenPosition>().ResetToBeginning();
								bonus.GetComponent<TweenPosition>().PlayForward();
						 	}
						 	
						 	// The result compares totals after the bonus. A tie counts as a loss.
						 	if(Scores>EnemyControl.Scores)
						 	{
						 			if(GAME_CONTROLLER.heartCount==0 && PlayerPrefs.GetInt("not die")!=1)
										MainController.Ach_notdie();
						 			
			             			Invoke("Win",2);	
			             			resultDecided=true;
						 	}
			             	else
			             		{
			             			Invoke("Lose",2);	
			             			resultDecided=true;
			             		}
			           }
			    }
			    
			// Reaching the level distance in Versus without overtaking counts as a loss.
			if(dist>levelDistance && !canvas && !resultDecided)
			{
				animator.SetBool("End", true);	
				Invoke("Lose",2);	
				resultDecided=true;
			}
			
			// Dying during the 2-second win delay cancels the win and clears resultDecided. The overtake
			// check can then fire again.
			if(CollideControl.death)
			{
				if(IsInvoking("Win"))
				{
					CancelInvoke("Win");
					animator.SetBool("End", false);	
					EnemyControl.animator.SetBool("End", false);	
					
					resultDecided=false;
				}
			}
		}
		else
		{
			// Outside Versus, the finish is reaching levelDistance. The finish bonus is applied
			// before the score comparison below.
			if(dist>levelDistance && !canvas && !resultDecided)
			{
				animator.SetBool("End", true);
                if (EnemyControl.animator != null)
                {
                    EnemyControl.animator.SetBool("End", true);
                }

				if(!GAME_CONTROLLER.whoisfirst)
			 	{
			 		GAME_CONTROLLER.whoisfirst = true;
			 		
					Scores+=GAME_CONTROLLER.Level*200+100;
					label.text = ""+Scores;
					label.GetComponent<TweenColor>().ResetToBeginning();
					label.GetComponent<TweenColor>().Play();
					label.GetComponent<TweenScale>().ResetToBeginning();
					label.GetComponent<TweenScale>().Play();
					label.GetComponent<TweenRotation>().ResetToBeginning();
					label.GetComponent<TweenRotation>().Play();
					
					bonus.enabled = true;
					bonus.text = "+"+(GAME_CONTROLLER.Level*200+100);
					
					if(Scores>EnemyControl.Scores)
						SoundPlayer.Instance.Play("that_was_amazing_rev", 1.0f);
					
					bonus.GetComponent<TweenAlpha>().ResetToBeginning();
					bonus.GetComponent<TweenAlpha>().PlayForward();
					bonus.GetComponent<TweenPosition>().ResetToBeginning();
					bonus.GetComponent<TweenPosition>().PlayForward();
			 	}

				
                // On the last level there is no Win call. The run slows to half speed and shows
                // the white overlay, so EnergyDown is called here directly.
                if (GAME_CONTROLLER.Level != LevelSelect.LevelsArray.Count)
                {
                    if (GAME_CONTROLLER.GameType != GAME_CONTROLLER.ARCADE)
                    {
                        if (Scores > EnemyControl.Scores)
                        {
                            if (GAME_CONTROLLER.heartCount == 0 && PlayerPrefs.GetInt("not die") != 1)
                                MainController.Ach_notdie();

                            Invoke("Win", 2);
                            resultDecided = true;
                        }
                        else
                        {
                            Invoke("Lose", 2);
                            resultDecided = true;
                        }
                    }
                    else
                    {
                        // Arcade wins on reaching the distance regardless of score.
                        if (GAME_CONTROLLER.heartCount == 0 && PlayerPrefs.GetInt("not die") != 1)
                            MainController.Ach_notdie();

                        Invoke("Win", 2);
                        resultDecided = true;
                    }
                }
                else
                {
                    if(Scores>EnemyControl.Scores)
                    {
                        PlayerPrefs.SetInt("fast done_sub", 1);
                        resultDecided=true;

                        EnergyDown();

                        Time.timeScale = 0.5f;
                        MainController.whiteBack.enabled = true;
                    }
                    else
                    {
                        resultDecided=true;
                        Invoke("Lose",2);	
                    }
                }
			}
		}
	} 
	}
	
	/// <summary>
	/// Invoked two seconds after the finish. It signals the controller and menu, unlocks the next
	/// level and updates energy.
	/// </summary>
	void Win()
	{
		GAME_CONTROLLER.showWinEvent=true;
	 	SoundPlayer.Instance.Play("Parcour Win Final",1.0f);
		NGameMenu.Instance.OnWon();

		OpenLevel();

        EnergyDown();
	}
	
	/// <summary>
	/// Invoked two seconds after a lost finish. It signals the controller and menu and updates
	/// energy, with no level unlock.
	/// </summary>
	void Lose()
	{
		GAME_CONTROLLER.showLoseEvent=true;
		print("LOSE!");
		NGameMenu.Instance.OnLost();

        EnergyDown();
	}


	void KeyBoardControl()
	{
		// Input counts only while the menu is running this frame and last frame, the hero is alive
		// and past the start animation, and no assisted jump is active.
		if(NGameMenu.Instance.State==NGameMenu.NGameMenuState.running && oldState==NGameMenu.NGameMenuState.running
		&& !CollideControl.death && !(stateInfo.IsName("start")) && !GAME_CONTROLLER.helpJump)
		{
			if (Input.GetKeyDown("up"))
			{
					mobU=true;
				
			}
			if (Input.GetKeyDown("down"))
			{
					mobD=true;

			}
			if (Input.GetKeyDown("left"))
			{

					mobL=true;

			}
			if (Input.GetKeyDown("right"))
			{

					mobR=true;

			}
		}
	}

	/// <summary>
	/// Also requires flag, so no swipe registers mid-jump or mid-slide. Began records time and
	/// position, and Ended classifies the swipe. All touches share one start position.
	/// </summary>
	private void SwipeDetector() 
	{
		if (NGameMenu.Instance.State==NGameMenu.NGameMenuState.running && oldState==NGameMenu.NGameMenuState.running 
		&& !CollideControl.death && !(stateInfo.IsName("start")) && !GAME_CONTROLLER.helpJump && Input.touchCount > 0 && flag) 
		{
				foreach (Touch touch in Input.touches) 
					switch (touch.phase) 
						{
						case TouchPhase.Began:
							isSwipe = true;
							fingerStartTime = Time.time;
							fingerStartPos = touch.position;
							break;
						case TouchPhase.Canceled:
							isSwipe = false;
							break;
						case TouchPhase.Ended:
							float gestureTime = Time.time - fingerStartTime;
							float gestureDist = (touch.position - fingerStartPos).magnitude;
 
						if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist) 
						{
							Vector2 direction = touch.position - fingerStartPos;
							Vector2 swipeType = Vector2.zero;
 
							// The dominant axis wins, and a tie goes vertical. A move of (80, -30)
							// in 0.3 s spans about 85 pixels, more than 50, and |80| > |30|, so it
							// reads as Right.
							if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y)) {
								// the swipe is horizontal:
								swipeType = Vector2.right * Mathf.Sign(direction.x);
							} else {
								// the swipe is vertical:
								swipeType = Vector2.up * Mathf.Sign(direction.y);
							}
 
							if(swipeType.x != 0.0f)
							{

								if (swipeType.x > 0.0f) 
								{
										mobR=true;
										
										tutorMove="Right";
								} else 
								{
										mobL=true;
										
										tutorMove="Left";
								}
							}
 
							if(swipeType.y != 0.0f)
							{
								if (swipeType.y > 0.0f) 
								{
										mobU=true;
										
										tutorMove="Up";
								} else 
								{
										mobD=true;
										
										tutorMove="Down";
								}
							}
						}
						break;
				}
			}
		else
		{
		}
	}

	/// <summary>
	/// The press records the start point. While the button is held, the first axis whose drag
	/// passes Sens fires, then zeroes the differences and clears calculate. The later checks then
	/// fail, so one drag gives at most one move. With Sens 45, a drag of (+50, +10) gives Right.
	/// </summary>
	private void SwipeDetect() 
	{
		if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.running && !GAME_CONTROLLER.helpJump)
		{
			if (Input.GetMouseButtonDown(0) && !CollideControl.death)
			{
				startX = Input.mousePosition.x;
				startY = Input.mousePosition.y;
				calculate = true;
			}
			if(PlayerPrefs.GetInt("tutorial")==1 && Input.GetMouseButton(0) && calculate && flag && !CollideControl.death){	
				
				nowX = Input.mousePosition.x;
				nowY = Input.mousePosition.y;
				difX = nowX - startX;
				difY = nowY - startY;
				
				
				if (difX > Sens) {
					 
				nowX = 0;
				nowY = 0;
				difX = 0;
				difY = 0;
				startX = 0;
				startY = 0;
				calculate = false;
				
					mobR = true;
					
					tutorMove="Right";
				}
				
				if (difY > Sens) {
				
				
				nowX = 0;
				nowY = 0;
				difX = 0;
				difY = 0;
				startX = 0;
				startY = 0;
				calculate = false;
				
					mobU= true;
					
					tutorMove="Up";
				};
				 
				if (difX < -Sens) {
				
				
				nowX = 0;
				nowY = 0;
				difX = 0;
				difY = 0;
				startX = 0;
				startY = 0;
				calculate = false;
					mobL = true;
					
					tutorMove="Left";
				}
				if (difY < -Sens){
					
				
				nowX = 0;
				nowY = 0;
				difX = 0;
				difY = 0;
				startX = 0;
				startY = 0;
				calculate = false;
					mobD = true;
					
					tutorMove="Down";
				}
			}

			
			
			// Releasing the button disarms the drag until the next press.
			if(Input.GetMouseButtonUp(0))
			{
				calculate = false;
			}
			
		}	
	}
	
	
    /// <summary>
    /// Also re-arms calculate, so a still-held drag can register another move without a new press.
    /// </summary>
    public void ResetMob()
    {
        mobD = false;
        mobU = false;
        mobL = false;
        mobR = false;
        calculate = true;
    }
    Transform EnemyTransform;
    Vector3 vForward;
    void ShowDistance()
    {
        // Truncation: Z 10.7 with start_pos -6 gives dist 16. Before Z passes start_pos, dist
        // keeps its value.
        if (cachedTransform.position.z > start_pos)
        {
            dist = (int)(cachedTransform.position.z - start_pos);
            MainController.Ach_5000run();
        }

    }
    
    void PlayerAcceleration()
	{
        // In Runners the speed bonus grows with distance: dist 400 gives 2, and from dist 1000 it
        // stays at 5.
        if (GAME_CONTROLLER.GameMode == "Runners")
        {
            runnersPerc = dist * 0.005f;
            if (runnersPerc > 5.0f)
                runnersPerc = 5.0f;
        }
        // Movement stops on death and during JumpRoof, start and End_Run.
        if (!(CollideControl.death || stateInfo.IsName("JumpRoof") || stateInfo.IsName("start") || stateInfo.IsName("End_Run")))
		{
            // Inside FixedUpdate, Time.deltaTime is the fixed step. Speed is ForwardPerc +
            // Shoes_Class/2 + runnersPerc, e.g. 3 + 1 + 2 = 6 units per second along local
            // forward. The rigidbody is then moved to that point plus a small Z lead of base speed
            // * 0.002.
            cachedTransform.Translate(vForward * Time.deltaTime * (ForwardPerc + Shoes.Shoes_Class/2f+ runnersPerc));
            bodyMove = cachedTransform.position;
            bodyMove.z += (ForwardPerc + Shoes.Shoes_Class/2f) * 0.002f;
            body.MovePosition(bodyMove);
        }
	}
	
	void WayAnchor()
	{
		// While a single strafe plays, this easing pauses. The position moves a fraction of
		// deltaTime*4 toward the lane each frame, about 0.067 at 60 fps, so from X 0 to 1.4 the
		// first frame covers about 0.093.
		if(!strafe || dblStrafe)
		{
		cur= transform.position;
		switch (way)
		{
			case 1:cur.x=-1.4f; break;
			case 2:cur.x=0.0f; break;
			case 3:cur.x=1.4f; break;
		}
		transform.position = Vector3.Lerp(transform.position, cur, Time.deltaTime*4);
		}
	}
	
	/// <summary>
	/// In Story and Runners, death clears the movement locks and undoes any slow motion.
	/// </summary>
	void ifDeath()
	{
        if (CollideControl.death)
        {
            if (GAME_CONTROLLER.GameMode == "Story" || GAME_CONTROLLER.GameMode == "Runners")
            {
                flag = true;
                strafe = false;
                dblStrafe = false;

                if (Time.timeScale < 1)
                {
                    Time.timeScale = 1;
                }
            }
        }
	}

	
	
	/// <summary>
	/// Does not check bounds. Callers make sure way stays at least 1.
	/// </summary>
	public void Left()
	{
		SoundPlayer.Instance.Play("rightleft", 1f);

		mobL=false;
		strafe=true;
		way--;
		animator.SetBool("strLeft", true);
	}
	
	public void Right()
	{
		mobR=false;
		strafe=true;
		way++;
		animator.SetBool("strRight", true);
	}
	
	public void PlayerControl_LeftRight()
	{
		if(!CollideControl.death)
		{
			// A new single lane change is accepted only in Run, outside a jump or slide, and not
			// already strafing. Left wins if both are pending. At an edge lane the request is
			// discarded rather than kept.
			if(stateInfo.IsName("Run") && flag && !strafe)
				{
					if(mobL && way>1)	
						Left();
					else if(mobR && way<3)
						Right();
					else if(mobL || mobR)
					{
						mobL=false;
						mobR=false;
					}
				}
			else
			{
				animator.SetBool("strLeft", false);
				animator.SetBool("strRight", false);
			}		
							
			// During the strafe animation, a further press chains a second lane change, sets dbl,
			// and lets WayAnchor keep easing.
			if(stateInfo.IsName("StrafeLeft") || stateInfo.IsName("StrafeRight"))	
			{
				if(strafe)
				{
					if(mobL && way>1){	
								mobL=false;
								animator.SetBool("dbl", true);
								animator.SetBool("strLeft", true);
								way--;
								dblStrafe=true;
							}
							if(mobR && way<3){
								mobR=false;
								animator.SetBool("dbl", true);
								animator.SetBool("strRight", true);
								way++;
								dblStrafe=true;
							}
				}
				else
					animator.SetBool("dbl", false);

			}
			else
				animator.SetBool("dbl", false);
		}
	}

	

	void ActionJump()
	{
			// The camera sits at the hero's position offset by (+1, +1, -3) and faces the hero.
			Camera.main.transform.LookAt(gameObject.transform);
			
			camPos = gameObject.transform.position;
			camPos.x += 1;
			camPos.y += 1;
			camPos.z -= 3;
			
			Camera.main.transform.position = camPos;
	}
	
	
	/// <summary>
	/// Invoke uses scaled time, so after Time.timeScale drops to 0.5 the 1-second delay is about 2
	/// real seconds. Setting action_jump to true stops later jumps from triggering another
	/// slow-motion shot.
	/// </summary>
	void RestoreJ()
	{
		if(GAME_CONTROLLER.GameMode == "Story" || GAME_CONTROLLER.GameMode=="Runners"){
			Time.timeScale = 1;
		}
		
		action_jump=true;
		action=false;
	}
	
	void RestoreS()
	{
		if(GAME_CONTROLLER.GameMode == "Story" || GAME_CONTROLLER.GameMode == "Runners"){
			Time.timeScale = 1;
		}
		
		action_slide=true;
		
		action=false;
	}
	

	/// <summary>
	/// Clearing flag blocks lane changes and swipes until FlagOn.
	/// </summary>
	public void Up()
	{
		animator.SetBool("Jump",true);
		mobU=false;
		flag=false;
		strafe=false;
	}

	public void Down()
	{
		mobD=false;
		animator.SetBool("Slide",true);
		flag=false;
		strafe=false;
	}
	
	/// <summary>
	/// In the tutorial, arrow keys only record the move name. The hero does not move.
	/// </summary>
	void TutorialKeyboardControl()
	{
			if (Input.GetKeyDown("up"))
			{
					tutorMove="Up";
				
			}
			if (Input.GetKeyDown("down"))
			{
					tutorMove="Down";

			}
			if (Input.GetKeyDown("left"))
			{

					tutorMove="Left";

			}
			if (Input.GetKeyDown("right"))
			{

					tutorMove="Right";

			}
	}
	
	/// <summary>
	/// Jump and slide requests are honoured only in Run. The variant float picks the score: 0 gives
	/// 100, 0.5 gives 200, 1 gives 300. The two higher variants trigger slow motion once per run,
	/// and not on a roof. The comparisons are exact, so any other value leaves bonusScore
	/// unchanged.
	/// </summary>
	public void PlayerControl_JumpSlide()
	{
			if(stateInfo.IsName("Run")) //нормальный бег
			{
				if(mobU) //прыжок
				{	
					Up();
					
					MainController.Ach_100jump();
					
					if(animator.GetFloat("Select")==0)
							bonusScore=100;
					if(animator.GetFloat("Select")==0.5f){
									bonusScore=200;
									
									
									if(!action_jump && !animator.GetBool("roof"))
										{
											action=true;
											
											Time.timeScale = 0.5f;
													
											Invoke("RestoreJ",1);
										}
									}
							
					if(animator.GetFloat("Select")==1)
							{
								bonusScore=300;
									
									
									if(!action_jump && !animator.GetBool("roof"))
										{
											action=true;
											Time.timeScale = 0.5f;
											
											Invoke("RestoreJ",1);
										}
							}
								phraseCount++;
				}
				
				if(mobD) //подшагивание
				{
					Down();
					
					MainController.Ach_100slide();
					
					if(animator.GetFloat("Select_slide")==0)
							bonusScore=100;
					if(animator.GetFloat("Select_slide")==0.5f){
									bonusScore=200;
									
									
									if(!action_slide && !animator.GetBool("roof"))
										{
											action=true;
											Time.timeScale = 0.5f;
												
											Invoke("RestoreS",1);
										}
									}
							
					if(animator.GetFloat("Select_slide")==1)
							{
								bonusScore=300;
									
									
									if(!action_slide && !animator.GetBool("roof"))
										{
											action=true;
											Time.timeScale = 0.5f;
											
											Invoke("RestoreS",1);
										}
							}
								phraseCount++;
				}
				
			}	
			else
			{
				animator.SetBool("JumpUp",false);
				animator.SetBool("JumpDown",false);
			}	
		
		// Runners scoring overrides any variant value.
		if(GAME_CONTROLLER.GameMode=="Runners")
			bonusScore = 1;
	}
		
	/// <summary>
	/// Same jump and slide handling as PlayerControl_JumpSlide, but accepted during a strafe
	/// animation. Clearing strafe here stops WayAnchor's strafe pause.
	/// </summary>
	private void PlayerControl_AfterStrafe()
	{
		if(stateInfo.IsName("StrafeRight"))
			{
				if(mobD)
						{
							mobD=false;
							animator.SetBool("Slide",true);
							flag=false;
							strafe=false;
							
							MainController.Ach_100slide();
							
							if(animator.GetFloat("Select_slide")==0)
								bonusScore=100;
							if(animator.GetFloat("Select_slide")==0.5f){
											bonusScore=200;
											
				
											if(!action_slide && !animator.GetBool("roof"))
												{
													action=true;
													
													Time.timeScale = 0.5f;
												
													Invoke("RestoreS",1);
												}
											}
									
							if(animator.GetFloat("Select_slide")==1)
									{
										bonusScore=300;
											
											
											if(!action_slide && !animator.GetBool("roof"))
												{
													action=true;
													
													Time.timeScale = 0.5f;
												
													Invoke("RestoreS",1);
												}
									}
				                    phraseCount++;
						}
						
				if(mobU)
						{
							mobU=false;
							animator.SetBool("Jump",true);
							flag=false;
							strafe=false;
							
							MainController.Ach_100jump();
							
							if(animator.GetFloat("Select")==0)
								bonusScore=100;
							if(animator.GetFloat("Select")==0.5f){
											bonusScore=200;
											
										
											
											if(!action_jump && !animator.GetBool("roof"))
												{
													action=true;
													
													Time.timeScale = 0.5f;
												
													Invoke("RestoreJ",1);
												}
											}
									
							if(animator.GetFloat("Select")==1)
									{
										bonusScore=300;
											
										
										
										if(!action_jump && !animator.GetBool("roof"))
											{
												action=true;
												
												Time.timeScale = 0.5f;
												
												Invoke("RestoreJ",1);
											}
									}
				                 phraseCount++;
						}	
			}
			
			if(stateInfo.IsName("StrafeLeft"))
			{
				if(mobD)
						{
							mobD=false;
							animator.SetBool("Slide",true);
							flag=false;
							strafe=false;
							
							MainController.Ach_100slide();
							
							if(animator.GetFloat("Select_slide")==0)
								bonusScore=100;
							if(animator.GetFloat("Select_slide")==0.5f){
											bonusScore=200;
											
											
											
											if(!action_slide && !animator.GetBool("roof"))
												{
													action=true;
													
													Time.timeScale = 0.5f;
												
													Invoke("RestoreS",1);
												}
											}
									
							if(animator.GetFloat("Select_slide")==1)
									{
										bonusScore=300;
											
										
										
										if(!action_slide && !animator.GetBool("roof"))
										{
											action=true;
											
											Time.timeScale = 0.5f;
										
											Invoke("RestoreS",1);
										}
									}
				                phraseCount++;
						}
						
				if(mobU)
						{
							mobU=false;
							animator.SetBool("Jump",true);
							flag=false;
							strafe=false;
							
							MainController.Ach_100jump();
							
							if(animator.GetFloat("Select")==0)
								bonusScore=100;
							if(animator.GetFloat("Select")==0.5f){
											bonusScore=200;
											
											
											
											if(!action_jump && !animator.GetBool("roof"))
												{
													action=true;
													
													Time.timeScale = 0.5f;
												
													Invoke("RestoreJ",1);
												}
											}
									
							if(animator.GetFloat("Select")==1)
									{
										bonusScore=300;
											
										
										
										if(!action_jump && !animator.GetBool("roof"))
											{
												action=true;
												
												Time.timeScale = 0.5f;
											
												Invoke("RestoreJ",1);
											}
									}
				                 phraseCount++;
						}
						
			}
        if (GAME_CONTROLLER.GameMode == "Runners")
            bonusScore = 1;
		
	}

	/// <summary>
	/// Number keys 1 to 3 set both the jump and slide variants to 0, 0.5 or 1 together.
	/// </summary>
	void ChangeAnimation_temp()
	{
			if (Input.GetKeyDown("1"))
			{
				animator.SetFloat("Select",0);
				animator.SetFloat("Select_slide",0);
			}
			
			if (Input.GetKeyDown("2"))
			{
				animator.SetFloat("Select",0.5f);
				animator.SetFloat("Select_slide",0.5f);
			}
			
			if (Input.GetKeyDown("3"))
			{
				animator.SetFloat("Select",1);
				animator.SetFloat("Select_slide",1);
			}
			
			
	}
	


	
 
		void OpenLevel()
		{
			// Unlocks the next level through a pref key built from the level number: Level 4
			// writes "level5enabled" = 1, and only when it is below 1.
			if( PlayerPrefs.GetInt("level"+(GAME_CONTROLLER.Level+1)+"enabled")<1)
				PlayerPrefs.SetInt("level"+(GAME_CONTROLLER.Level+1)+"enabled",1);
		}
}
