/*
 * Places the camera behind fol each LateUpdate and aims it at fol, with separate offsets for
 * normal and ragdoll modes. Start fixes x and height from the mode, game type and aspect ratio;
 * later frames mostly update z. While NewBehaviourScript.action is set, the position is left
 * alone. After death outside ragdoll mode, the camera stays where it is and turns to the body
 * tagged fall.
 */
using UnityEngine;

public class ThirdPersonCamera : MonoBehaviour {
	[Header ("Normal Mode")]
	public float distanceAway;
	public float distanceUp;
	public float rttn;
	public float smooth;			
	public Transform fol;
	private Animator folAnimator;
	public GameObject hips;
	private GameObject hovercraft;
	private Vector3 targetPosition;
	private Transform follow;					


	[Header ("Ragdoll Mode")]
	public float distanceAwayRagdoll;
	public float distanceUpRagdoll;
	public float rttnRagdoll;
	public float smoothRagdoll;

	private float correctDistanceAway;

	private Vector3 transPos;

	private Vector3 temp;


	void Start () {	
		folAnimator = GameObject.FindGameObjectWithTag("PlayerAnimator").GetComponent<Animator>();
		hips = GameObject.FindGameObjectWithTag ("fall");

		// Narrow screens, with an aspect below 1.5 such as 4:3 at 1.33, pull the camera 2 units
		// further back.
		if(Camera.main.aspect < 1.5f){
			correctDistanceAway = 2f;
		}else{
			correctDistanceAway = 0f;
		}

		// Arcade lowers the camera by 1 and, outside ragdoll mode, centres it at x 0.
		if (GAME_CONTROLLER.GameType == GAME_CONTROLLER.ARCADE) {
			distanceUp -= 1f;
			rttn = 0f;
		}

		if (GAME_CONTROLLER.GameMode != "Ragdoll") {
			transPos = new Vector3 (rttn, distanceUp + fol.transform.position.y, fol.position.z - (distanceAway + correctDistanceAway));
		} else {
			transPos = new Vector3 (rttnRagdoll - 2f , distanceUp + fol.transform.position.y, fol.position.z - distanceAway);
		}
	}

	void LateUpdate () {
		// Re-finds the body tagged fall whenever the reference is missing or destroyed.
		if (!hips) {
			hips = GameObject.FindGameObjectWithTag ("fall");
		}
		if (GAME_CONTROLLER.GameMode != "Ragdoll") {
			if ((!CollideControl.death)) {
				if (!NewBehaviourScript.action) {
					transPos.z = fol.position.z - (distanceAway + correctDistanceAway);
					transform.position = transPos;

				}
				transform.LookAt (fol);
			} else {
				if (GAME_CONTROLLER.GameType != GAME_CONTROLLER.ARCADE) {
					transform.LookAt (hips.transform);
				} else {
					transform.LookAt(hips.transform);
				}
			}
		} else {
			if (!NewBehaviourScript.action) {
				// While the animator runs, the normal offsets apply; once it is disabled, the
				// ragdoll offsets take over, including height.
				if (folAnimator.enabled) {
					transPos.y = distanceUp + fol.transform.position.y;
					transPos.z = fol.position.z - distanceAway; 
					transform.position = transPos;
				} else {
					transPos.z = fol.position.z - distanceAwayRagdoll;
					transPos.x = rttnRagdoll;
					transPos.y = distanceUpRagdoll + fol.position.y;
					transform.position = transPos;
				}
			}
			transform.LookAt (fol);
		}
	}
}
