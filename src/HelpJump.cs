/*
 * Jump-assist trigger on a block. While the fall-tagged body is inside it with help on, the first
 * tap, up key or click flags a jump and disables the block's front colliders. In VERSUS, on a
 * block with a Rotator parent, Start keeps this trigger only if it lies before removeCollider in
 * z, and otherwise destroys itself.
 */
using UnityEngine;
public class HelpJump : MonoBehaviour {
	[Header("Help for Higher Jump?")]
	public bool heigherJumpHelp;
	Animator animator;
	NewBehaviourScript hero;
	private bool lowJump;
	private bool willJump;
	[Header("BlockColliders")]
	public Collider frontCollider;
	public Collider frontCollider2;
	[Header("HelpColliders")]
	public Collider removeCollider;
	private Rotator rotator;
	private bool react;
	// Use this for initialization
	void  Start (){
		react = false;
		willJump = false;
		animator = NewBehaviourScript.animator;	 
		hero = animator.gameObject.GetComponent<NewBehaviourScript>();
		if(GAME_CONTROLLER.GameType == GAME_CONTROLLER.VERSUS) {
			if(transform.parent.GetComponent<Rotator>() != null) {
				rotator = transform.parent.GetComponent<Rotator>();
				if(transform.position.z < removeCollider.transform.position.z) {
					Destroy(removeCollider.gameObject);
					} else{
						Destroy(gameObject);
						}
				}
			}
		}   
	
	void Update(){
		if(react){
			if(Input.touchCount > 0 || Input.GetKeyDown("up") || Input.GetMouseButtonDown(0)){
				// willJump latches, so only the first input during one stay in the trigger acts;
				// OnTriggerExit clears it.
				if(!willJump && !CollideControl.death){					
					willJump = true;
					NewBehaviourScript.willJump = true;
					Debug.Log("willJump = true");
					if(frontCollider2 != null) {
							frontCollider2.enabled = false;
						}
					if(frontCollider != null) {
							frontCollider.enabled = false;
						}					
					// A collider destroyed in Start compares equal to null under Unity's object
					// rules, so it is skipped here.
					if(removeCollider != null) {
							removeCollider.enabled = false;
						}
					if(rotator != null) {
						if(rotator.Rotated == 1){
							NewBehaviourScript.rotatedBlock = true;
							}
						}
					}
				} 
		}
		}
	
	void OnTriggerEnter(Collider other){	
		if (other.gameObject.tag == "fall"){
			if(GAME_CONTROLLER._Help){ 
				NewBehaviourScript.currentblock = transform.parent.gameObject;
				if(!heigherJumpHelp){
					GAME_CONTROLLER.helpJump = true;								
					react = true;
				} else {
					// The higher-jump variant reacts only when the "Select" float pref is above 0.
					if(PlayerPrefs.GetFloat("Select") > 0){						
						GAME_CONTROLLER.helpJump = true;								
						react = true;					}
					}
			}
		}
	}
	
	void OnTriggerExit(Collider other){		
			if (other.gameObject.tag == "fall")
			{
				if(GAME_CONTROLLER._Help){ 
					if(willJump){
						willJump = false;
						}
					GAME_CONTROLLER.helpJump = false;					
					react = false;				
				}
			}
		}	
}
