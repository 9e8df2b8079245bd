/*
 * Every physics step, renames the object and rewrites the three entries of dest.jumpAble from its
 * x position. If x > 0 the name becomes "ctrl_Left" with [-2,-2,2]. If x < 0 the name becomes
 * "ctrl_Right" with [2,-2,-2].
 */
using UnityEngine;

    public class ChangeMovements : MonoBehaviour {

		public DestroyBlock dest;

		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void FixedUpdate () {
			if(transform.position.x > 0){
				gameObject.name = "ctrl_Left";
				if(dest != null){
					dest.jumpAble[0] = -2;
					dest.jumpAble[1] = -2;
					dest.jumpAble[2] = 2;
            	}
			}else if(transform.position.x < 0){
				gameObject.name = "ctrl_Right";
				if(dest != null){
					dest.jumpAble[0] = 2;
					dest.jumpAble[1] = -2;
					dest.jumpAble[2] = -2;
            	}
			}
			// Runs after the sign check, so for -1 < x < 1 this [-2,2,-2] pattern overrides. For
			// example, x = 0.5 is named "ctrl_Left" but gets the middle values.
			if(transform.position.x < 1){
				if(transform.position.x > -1){
					if(dest != null){
						dest.jumpAble[0] = -2;
						dest.jumpAble[1] = 2;
						dest.jumpAble[2] = -2;
					}
				}
			}
        }
    }
