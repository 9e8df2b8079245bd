/*
 * Runs the computer opponent: it pushes the runner forward along z at a pace set by level and game
 * type, and counts whole units covered since Start in dist. Once dist passes the level distance,
 * the finish bonus is paid, and the runner is pulled sideways toward one of three lanes around
 * startXpos. Awake must run before Start and FixedUpdate, because it sets koef and startXpos from
 * the map. The static fields are shared: EnemyMovement steps way, and EnemyTrick adds to Scores.
 * Each physics step also reads the player's animator and pace from NewBehaviourScript.
 */
using UnityEngine;

public class EnemyControl : MonoBehaviour {

	public static Animator animator;
	/// <summary>
	/// Enemy score, reset to 0 in Start; EnemyTrick adds trick bonuses and FixedUpdate adds the
	/// finish bonus.
	/// </summary>
	public static int Scores;
	/// <summary>
	/// Lane index from 1 to 3, with 2 as the center; EnemyMovement moves it by one and FixedUpdate
	/// turns it into a target x.
	/// </summary>
	public static int way;
	public static bool lerp;
	Vector3 cur;
	public static float level;
	AnimatorStateInfo stateInfo;
	AnimatorStateInfo playerInfoState;
	float smooth;
	float start_pos;
	public static float startXpos;
	/// <summary>
	/// Whole units run along z since start_pos, truncated toward zero; while the enemy is not ahead
	/// of start_pos it keeps its last value.
	/// </summary>
	public static int dist;
	float ForwardPerc;

	public GameObject progressBar;
	float levelDistance;
	int Level;

	UILabel label;
	UILabel bonus;

	public TrailRenderer trail2;
	public ParticleSystem particle;

	Vector3 tempPos;
	Rigidbody body;
	Vector3 bodyMove;

	string map;

	/// <summary>
	/// Multiplier in the story-mode forward pace: 3 for Story level 17, otherwise 2.
	/// </summary>
	float koef;

	void Awake()
	{
		if (GAME_CONTROLLER.GameMode == "Story" && GAME_CONTROLLER.Level == 17)
		{
			koef = 3f;
		}
		else
		{
			koef = 2f;
		}
		
		map = PlayerPrefs.GetString("Map");
		dist = 0;
		Level = PlayerPrefs.GetInt("Level");
		// startXpos is the center-lane x for the map, and the lanes sit 1.4 units to either side;
		// a map name not listed leaves the previous static value.
		if (GAME_CONTROLLER.GameType == 0)
		{
			switch (map)
			{
			case "Street":
				startXpos = -6;
				break;
				
			case "Port":
				startXpos = -7;
				break;
				
			case "Roof":
				startXpos = -6.1f;
				break;
				
			case "":
				startXpos = -6.1f;
				break;
				
			}
		}
		// Versus centers the lanes on x = 0 whatever the map.
		if (GAME_CONTROLLER.GameType == GAME_CONTROLLER.VERSUS)
		{
			startXpos = 0;
		}
	}

	// Use this for initialization
	void Start () {
		body = gameObject.GetComponent<Rigidbody>();
		if (GameObject.Find("timerEnemy") != null) {
			label = GameObject.Find ("timerEnemy").GetComponent<UILabel> ();
		}
		if (GameObject.Find("bonusEnemy") != null)
		{
			bonus = GameObject.Find("bonusEnemy").GetComponent<UILabel>();
		}
		
		Scores = 0;
		way = 2;
		lerp = true;
		level = 0.064f;
		smooth = 10;
		start_pos = this.transform.position.z;

		animator = gameObject.GetComponent<Animator>();
		
		if (GAME_CONTROLLER.GameType != GAME_CONTROLLER.VERSUS)
		{
			animator.speed = 1f; 
		}
		else
		{
			// Versus plays the enemy's animations at 0.3 of normal speed.
			animator.speed = 0.3f; 
		}
		
		if (GAME_CONTROLLER.Level < 6)
		{
			// Level 3 gives 0.9; from level 6 up the value stays at 1.8, the same as 0.3*6.
			ForwardPerc = 0.3f * GAME_CONTROLLER.Level;
		}
		else
		{
			ForwardPerc = 1.8f;
		}
		levelDistance = GAME_CONTROLLER.Distance;
		animator.SetBool("start", true);
		
		if (GAME_CONTROLLER.GameMode == "Story" && GAME_CONTROLLER.GameType == GAME_CONTROLLER.VERSUS)
		{
			gameObject.AddComponent<MeshFlicker>();
		}
	}

	void Update () {
		
	}

	void FixedUpdate() {
		if (transform.position.z > start_pos)
		{
			// The int cast truncates, so 4.9 units ahead reads as 4.
			dist = (int)(transform.position.z - start_pos);
		}
		// The finish bonus is paid once per race because whoisfirst is shared: whoever crosses
		// first sets it. With level 3 that adds 3*200+100+3*100 = 1000, shown as +1000.
		if (dist > GAME_CONTROLLER.Distance) {
			animator.SetBool("End", true);
			if (!GAME_CONTROLLER.whoisfirst) {
				GAME_CONTROLLER.whoisfirst = true;
				Scores += GAME_CONTROLLER.Level*200+100+GAME_CONTROLLER.Level*100;
				label.text = "" + Scores;
				label.GetComponent<TweenColor>().ResetToBeginning();
				label.GetComponent<TweenColor>().Play();
				label.GetComponent<TweenScale>().ResetToBeginning();
				label.GetComponent<TweenScale>().Play();
				label.GetComponent<TweenRotation>().ResetToBeginning();
				label.GetComponent<TweenRotation>().Play();
				bonus.enabled = true;
				bonus.text = "+"+(GAME_CONTROLLER.Level*200+100+GAME_CONTROLLER.Level*100);
				if (GAME_CONTROLLER.GameMode == "Story" && GAME_CONTROLLER.Level == 17)
				{
					SoundPlayer.Instance.Play("santa4");
				}
				else
				{
					SoundPlayer.Instance.Play("is_that_all_youve_got");
				}
				bonus.GetComponent<TweenAlpha>().ResetToBeginning();
				bonus.GetComponent<TweenAlpha>().PlayForward();
				bonus.GetComponent<TweenPosition>().ResetToBeginning();
				bonus.GetComponent<TweenPosition>().PlayForward();
			}
		}
		
		stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		playerInfoState = NewBehaviourScript.animator.GetCurrentAnimatorStateInfo(0);
		if (GAME_CONTROLLER.GameType == 0)
		{
			if (stateInfo.IsName("Jump") || stateInfo.IsName("Run") || stateInfo.IsName("Slide")
			    || stateInfo.IsName("StrafeLeft") || stateInfo.IsName("StrafeRight"))
			{
				if (!CollideControl.death)
				{
					// The story pace grows with level: at level 3 with koef 2 it is 0.9 + 0.3 +
					// 0.4 = 1.6 units per second, and there is no forward move while
					// CollideControl.death is set.
					transform.Translate(Vector3.forward*Time.deltaTime*(ForwardPerc+0.3f+0.2f*GAME_CONTROLLER.Level*koef/3f));
					bodyMove = transform.position;
					// The rigidbody target gets an extra z step from the player's pace; if that
					// sum is 2, the step is 0.004 units.
					bodyMove.z += ((NewBehaviourScript.ForwardPerc + Shoes.Shoes_Class/2)
						*0.002f);
					body.MovePosition(bodyMove);
				}
			}
		}
		if (GAME_CONTROLLER.GameType == GAME_CONTROLLER.VERSUS)
		{
			if (stateInfo.IsName("Jump") || stateInfo.IsName("Run") || stateInfo.IsName("Slide")
			    || stateInfo.IsName("StrafeLeft") || stateInfo.IsName("StrafeRight"))
			{
				// Versus takes the player's pace and subtracts a drag that grows with progress:
				// with levelDistance 100 and dist 40 the drag is 40/0.8/100 = 0.5, and it reaches
				// 1.25 at the finish.
				transform.Translate(Vector3.forward*Time.deltaTime*(NewBehaviourScript.ForwardPerc + Shoes.Shoes_Class/2-dist/0.8f/levelDistance));
				bodyMove = transform.position;
				bodyMove.z += ((NewBehaviourScript.ForwardPerc + Shoes.Shoes_Class/2)
					*0.002f);
				body.MovePosition(bodyMove);
			}
		}
		cur = transform.position;
		// A way value outside 1 to 3 leaves cur.x at the current x, so there is no sideways pull.
		switch (way) {
		case (1):
			cur.x = startXpos - 1.4f;
			break;
		case (2):
			cur.x = startXpos;
			break;
		case (3):
			cur.x = startXpos + 1.4f;
			break;
		}
		
		// Eases toward the lane instead of snapping; in FixedUpdate deltaTime is the fixed step,
		// so at 0.02 s each step closes 4% of the gap.
		transform.position = Vector3.Lerp(transform.position, cur, Time.deltaTime * 2);
		Effect();
	}

	void Effect() {
		// Trail and particles show only in the running-type states; Jump, JumpRoof, start, End_Run
		// or death turn them off.
		if (!stateInfo.IsName("Jump") && !stateInfo.IsName("JumpRoof") && !stateInfo.IsName("start") && !stateInfo.IsName("End_Run") && !CollideControl.death) {
			if (particle != null) particle.Play();
			if (trail2 != null) trail2.enabled = true;
		} else {
			if (particle != null) particle.Stop();
			if (trail2 != null) trail2.enabled = false;
		}
	}

	private void SoundJump() {
	}

	private void SoundSalto() {
	}

	private void SoundStep1() {
	}
	
	private void SoundStep2() {
	}

	private void SoundWall() {
	}

	private void SoundSlide1() {
	}

	private void SoundSlide2() {
	}

	private void SoundSlide3() {
	}

	private void JumpConcrete() {
	}
	
	public bool V3Equal(Vector3 a, Vector3 b){
		// Counts as equal when the distance is below about 0.032, the square root of 0.001.
		return Vector3.SqrMagnitude(a - b) < 0.001;
	}
	public bool V2Equal(Vector2 a, Vector2 b){
		return Vector2.SqrMagnitude(a - b) < 0.001;
	}

	private void ColOn () {
	}
	private void ColOff() {
	}
	private void ColliderUp() {
	}
	private void ColliderDown() {
	}
	private void FlagOff() {
	}
	private void FlagOn() {
	}
	private void StrafeOn() {
	}
	private void StrafeOff() {
	}
}
