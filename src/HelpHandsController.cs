/*
 * Drives the four tutorial direction arrows. Start aims each arrow's position tween and hides them
 * all. While the "tutorial" pref is 1, FixedUpdate shows only the arrow matching the hero's
 * current direction. When the "Line" pref is not 1, it hides the arrows and this texture instead.
 */
using UnityEngine;
public class HelpHandsController : MonoBehaviour {
	[Header("Direction Hands")]
	public GameObject Left;	
	public GameObject Right;	
	public GameObject Up;	
	public GameObject Down;	
	public GameObject Pad;
	public float step = 20f;
	private Vector3 fromV3;
	private Vector3 toV3;
	UITexture tex;
	TweenPosition leftTP;
	TweenPosition rightTP;
	TweenPosition upTP;
	TweenPosition downTP;
	TweenAlpha leftAlpha;
	TweenAlpha rightAlpha;
	TweenAlpha upAlpha;
	TweenAlpha downAlpha;	
	
	// Use this for initialization
	void Awake () {
	}
	
	void Start () {		
		tex = gameObject.GetComponent<UITexture>();		
		leftTP = Left.GetComponent<TweenPosition>();
		rightTP = Right.GetComponent<TweenPosition>();
		upTP = Up.GetComponent<TweenPosition>();
		downTP = Down.GetComponent<TweenPosition>();
		leftAlpha = Left.GetComponent<TweenAlpha>();
		rightAlpha = Right.GetComponent<TweenAlpha>();
		upAlpha = Up.GetComponent<TweenAlpha>();
		downAlpha = Down.GetComponent<TweenAlpha>();		
		//Left
		fromV3 = Left.transform.position;
		fromV3.x += step;
		toV3 = Left.transform.position;
		toV3.x-=step;		
		leftTP.from = fromV3;
		leftTP.to = toV3;		
		//Right
		fromV3 = Right.transform.position;
		fromV3.x-=step;		
		toV3 = Right.transform.position;
		toV3.x+=step;
		rightTP.from = fromV3;
		rightTP.to = toV3;		
		//Down
		fromV3 = Down.transform.position;
		fromV3.y+=step;
		toV3 = Down.transform.position;
		toV3.y-=step;
		downTP.from = fromV3;
		downTP.to = toV3;		
		//Up
		fromV3 = Up.transform.position;
		fromV3.y-=step;
		toV3 = Up.transform.position;
		toV3.y+=step;		
		upTP.from = fromV3;
		upTP.to = toV3;
		Left.SetActive( false );
		Right.SetActive( false );
		Up.SetActive( false );
		Down.SetActive( false );
		// Clears the hero's direction so no arrow shows until a new direction is set.
		NewBehaviourScript.instance.direction = NewBehaviourScript.Direction.None;
	}
	
	
	void FixedUpdate () {
	    // With the tutorial pref not 1 nothing below runs, so the arrows keep whatever state they
	    // had.
	    if(PlayerPrefs.GetInt("tutorial") == 1){
			if(PlayerPrefs.GetInt("Line") == 1){
				switch(NewBehaviourScript.instance.direction){	
				case NewBehaviourScript.Direction.Left:{							
						// The activeInHierarchy test restarts the tweens only when this arrow
						// turns on, not on every step while it stays shown; the same holds for the
						// other three cases.
						if(!Left.activeInHierarchy){						
							leftTP.ResetToBeginning();
							leftAlpha.ResetToBeginning();							
							Left.SetActive( true );							
							Right.SetActive( false );
							Up.SetActive( false );
							Down.SetActive( false );
							}
						break;	
						}
					case NewBehaviourScript.Direction.Right:{							
						if(!Right.activeInHierarchy){							
							rightTP.ResetToBeginning();
							rightAlpha.ResetToBeginning();							
							Left.SetActive( false );							
							Right.SetActive( true );
							Up.SetActive( false );
							Down.SetActive( false );
							}
							break;
						}
						case NewBehaviourScript.Direction.Up:{							
						if(!Up.activeInHierarchy){							
							upTP.ResetToBeginning();
							upAlpha.ResetToBeginning();							
							Left.SetActive( false );							
							Right.SetActive( false );
							Up.SetActive( true );
							Down.SetActive( false );
							}
							break;
						}
						case NewBehaviourScript.Direction.Down:{							
						if(!Down.activeInHierarchy){							
							downTP.ResetToBeginning();
							downAlpha.ResetToBeginning();							
							Left.SetActive( false );							
							Right.SetActive( false );
							Up.SetActive( false );
							Down.SetActive( true );
							}
							break;
						}
						case NewBehaviourScript.Direction.None:{									
							Left.SetActive( false );							
							Right.SetActive( false );
							Up.SetActive( false );
							Down.SetActive( false );
							break;
						}
					}
				} else {
					Left.SetActive( false );							
					Right.SetActive( false );
					Up.SetActive( false );
					Down.SetActive( false );
					tex.enabled = false;
					}
			}
		
	}
	//когда отключим хелп
	public void HandsOff() {
		// Turns off all four arrows and the texture at once, as the Line-not-1 branch of
		// FixedUpdate does.
		Left.SetActive( false );							
		Right.SetActive( false );
		Up.SetActive( false );
		Down.SetActive( false );
		tex.enabled = false;
	}
}
