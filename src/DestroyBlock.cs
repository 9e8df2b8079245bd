/*
 * Manages one track piece in the runner. Each physics step it measures how far the hero, and in
 * Story or Runners the Enemy-tagged chaser, has gone past it. Once the trailing runner is far
 * enough past, the piece replaces itself with two pooled prefabs 8 units apart. It also arms its
 * box colliders as runners close in and hides its renderers outside a view window. Start reads
 * game mode, map and Rotator state once to fix the removal distance, the pool index and the lane
 * table. OnEnable resets per-use state each time the piece is reactivated, and Update moves the
 * chaser off the piece on the frame the hero's death flag clears.
 */
using UnityEngine;
using UnityEngine.UI;

public class DestroyBlock : MonoBehaviour 
{
    private Transform fol;
    private Transform enemy_fol;

    public SkinnedMeshRenderer meshSkin;
    public SkinnedMeshRenderer meshSkin2;
    public Transform idle_block;

    /// <summary>
    /// Marks a piece on the chaser's side. Such a piece skips the lane warning and the hint, never
    /// sets deathpoint, uses pool entry 11 in GameType 0, and splits collider arming between the
    /// chaser and the hero.
    /// </summary>
    public bool Enemy;
    /// <summary>
    /// How far a runner must be past the piece before it is replaced. Start sets it from the map or
    /// from the Versus formula; any map name not listed in Start leaves it at 0.
    /// </summary>
    private float destroyDistance;
    private float handDistance;
    private float passedDistance;
    private float aheadDistance;
    private float enemyPassedDistance;
    private int Level;
    /// <summary>
    /// Z gap between the two replacement prefabs spawned on removal.
    /// </summary>
    private float backPoint = 8f;
    /// <summary>
    /// Renderers switch off when the piece is more than visibleDistance ahead of the hero or more
    /// than meshOffDist behind him.
    /// </summary>
    private float visibleDistance = 96f;
    private int colliderOnDist = 16;
    private int meshOffDist = 16;
    /// <summary>
    /// Death flag seen on the previous Update, so the chaser shift in Update runs only on the frame
    /// the flag goes from true to false.
    /// </summary>
    private bool old_death;
    private Rotator rotatorComponent;
    /// <summary>
    /// Set to -8 for a piece whose Rotator reports Rotated == 1, otherwise 0. It shortens the
    /// Versus removal distance and shifts the chaser window in Update.
    /// </summary>
    private int rotateOffset;
    private Vector3 tempPos;
    private Vector3 tempPosBlock;
    private Vector3 tempPos2;

    [Header("Warning Lines")]
    public float[] jumpAble;
    /// <summary>
    /// Index into ObjectPool.instance.startupPools for the prefab spawned on removal.
    /// </summary>
    private int step;

    private MeshRenderer mesh;
    public BoxCollider[] boxColliders;
    /// <summary>
    /// Set once the arming condition in FixedUpdate fires. OnEnable clears it so a reused piece
    /// arms again.
    /// </summary>
    private bool collidersSwitched;
    private int t;

    //cach variables
    private Transform _transform;
    /// <summary>
    /// FixedUpdate measures against this cached z, so any movement of the piece along z while it is
    /// active is not picked up.
    /// </summary>
    private float _transformPositionZ;
    private float _folPositionZ;
    private float _enemyFolPositionZ;
    /// <summary>
    /// Fixed in Start from whether EnemyControl.animator existed then; it gates all of Update.
    /// </summary>
    private bool needCheckEnemy;

	void Start () 
    {
        _transform = transform;
        _transformPositionZ = _transform.position.z;

        if (EnemyControl.animator != null)
            needCheckEnemy = true;
        else
            needCheckEnemy = false;

        // A Rotator with Rotated == 1 gives an offset of -8; no Rotator, or any other value, gives
        // 0.
        rotatorComponent = _transform.GetComponent<Rotator>();
        if (rotatorComponent != null)
        {
            if (rotatorComponent.Rotated == 1)
            {
                rotateOffset = -8;
            }
            else
                rotateOffset = 0;
        }
        else
            rotateOffset = 0;

        // For a rotated piece the outer lanes trade values, so lane 1 reads the old lane 3 value
        // and lane 3 the old lane 1 value. Start runs once per component, so a pooled piece is not
        // swapped again on reuse.
        if (rotatorComponent != null && rotatorComponent.Rotated == 1)
        {
            float temp;
            temp = jumpAble[0];
            jumpAble[0] = jumpAble[2];
            jumpAble[2] = temp;
        }

        handDistance = 4f;
        // Pool index is 11 for chaser pieces and 0 otherwise in GameType 0, and 0 in Versus. Other
        // modes keep the default 0.
        if (GAME_CONTROLLER.GameMode == "Story" || GAME_CONTROLLER.GameMode == "Runners")
        {
            if(GAME_CONTROLLER.GameType == 0)
            {
                if (Enemy)
                    step = 11;
                else
                    step = 0;
            }
            
            if(GAME_CONTROLLER.GameType == GAME_CONTROLLER.VERSUS)
                step = 0;
        }

        fol = GAME_CONTROLLER.HeroTransform;
        Level = GAME_CONTROLLER.Level;

        if(GAME_CONTROLLER.GameMode == "Story" || GAME_CONTROLLER.GameMode == "Runners")
		{	
            // The chaser is looked up once. If nothing is tagged Enemy at this point, enemy_fol
            // stays null.
            if(GameObject.FindGameObjectWithTag ("Enemy") != null)
            {
                enemy_fol = GameObject.FindGameObjectWithTag ("Enemy").transform;
            }

            if(GAME_CONTROLLER.GameType == 0)
			{
                string map = PlayerPrefs.GetString("Map");
                // Street, Roof and an empty map name give 13; Port gives 14.
                switch (map)
                {
                    case "Street":
                        destroyDistance = 13f;
                        break;
                    case "Port":
                        destroyDistance = 14f;
                        break;
                    case "Roof":
                        destroyDistance = 13f;
                        break;
                    case "":
                        destroyDistance = 13f;
                        break;
                }
			}

			if(GAME_CONTROLLER.GameType == GAME_CONTROLLER.VERSUS)
			{
				// Unrotated piece: 9 + 0 + 4 = 13. Rotated piece: 9 - 8 + 4 = 5.
				destroyDistance = 9 + rotateOffset + 4;
			}
        }

        old_death = false;

        // The plain MeshRenderer is used only when no skinned renderer is assigned.
        if(meshSkin == null && _transform.GetComponent<MeshRenderer>() != null)
        {
            mesh = _transform.GetComponent<MeshRenderer>();	
        }
	}
    void OnEnable()
    {
        // A reactivated piece may sit at a new z, so z is re-read here. All colliders start off
        // until FixedUpdate arms them.
        _transformPositionZ = transform.position.z;

        for (t = 0; t < boxColliders.Length; ++t)
        {
            boxColliders[t].enabled = false;
        }
        collidersSwitched = false;
    }
	void FixedUpdate () 
    {
        _folPositionZ = fol.position.z;
        // Without an object tagged Enemy at Start, the chaser counts as level with the hero.
        _enemyFolPositionZ = enemy_fol != null ? enemy_fol.position.z : _folPositionZ;

        // These run before the removal checks, so a piece removed in this step still updates the
        // warning and the hint first.
        WarningLine();
        HelpHands ();

        // Positive once the hero is past the piece. Example: piece at 100 and hero at 110 give
        // passed 10 and ahead -10.
        passedDistance = (_folPositionZ - _transformPositionZ);
        aheadDistance = -(passedDistance);	
        enemyPassedDistance = (_enemyFolPositionZ - _transformPositionZ);

        if(GAME_CONTROLLER.GameMode == "Story" || GAME_CONTROLLER.GameMode == "Runners")
        {
            // Removal waits until the hero is beyond z -3 and only happens while he is not dead.
            if(GAME_CONTROLLER.GameType == 0 && _folPositionZ > -3f && !CollideControl.death)
            {
                // The trailing runner decides. When the chaser is ahead of the hero, the hero's
                // distance past the piece is checked; otherwise the chaser's is.
                if(_enemyFolPositionZ > _folPositionZ)
                {
                    if(passedDistance > destroyDistance && _folPositionZ > _transformPositionZ)
                    {
                        // For hero pieces only, once the hero is beyond z 16,
                        // CollideControl.deathpoint is set to a z 16 past this piece.
                        if(!Enemy && _folPositionZ > 16f)
                        {
                            CollideControl.deathpoint = _transformPositionZ + 16f;
                        }

                        // Example with destroyDistance 13 and the piece at z 100: the hero at
                        // 113.5 is 13.5 past, so prefabs spawn at z 100 and 92 and deathpoint
                        // becomes 116.
                        tempPosBlock = _transform.position;

                        ObjectPool.Spawn(ObjectPool.instance.startupPools[step].prefab, tempPosBlock, Quaternion.Euler(-90f, 0f, 0f));

                        tempPosBlock.z -= backPoint;
                        ObjectPool.Spawn(ObjectPool.instance.startupPools[step].prefab, tempPosBlock, Quaternion.Euler(-90f, 0f, 0f));

                        // Return skips the collider and renderer updates for the recycled piece.
                        ObjectPool.Recycle(gameObject);									
                        return;
                    }
                }
                else
                {
                    if(enemyPassedDistance > destroyDistance && _enemyFolPositionZ > _transformPositionZ)
                    {
                        if(!Enemy && _folPositionZ > 16f)
                        {
                            CollideControl.deathpoint = _transformPositionZ + 16f;
                        }

                        tempPosBlock = _transform.position;

                        ObjectPool.Spawn(ObjectPool.instance.startupPools[step].prefab, tempPosBlock, Quaternion.Euler(-90f, 0f, 0f));

                        tempPosBlock.z -= backPoint;
                        ObjectPool.Spawn(ObjectPool.instance.startupPools[step].prefab, tempPosBlock, Quaternion.Euler(-90f, 0f, 0f));

                        ObjectPool.Recycle(gameObject);									
                        return;
                    }
                }

                // A hero piece is also replaced once the hero alone is far enough past, even while
                // the chaser still trails it. This path does not return, so the collider and
                // renderer code still runs this step.
                if(passedDistance > destroyDistance && _folPositionZ > _transformPositionZ && !Enemy)
                {
                    if(!Enemy && _folPositionZ > 16f)
                    {
                        CollideControl.deathpoint = _transformPositionZ + 16f;
                    }

                    tempPosBlock = _transform.position;

                    ObjectPool.Spawn(ObjectPool.instance.startupPools[step].prefab, tempPosBlock, Quaternion.Euler(-90f, 0f, 0f));

                    tempPosBlock.z -= backPoint;
                    ObjectPool.Spawn(ObjectPool.instance.startupPools[step].prefab, tempPosBlock, Quaternion.Euler(-90f, 0f, 0f));

                    ObjectPool.Recycle(gameObject);	
                }
            }

            // Versus checks only the hero and spawns the prefabs unrotated. It sets deathpoint 8
            // past a rotated piece instead of 16.
            if(GAME_CONTROLLER.GameType == GAME_CONTROLLER.VERSUS && _folPositionZ > -3f && !CollideControl.death)
            {
                if(passedDistance > destroyDistance && _folPositionZ > _transformPositionZ)
                {
                    if(!Enemy && _folPositionZ > 16f)
                    {
                        if(rotatorComponent != null)
                        {
                            if(rotatorComponent.Rotated == 0)
                            {
                                CollideControl.deathpoint = _transformPositionZ + 16f;
                            }
                            else
                            {
                                CollideControl.deathpoint = _transformPositionZ + 8f;
                            }
                        }
                        else
                        {
                            CollideControl.deathpoint = _transformPositionZ + 16f;
                        }
                    }

                    tempPosBlock = _transform.position;

                    ObjectPool.Spawn(ObjectPool.instance.startupPools[step].prefab, tempPosBlock, Quaternion.Euler(0f, 0f, 0f));

                    tempPosBlock.z -= backPoint;
                    ObjectPool.Spawn(ObjectPool.instance.startupPools[step].prefab, tempPosBlock, Quaternion.Euler(0f, 0f, 0f));

                    ObjectPool.Recycle(gameObject);										
                }
            }

        }

        // Colliders arm once, when the relevant runner comes within 8 units. A piece already
        // passed also counts, because its ahead distance is negative.
        if (!collidersSwitched)
        {
            if (!Enemy)
            {
                if (aheadDistance < 8f)
                {
                    for (t = 0; t < boxColliders.Length; ++t)
                    {
                        boxColliders[t].enabled = true;
                    }
                    collidersSwitched = true;
                }
            }
            else
            {
                // On a chaser piece, colliders from index 1 up arm when the chaser is within 8
                // units, and that ends the check. Collider 0 arms when the hero is within 8 units,
                // but this is tested only up to the step in which the chaser arms the rest.
                if (-enemyPassedDistance < 8f)
                {
                    for (t = 1; t < boxColliders.Length; ++t)
                    {
                        boxColliders[t].enabled = true;
                    }
                    collidersSwitched = true;
                }
                if (aheadDistance < 8f && boxColliders.Length > 0)
                {
                    boxColliders[0].enabled = true;
                }
            }           
        }
        // Renderers are on only inside the window from 96 ahead of the hero to 16 behind him; a
        // piece 100 ahead or 20 behind is hidden. With no skinned renderer and no MeshRenderer,
        // nothing is toggled.
        if (meshSkin == null)
        {			
            if(mesh != null)
            {
                if(aheadDistance > visibleDistance || passedDistance > meshOffDist)
                    mesh.enabled = false;
                else
                    mesh.enabled = true;
            }
        }
        else
        {
			if(aheadDistance > visibleDistance || passedDistance > meshOffDist)
			{
                meshSkin.enabled = false;
                if(meshSkin2 != null)
                    meshSkin2.enabled = false;
			}
			else
			{
				meshSkin.enabled = true;
				if(meshSkin2 != null)
					meshSkin2.enabled = true;
			}
        }
	}

    void Update()
    {   
        if(needCheckEnemy)
        {
            if(GAME_CONTROLLER.GameMode == "Story" || GAME_CONTROLLER.GameMode == "Runners")
            {
                if(GAME_CONTROLLER.GameType == 0)
                {
                    // Runs only on the Update where the death flag has just cleared. For a chaser
                    // piece, if the chaser is between 2 units behind the piece and 6 ahead of it,
                    // and no more than 2 behind the hero, the chaser moves back 6. Example: piece
                    // at 50, chaser at 53, hero at 52, so the chaser goes to 47.
                    if(!CollideControl.death && old_death && Enemy)
                    {
                            if(enemy_fol.position.z> transform.position.z - 2f)
                            {
                                if(enemy_fol.position.z< transform.position.z + 6f)
                                {
                                    if(enemy_fol.position.z > fol.position.z - 2f)
                                    {
                                        tempPos2 = enemy_fol.position;
                                        tempPos2.z -= 6f;
                                        enemy_fol.position = tempPos2;
                                    }
                                }
                            }
                    }
                    old_death = CollideControl.death;
                }
                if(GAME_CONTROLLER.GameType == GAME_CONTROLLER.VERSUS)
                {
                    // Versus applies the same test to any piece, with the window shifted by
                    // rotateOffset, and moves the chaser forward 6 instead. Example: a rotated
                    // piece at 50 gives a window from 40 to 48.
                    if(!CollideControl.death && old_death)
                    {
                        if(enemy_fol.position.z > transform.position.z - 2f + rotateOffset)
                        {
                            if(enemy_fol.position.z < transform.position.z + 6f + rotateOffset)
                            {
                                if(enemy_fol.position.z > fol.position.z - 2f)
                                {
                                    print ("CHANGE POSITION");
                                    tempPos2 = enemy_fol.position;
                                    tempPos2.z += 6f;
                                    enemy_fol.position = tempPos2;
                                }
                            }
                        }
                    }
                    old_death = CollideControl.death;
                }
            }
        }
    }
	
    /// <summary>
    /// Sets the shared warning when the hero's lane height on this piece, not yet passed, is above
    /// the selected value; way is 1 to 3 and indexes jumpAble directly.
    /// </summary>
    private void WarningLine()
    {
        // Only hero pieces write the shared flag, and only while the piece is ahead of the hero by
        // less than destroyDistance + 3, which is 16 for a distance of 13. jumpAble is read at way
        // - 1. When several pieces are in range, the last one to run in the step sets the value.
        if (!Enemy)
        {
            if (transform.position.z - fol.position.z < destroyDistance + 3f && transform.position.z > fol.position.z)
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
         
        // The hint runs only when the saved tutorial value is 1. If Line is not 1, or the hero is
        // dead, the direction is cleared to None.
        if (PlayerPrefs.GetInt("tutorial") == 1)
        {
            if (PlayerPrefs.GetInt("Line") == 1 && !CollideControl.death)
            {       
                // A piece up to 10 ahead and at most 4 behind widens the hint window to 10 when
                // its lane value is above Select, and narrows it to 4 otherwise. handDistance
                // keeps its last value once the piece leaves that range.
                if(!Enemy)
                {
                    if (transform.position.z - fol.position.z < 10f)
                    {
                        if (transform.position.z > fol.position.z - 4f)
                        {
                            if (jumpAble[NewBehaviourScript.way - 1] > PlayerPrefs.GetFloat("Select"))
                                handDistance = 10f;
                            else
                                handDistance = 4f;
                        }
                    }
                }
                
                if (!Enemy)
                {
                    if (transform.position.z - fol.position.z < handDistance)
                    {
                        if (transform.position.z > fol.position.z - 4f)
                        {
                            // Per lane: a negative value asks for Down, except -2, which gives
                            // None. A value above Select asks for a sidestep: Right from lane 1,
                            // Left from lane 3, and from lane 2 Right when jumpAble[0] exceeds
                            // jumpAble[2], else Left. Any other value asks for Up.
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
                            // Once the piece is more than 4 behind the hero, the hint is cleared.
                            if (!Enemy)
                            {
                                if (transform.position.z < fol.position.z - 4f)
                                    NewBehaviourScript.instance.direction = NewBehaviourScript.Direction.None;
                            }
                        }
                    }
                    else
                    {
                        if (!Enemy)
                        {
                            if (transform.position.z < fol.position.z - 4f)
                                NewBehaviourScript.instance.direction = NewBehaviourScript.Direction.None;
                        }
                    }
                }
                else
                {
                    if (!Enemy)
                    {
                        if (transform.position.z < fol.position.z - 4f)
                            NewBehaviourScript.instance.direction = NewBehaviourScript.Direction.None;
                    }
                }

            }
            else
            {               
                NewBehaviourScript.instance.direction = NewBehaviourScript.Direction.None;
            }
        }

    }
		
}
