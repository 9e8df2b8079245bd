/*
 * Once the "fall"-tagged transform drops below y = -3, this object follows its height but keeps
 * its own x and z.
 */
using UnityEngine;

public class MoveWallCollider : MonoBehaviour {
    
    Transform hips;
    Vector3 hipsPos;
    Vector3 wallPos;
    public Vector3 startPos;
    bool fall;
    Rigidbody bodyHips;

    
   

    // Use this for initialization
    void Start () 
    {
		hips= GameObject.FindGameObjectWithTag("fall").transform;
        fall=false;
        startPos = transform.position;

     }
	
	// Update is called once per frame
	void Update () 
    {
		// For example, with the hips at y = -5, the wall moves to y = -5 at its own x and z.
		if (hips.transform.position.y < -3)
        {
            wallPos = hips.transform.position;
            wallPos.x = transform.position.x;
            wallPos.z = transform.position.z;
			transform.position = wallPos;
        }
	}
}
