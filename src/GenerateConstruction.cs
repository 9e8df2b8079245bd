/*
 * Lays out the train level as the hero runs, as one row of train blocks and a parallel row of
 * tunnel blocks. Start sets up the fog and finds the falling body, then places two train blocks
 * and four tunnel blocks. Each fixed step adds two train blocks when the hero nears a trigger
 * point and adds a tunnel block whenever the last one is less than 80 ahead. It also pushes the
 * body back while it sits behind a set point. Once the run distance nears its goal, a single
 * closing block is placed, and after that no more train blocks or varied tunnel blocks are added.
 */
using UnityEngine;

public class GenerateConstruction : MonoBehaviour
{
    int Level;

    public GameObject Loc_Train;

    public Transform[] Blocks_Train;

    public Transform[] Blocks_Tunnel;

    /// <summary>
    /// Train blocks are spaced 17.075 apart starting after z 20.15, and tunnel blocks 17.08 apart
    /// starting after z 20.16; each *_LastZ holds the position of the last block placed in its row.
    /// </summary>
    float train_lev=0;
    float train_step = 17.075f;
    float train_LastZ = 20.15f;

    float tunnel_step = 17.08f;
    float tunnel_lev = 0.2f;
    float tunnel_LastZ = 20.16f;

    float tunnel_lastZ_dynamic;

    int[] temp;
    int[] temp_enemy;

    float train_x;
    float tunnel_x;
    float train_y;
    float tunnel_y;

    float train_len;
    float tunnel_len;

    string row;

    Vector3 train_gen_dot;
    Vector3 tunnel_gen_dot;

    bool turn;
    int third;

    GameObject lastTunnelBlock;

    Rigidbody hips;

    bool push=false;

    public GameObject girls;
    public GameObject ui;

    /// <summary>
    /// Set once the closing train block is placed; from then on no train blocks are added and
    /// tunnel blocks stay plain.
    /// </summary>
    bool lastVagon;

    void Awake()
    {
        lastVagon = false;
    }

	// Use this for initialization
	void Start ()
	{
	    girls.SetActive(false); ui.SetActive(false);
	    // An object tagged fall with a Rigidbody must exist in the scene; FixedUpdate reads and
	    // pushes it every step.
	    hips = GameObject.FindGameObjectWithTag("fall").GetComponent<Rigidbody>();

	    third = 0;

	    Loc_Train.SetActive(true);
        
        RenderSettings.fog = true;
        RenderSettings.fogMode = FogMode.Linear;
        RenderSettings.fogColor = Color.black;

        Level = PlayerPrefs.GetInt("Level");

	    train_len = 34.15f;
        tunnel_len = 68.32f;

        train_x = -0.35f;
        tunnel_x = 0;

        train_gen_dot = new Vector3(train_x, train_lev, train_len / 2);
        // Only the trigger's z is read later; after both assignments it is 68.32 / 4 = 17.08.
        train_gen_dot = new Vector3(tunnel_x, tunnel_lev, tunnel_len/4);

        // Places train blocks at z 37.225 and 54.3, and tunnel blocks at 37.24, 54.32, 71.40 and
        // 88.48.
        GenerateEasy();
        GenerateTunnelFirstTime();
    }
	
	void FixedUpdate ()
    {

        // Fires only while the hero is less than 4 short of the trigger. With the trigger at 17.08
        // and the hero at 13.5, blocks go to 71.375 and 88.45, and the trigger moves 34.15, two
        // block steps, to 51.23.
        if (train_gen_dot.z - GAME_CONTROLLER.HeroTransform.position.z < 4)
        {
            if (train_gen_dot.z > GAME_CONTROLLER.HeroTransform.position.z)
            {
                    GenerateEasy();
                    train_gen_dot.z += train_len;
                }
        }

        // Measured from where the last tunnel block is now, so at most one block is added per step
        // while the gap ahead of the hero is under 80.
        tunnel_lastZ_dynamic = lastTunnelBlock.transform.position.z;
        if (tunnel_lastZ_dynamic - GAME_CONTROLLER.HeroTransform.position.z < 80)
        {
            GenerateOtherTunnelBlocks();
        }

        // While the body sits at local z -4 or less, it gets an 8000 impulse against this object's
        // forward direction on every step; push only limits the log message to once per such
        // stretch.
        if (hips.gameObject.transform.localPosition.z <= -4)
        {
            if (!push)
            {
                print("Upal!!!");
                push = true;
            }

            hips.AddForce(-transform.forward * 8000, ForceMode.Impulse);
        }
        else
        {
            push = false;
        }
	}

    void Update()
    {
    }

    /// <summary>
    /// Each block sits one tunnel step beyond the previous one. Without the pool it clones
    /// Blocks_Tunnel[0]; with the pool it spawns from startup pool 1.
    /// </summary>
    void GenerateTunnelFirstTime()
    {
        for (int i = 0; i < 4; i++)
        {
            tunnel_LastZ += tunnel_step;

            if (!GAME_CONTROLLER._objectPool)
            {
                lastTunnelBlock = Instantiate(Blocks_Tunnel[0], new Vector3(tunnel_x, tunnel_lev,
                                               tunnel_LastZ),
                                               Quaternion.Euler(-90, 0, 0)).gameObject;
            }
            else
            {
                lastTunnelBlock = ObjectPool.Spawn(ObjectPool.instance.startupPools[1].prefab, new Vector3(tunnel_x, tunnel_lev,
                                                                                   tunnel_LastZ),
                                                                                   Quaternion.Euler(-90, 0, 0));
            }
        }
    }

    /// <summary>
    /// The pattern is plain, plain, varied, then repeats. Random.Range(2, 8) gives 2 to 7, used as
    /// a pool index, or minus one as a Blocks_Tunnel index from 1 to 6. After a death or the
    /// closing block, third is not reset, so every later block stays plain.
    /// </summary>
    void GenerateOtherTunnelBlocks()
    {
        tunnel_LastZ = tunnel_lastZ_dynamic + tunnel_step;
        third++;
        if (third < 3)
        {
            if (!GAME_CONTROLLER._objectPool)
            {
                lastTunnelBlock = Instantiate(Blocks_Tunnel[0], new Vector3(tunnel_x, tunnel_lev,
                                                tunnel_LastZ),
                                                Quaternion.Euler(-90, 0, 0)).gameObject;
            }
            else
            {
                lastTunnelBlock = ObjectPool.Spawn(ObjectPool.instance.startupPools[1].prefab, new Vector3(tunnel_x, tunnel_lev,
                                                                                   tunnel_LastZ),
                                                                                   Quaternion.Euler(-90, 0, 0));
            }
            
        }
        else
        {
            if(!CollideControl.death && !lastVagon)
            {
                int rand = Random.Range(2, 8);

                if (!GAME_CONTROLLER._objectPool)
                {
                    lastTunnelBlock = Instantiate(Blocks_Tunnel[rand-1], new Vector3(tunnel_x, tunnel_lev,
                                                    tunnel_LastZ),
                                                    Quaternion.Euler(-90, 0, 0)).gameObject;
                }
                else
                {
                    lastTunnelBlock = ObjectPool.Spawn(ObjectPool.instance.startupPools[rand].prefab, new Vector3(tunnel_x, tunnel_lev,
                                                                                   tunnel_LastZ),
                                                                                   Quaternion.Euler(-90, 0, 0));
                }

                third = 0;
            }
            else
            {
                if (!GAME_CONTROLLER._objectPool)
                {
                    lastTunnelBlock = Instantiate(Blocks_Tunnel[0], new Vector3(tunnel_x, tunnel_lev,
                                                                                   tunnel_LastZ),
                                                                                   Quaternion.Euler(-90, 0, 0)).gameObject;
                }
                else
                {
                    lastTunnelBlock = ObjectPool.Spawn(ObjectPool.instance.startupPools[1].prefab, new Vector3(tunnel_x, tunnel_lev,
                                                                                   tunnel_LastZ),
                                                                                   Quaternion.Euler(-90, 0, 0));
                }
            }

        }
    }

    void GenerateEasy()
    {
        // Adds two plain blocks per call while the run distance is more than 50 short of the goal.
        // For example, a goal of 1000 gives plain blocks until dist reaches 950.
        if (NewBehaviourScript.dist < GAME_CONTROLLER.Distance - 50)
        {
            for (int i = 0; i < 2; i++)
            {
                train_LastZ += train_step;

                if (!GAME_CONTROLLER._objectPool)
                {
                    GameObject.Instantiate(Blocks_Train[0], new Vector3(train_x, train_lev, train_LastZ),
                                            Quaternion.Euler(-90, 0, 0));
                }
                else
                {
                    ObjectPool.Spawn(ObjectPool.instance.startupPools[0].prefab, new Vector3(train_x, train_lev, train_LastZ),
                                            Quaternion.Euler(-90, 0, 0));
                }
            }
        }
        else if (!lastVagon)
        {
            train_LastZ += train_step;
            // The closing block always comes from startup pool 8, whatever _objectPool says, and
            // is placed only once.
            ObjectPool.Spawn(ObjectPool.instance.startupPools[8].prefab, 
                                                                                     new Vector3(train_x, train_lev,
                                                                                       train_LastZ),
                                                                                               Quaternion.Euler(-90, 0, 0));
            lastVagon = true;
        }
    }

    /// <summary>
    /// True when the points are less than 2 apart, by comparing the squared distance against 4.
    /// </summary>
    public bool V3Equal(Vector3 a, Vector3 b)
    {
        return Vector3.SqrMagnitude(a - b) < 4;
    }

    /// <summary>
    /// Returns the numbers 1 to 6 in random order. A draw from 1 to 6 fills the slot only if it is
    /// still in u, which is then zeroed there; otherwise the slot draws again.
    /// </summary>
    int[] UnicumRandom()
    {
        int[] unic = new int[6];
        int[] u = { 1, 2, 3, 4, 5, 6 };

        for (int i = 0; i < u.Length; i++)
        {
            bool flag = false;
            while (!flag)
            {
                int number = Random.Range(1, 7);

                for (int j = 0; j < u.Length; j++)
                {
                    if (number == u[j])
                    {
                        unic[i] = number;
                        u[j] = 0;
                    }
                }

                if (unic[i] == number)
                {
                    flag = true;
                }
            }
        }

        return unic;
    }
}
