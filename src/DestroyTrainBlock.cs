/*
 * Runs a train or tunnel piece. Each physics step it removes the piece once the hero is more than
 * 66 units past, by Destroy or by pool recycle depending on GAME_CONTROLLER._objectPool. While the
 * hero is dead it replaces pieces still ahead with pool entry 1, and it hides the renderer when
 * the piece is beyond its view distance. Tunnel pieces that are not idle also drive the shared
 * lane warning and the tutorial direction hint, using the same lane table layout as the other
 * track pieces.
 */
using UnityEngine;

public class DestroyTrainBlock : MonoBehaviour 
{
    private Transform fol;
    private float delDistance = 66f;
    private float visibleDistance = 80f;
    private float passedDistance;
    private MeshRenderer mesh;
    /// <summary>
    /// tunnelBlock shortens the view distance to 70 and, unless idleBlock is set, turns on the
    /// warning and the hint. idleBlock also exempts the piece from the death swap.
    /// </summary>
    public bool tunnelBlock, idleBlock;

    [Header("Warning Lines")]
    public float[] jumpAble;
    /// <summary>
    /// distance bounds the warning window at 50 ahead; handDistance, set to 60, bounds the hint
    /// window.
    /// </summary>
    private float distance, handDistance;

	void Start () 
    {
        distance = 50f;
        handDistance = 60f;
        if (tunnelBlock)
            visibleDistance = 70f;
        mesh = transform.GetComponent<MeshRenderer>();
        fol = NewBehaviourScript.animator.gameObject.transform;
        // Visibility is set here as well as each step, so it is already correct before the first
        // FixedUpdate.
        if (mesh != null)
        {
            if (transform.position.z - fol.position.z > visibleDistance)
                mesh.enabled = false;
            else
                mesh.enabled = true;
        }
    }
	
	void FixedUpdate () 
    {
        if (tunnelBlock && !idleBlock)
        {
            WarningLine();
            HelpHands();
        }

        // Removal and the death swap wait until the hero is beyond z -3.
        if (fol.position.z > -3f)
        {
            // Example: a piece at 100 with the hero at 167 gives passed 67, which is over 66, so
            // the piece is removed.
            passedDistance = fol.position.z - transform.position.z;
            if (passedDistance > delDistance)
            {
                if (fol.position.z > transform.position.z)
                {
                    if (!GAME_CONTROLLER._objectPool)
                    {
                        Destroy(gameObject);
                    }
                    else
                    {
                        ObjectPool.Recycle(gameObject);	
                    }
                }
            }

            // On death, a non-idle piece more than 1 unit ahead is swapped for pool entry 1 at the
            // same position; without pooling it is only destroyed.
            if (CollideControl.death && !idleBlock && passedDistance < -1f)
            {
                if (!GAME_CONTROLLER._objectPool)
                {
                    Destroy(gameObject);
                }
                else
                {
                    ObjectPool.Spawn(ObjectPool.instance.startupPools[1].prefab,
                        new Vector3(transform.position.x, transform.position.y, transform.position.z),
                        Quaternion.Euler(-90f, 0f, 0f));
                    ObjectPool.Recycle(gameObject);	
                }
            }
        }


        // Only the distance ahead is checked, so a passed piece stays visible until it is removed.
        if (mesh != null)
        {
            if (transform.position.z - fol.position.z > visibleDistance)
                mesh.enabled = false;
            else
                mesh.enabled = true;
        }
    }

    private void WarningLine()
    {
        // Writes the shared flag only while the piece is strictly between 0 and 50 ahead of the
        // hero. When several pieces are in range, the last one to run in the step wins.
        if (transform.position.z - fol.position.z < distance)
        {
            if (transform.position.z - fol.position.z > 0f)
            {
                if (jumpAble[NewBehaviourScript.way - 1] > PlayerPrefs.GetFloat("Select"))
                    NewBehaviourScript.warning = true;
                else
                    NewBehaviourScript.warning = false;
            }
        }
    }

    void HelpHands()
    {

        // Runs only when the saved tutorial value is 1. If Line is not 1, or the hero is dead, the
        // direction is cleared.
        if (PlayerPrefs.GetInt("tutorial") == 1)
        {
            if (PlayerPrefs.GetInt("Line") == 1 && !CollideControl.death)
            {
                // The window runs from 4 behind the hero to 30 ahead. The handDistance test of 60
                // does not narrow it further.
                if (transform.position.z - fol.position.z < 30f)
                {
                    if (transform.position.z > fol.position.z - 4f)
                    {
                        if (transform.position.z - fol.position.z < handDistance)
                        {
                            if (transform.position.z > fol.position.z - 4f)
                            {
                                // Lane choice: a negative value gives Down, or None at exactly -2.
                                // A value above Select gives Right from lane 1, Left from lane 3,
                                // and from lane 2 Right if jumpAble[0] > jumpAble[2], else Left.
                                // Any other value gives Up.
                                switch (NewBehaviourScript.way)
                                {
                                    case 1:
                                        
                                        if (jumpAble[NewBehaviourScript.way- 1] < 0f)
                                        {
                                            if (jumpAble[NewBehaviourScript.way -1] != -2f)
                                                NewBehaviourScript.instance.direction = NewBehaviourScript.Direction.Down;
                                            else
                                                NewBehaviourScript.instance.direction = NewBehaviourScript.Direction.None;
                                        }
                                        else if (jumpAble[NewBehaviourScript.way - 1] > PlayerPrefs.GetFloat("Select"))
                                            NewBehaviourScript.instance.direction = NewBehaviourScript.Direction.Right;
                                        else
                                            NewBehaviourScript.instance.direction = NewBehaviourScript.Direction.Up;
                                        
                                        break;
                                    case 2:
                                        if (jumpAble[NewBehaviourScript.way - 1] < 0f)
                                        {
                                            if (jumpAble[NewBehaviourScript.way - 1] != -2f)
                                                NewBehaviourScript.instance.direction = NewBehaviourScript.Direction.Down;
                                            else
                                                NewBehaviourScript.instance.direction = NewBehaviourScript.Direction.None;
                                        }
                                        else if (jumpAble[NewBehaviourScript.way - 1] > PlayerPrefs.GetFloat("Select"))
                                            if (jumpAble[0] > jumpAble[2])
                                            NewBehaviourScript.instance.direction = NewBehaviourScript.Direction.Right;
                                            else
                                                NewBehaviourScript.instance.direction = NewBehaviourScript.Direction.Left;
                                        else
                                            NewBehaviourScript.instance.direction = NewBehaviourScript.Direction.Up;
                                        break;

                                    case 3:
                                        if (jumpAble[NewBehaviourScript.way - 1] < 0f)
                                        {
                                            if (jumpAble[NewBehaviourScript.way - 1] != -2f)
                                                NewBehaviourScript.instance.direction = NewBehaviourScript.Direction.Down;
                                            else
                                                NewBehaviourScript.instance.direction = NewBehaviourScript.Direction.None;
                                        }
                                        else if (jumpAble[NewBehaviourScript.way - 1] > PlayerPrefs.GetFloat("Select"))
                                            NewBehaviourScript.instance.direction = NewBehaviourScript.Direction.Left;
                                        else
                                            NewBehaviourScript.instance.direction = NewBehaviourScript.Direction.Up;
                                        break;

                                }
                            }
                            else
                            {
                                if (transform.position.z < fol.position.z - 4f)
                                    NewBehaviourScript.instance.direction = NewBehaviourScript.Direction.None;
                            }
                        }
                        else
                        {
                            if (transform.position.z < fol.position.z - 4f)
                                NewBehaviourScript.instance.direction = NewBehaviourScript.Direction.None;
                        }
                    }
                    else
                    {
                        // Once the piece is more than 4 behind the hero, the hint is cleared.
                        if (transform.position.z < fol.position.z - 4f)
                            NewBehaviourScript.instance.direction = NewBehaviourScript.Direction.None;
                    }
                }
                else
                {
                    if (transform.position.z < fol.position.z - 4f)
                        NewBehaviourScript.instance.direction = NewBehaviourScript.Direction.None;
                }

            }
            else
            {
                NewBehaviourScript.instance.direction = NewBehaviourScript.Direction.None;
            }
        }

    }
		
}
