/*
 * Handles a static track piece with no lane data. Each physics step it recycles the piece once the
 * hero is more than 33 units past it, in Story or Runners with GameType 0 or 3. It arms its box
 * colliders once the hero is within 16 units and shows its MeshRenderer only from 96 ahead of the
 * hero to 20 behind. OnEnable and OnDisable reset its state for pool reuse.
 */
using UnityEngine;

public class DestroyIdleBlock : MonoBehaviour 
{
    private Transform fol;
    private Transform enemy_fol;
    public bool Enemy;
    private float delDistance = 33f;
    private float passedDistance;
    private float aheadDistance;
    private float temp_distance3;
    private float visibleDistance = 96f;
    private int colliderOnDist = 16;
    private int meshOffDist = 20;

    private MeshRenderer mesh;
    public BoxCollider[] boxColliders;
    private bool collidersSwitched;
    private int t;

    //memory care
    private Transform _transform;
    private float _transformPositionZ;
    private float _folPositionZ;
    /// <summary>
    /// Game mode and type are cached once in Start, so later changes are not seen by this instance.
    /// </summary>
    private string gamemode;
    private int gametype;

	void Start () 
    {
        _transform = transform;
        _transformPositionZ = _transform.position.z;

		mesh = _transform.GetComponent<MeshRenderer> ();

        fol = GAME_CONTROLLER.HeroTransform;
        gamemode = GAME_CONTROLLER.GameMode;
        gametype = GAME_CONTROLLER.GameType;

        if (gamemode == "Story" || gamemode == "Runners")
        {
            if (gametype == 0)
            {
                if (GameObject.FindGameObjectWithTag("Enemy") != null)
                {
                    enemy_fol = GameObject.FindGameObjectWithTag("Enemy").transform;
                }
            }
        }

    }
    void OnEnable()
    {
        _transformPositionZ = transform.position.z;

        for (t = 0; t < boxColliders.Length; ++t)
        {
            boxColliders[t].enabled = false;
        }
        collidersSwitched = false;
    }
    /// <summary>
    /// Turns the renderer back on as the piece leaves play, so a reused instance is not left hidden
    /// before its next FixedUpdate.
    /// </summary>
    void OnDisable()
    {
        if (mesh != null)
        {
            mesh.enabled = true;
        }
    }
	
    void FixedUpdate()
    {
        _folPositionZ = fol.position.z;
        passedDistance = (_folPositionZ - _transformPositionZ);
        aheadDistance = -(passedDistance);
        if (gamemode == "Story" || gamemode == "Runners")
        {
                if(gametype == 0)
                {
                if (_folPositionZ > -3f)
                    {
                        // Example: a piece at 100 with the hero at 133.5 is 33.5 behind him, so it
                        // is recycled.
                        if (passedDistance > delDistance && _folPositionZ > _transformPositionZ)
                        {
                                    ObjectPool.Recycle(gameObject);										
                        }
                    }
                }
            if (gametype == 3)
            {
                
                if (_folPositionZ > -3f)
                {
                    if (passedDistance > delDistance && _folPositionZ > _transformPositionZ)
                    {  
                        ObjectPool.Recycle(gameObject);	
                    }
                }

            }
        }
	


        if (!collidersSwitched)
        {
				// An ahead distance below 16 also includes pieces already passed, whose value is
				// negative.
				if (aheadDistance < colliderOnDist)
				{
	                for(t = 0; t < boxColliders.Length; ++t)
	                {
	                    boxColliders[t].enabled = true;
	                }
	                collidersSwitched = true;
				}                   
        }

        if(mesh != null)
        {
	        if(aheadDistance > visibleDistance || passedDistance > meshOffDist)
				mesh.enabled = false;
			else
				mesh.enabled = true;
        }

    }
}
