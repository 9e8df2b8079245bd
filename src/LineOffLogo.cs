using UnityEngine;

public class LineOffLogo : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
	    
	}
	
	// Update is called once per frame
	void Update () {
	    // Reads "Line", which defaults to 0 when unset.
	    if(PlayerPrefs.GetInt("Line") == 1) {
            
        }
	}
}
