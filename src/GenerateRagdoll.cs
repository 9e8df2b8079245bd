/*
 * Runs a ragdoll round. It hides the regular win items, switches on the ragdoll scene and the wall
 * mover, then watches the falling body until it comes to rest. When the body stays low and nearly
 * still, a delayed RagdollWin runs. Depending on the heart count, it either ends the round as won,
 * saving the score and showing the panel, or flags that a respawn is due. The public static score
 * and respawn flag are reset in Awake. Block placing mirrors the train level's but always goes
 * through the object pool.
 */
using UnityEngine;

public class GenerateRagdoll : MonoBehaviour
{
    int Level;

    public GameObject Loc_Ragdoll;

    public GameObject wallMover;

    public Transform[] Blocks_active;
    public GameObject block_end;

    public GameObject cont_bonus;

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
    public Transform[] ui;

    bool lastVagon;
    float oldY;

    [Header("Ragdoll Win Panel")]
    public GameObject NormalPanel;
    public GameObject RagdollPanel;
    public GameObject RagdollScorePanel;
    public UILabel scoreWinLabel;

    [Header("Ragdoll Game Panel")]
    public UITexture scoreIcon;
    public UILabel scoreLabel;

    /// <summary>
    /// Reset to 0 in Awake; on a win RagdollWin adds it to the total saved under crutch.
    /// </summary>
    public static int currentScore;

    /// <summary>
    /// Set when the body came to rest without 3 hearts; while it is true, FixedUpdate stops
    /// checking for rest.
    /// </summary>
    public static bool readyRespawn;

    void Awake()
    {
        lastVagon = false;
        currentScore = 0;
        readyRespawn = false;
    }

    // Use this for initialization
    void Start()
    {
        scoreLabel.text = "0";

        oldY = 0;
        if (girls != null)
        {
            girls.SetActive(false);
        }

        // Each ui entry is hidden; girls is optional and skipped when unassigned.
        foreach (Transform tr in ui)
        {
            tr.gameObject.SetActive(false);
        }

        hips = GameObject.FindGameObjectWithTag("fall").GetComponent<Rigidbody>();

        third = 0;

        Loc_Ragdoll.SetActive(true);

        wallMover.SetActive(true);

        Level = PlayerPrefs.GetInt("Level");

        train_len = 34.15f;
        tunnel_len = 68.32f;

        train_x = -0.35f;
        tunnel_x = 0;

        // Only the trigger's z matters; after both assignments it is 17.08.
        train_gen_dot = new Vector3(train_x, train_lev, train_len / 2);
        train_gen_dot = new Vector3(tunnel_x, tunnel_lev, tunnel_len / 4);
    }

    /// <summary>
    /// oldY is updated only while the rest check applies, so it holds the height from the previous
    /// qualifying step.
    /// </summary>
    void FixedUpdate()
    {
        // Counts as resting only below height 0.4 and while the game state is running.
        if (hips.transform.position.y < 0.4 && NGameMenu.Instance.State == NGameMenu.NGameMenuState.running
            && !readyRespawn)
        {
            // Still means the body moved less than 0.05 since that step. A resting body schedules
            // RagdollWin once: after 3 s with 3 hearts, or 1 s otherwise. Any larger movement
            // cancels the pending call, so the body must stay still for the whole delay.
            if (Mathf.Abs(hips.transform.position.y - oldY) < 0.05f)
            {
                if (!IsInvoking("RagdollWin"))
                {
                    if (GAME_CONTROLLER.heartCount == 3)
                    {
                        Invoke("RagdollWin", 3);
                    }
                    else
                    {
                        Invoke("RagdollWin", 1);
                    }
                }
            }
            else
            {
                if (IsInvoking("RagdollWin"))
                {
                    CancelInvoke("RagdollWin");
                }
            }

            oldY = hips.transform.position.y;
        }
    }

    /// <summary>
    /// Unless EnergyBought is 1, this raises Energy by one, up to LevelSelect.maxEnergy, then sets
    /// the slider to 1 - Energy / 3; for example, Energy 2 gives 1/3.
    /// </summary>
    void EnergyDown()
    {
        if (PlayerPrefs.GetInt("EnergyBought") != 1)
        {
            if (PlayerPrefs.GetInt("Energy") < LevelSelect.maxEnergy)
            {
                PlayerPrefs.SetInt("Energy", PlayerPrefs.GetInt("Energy") + 1);
            }
            GameObject.FindGameObjectWithTag("EnergySlider").GetComponent<UISlider>().value = 1 - (float)PlayerPrefs.GetInt("Energy") / 3;
        }
    }

    /// <summary>
    /// Hearts are checked again when the call fires. With 3, the round is won: the menu is told,
    /// the win panel is shown, an interstitial is offered after 0.3 s, and the score is added to
    /// the crutch total. Otherwise only readyRespawn is set.
    /// </summary>
    void RagdollWin()
    {
        if (GAME_CONTROLLER.heartCount == 3) 
        {
            NGameMenu.Instance.OnWon();

            EnabledRagdollWinPanel();

            Invoke("Interstitial", 0.3f);

            PlayerPrefs.SetInt("crutch", PlayerPrefs.GetInt("crutch") + currentScore);
            print("SCORE - " + currentScore);
            print("SCORE PREFS - " + PlayerPrefs.GetInt("crutch"));
        }
        else
        {
            readyRespawn = true;
        }
    }

    void Interstitial()
    {
        // The ad is shown only when LevelSelect._iosAdMobMediation is set.
        if (LevelSelect._iosAdMobMediation)
        {
            AMEvents.Ad.Interstitial.ShowInterstitial();
        }

    }

    /// <summary>
    /// Only Ragdoll mode gets the score panel. A clip from vozglas1 to vozglas3 plays at random,
    /// the score is written, and the panel's alpha, rotation and scale tweens are switched on. Any
    /// other mode shows the normal panel.
    /// </summary>
    void EnabledRagdollWinPanel()
    {
        if (GAME_CONTROLLER.GameMode == "Ragdoll")
        {
            SoundPlayer.Instance.Play("vozglas" + Random.Range(1, 4), 1);

            scoreWinLabel.text = "" + currentScore;

            RagdollPanel.SetActive(true);
            NormalPanel.SetActive(false);

            RagdollScorePanel.GetComponent<TweenAlpha>().enabled = true;
            RagdollScorePanel.GetComponent<TweenRotation>().enabled = true;
            RagdollScorePanel.GetComponent<TweenScale>().enabled = true;
        }
        else
        {
            NormalPanel.SetActive(true);
            RagdollPanel.SetActive(false);
        }
    }

    void GenerateTunnelFirstTime()
    {
        for (int i = 0; i < 4; i++)
        {
            tunnel_LastZ += tunnel_step;

            lastTunnelBlock = ObjectPool.Spawn(ObjectPool.instance.startupPools[1].prefab, new Vector3(tunnel_x, tunnel_lev,
                                                                               tunnel_LastZ),
                                                                               Quaternion.Euler(-90, 0, 0));
        }
    }

    /// <summary>
    /// Uses tunnel_lastZ_dynamic as the last block's z. The pattern is two blocks from pool 1, then
    /// one from a random pool between 2 and 7.
    /// </summary>
    void GenerateOtherTunnelBlocks()
    {
        tunnel_LastZ = tunnel_lastZ_dynamic + tunnel_step;
        third++;
        if (third < 3)
        {
            lastTunnelBlock = ObjectPool.Spawn(ObjectPool.instance.startupPools[1].prefab, new Vector3(tunnel_x, tunnel_lev,
                                                                                   tunnel_LastZ),
                                                                                   Quaternion.Euler(-90, 0, 0));
        }
        else
        {
            // After a death or the closing block, third is not reset, so every later block comes
            // from pool 1.
            if (!CollideControl.death && !lastVagon)
            {
                int rand = Random.Range(2, 8);

                lastTunnelBlock = ObjectPool.Spawn(ObjectPool.instance.startupPools[rand].prefab, new Vector3(tunnel_x, tunnel_lev,
                                                                                   tunnel_LastZ),
                                                                                   Quaternion.Euler(-90, 0, 0));

                third = 0;
            }
            else
            {
                lastTunnelBlock = ObjectPool.Spawn(ObjectPool.instance.startupPools[1].prefab, new Vector3(tunnel_x, tunnel_lev,
                                                                                   tunnel_LastZ),
                                                                                   Quaternion.Euler(-90, 0, 0));
            }
        }
    }

    void GenerateEasy()
    {
        // Adds two plain blocks from pool 0 while the run is more than 50 short of
        // GAME_CONTROLLER.Distance; after that it places one closing block from pool 8, only once.
        if (NewBehaviourScript.dist < GAME_CONTROLLER.Distance - 50)
        {
            for (int i = 0; i < 2; i++)
            {
                train_LastZ += train_step;

                ObjectPool.Spawn(ObjectPool.instance.startupPools[0].prefab, new Vector3(train_x, train_lev, train_LastZ),
                                            Quaternion.Euler(-90, 0, 0));
            }
        }
        else if (!lastVagon)
        {
            train_LastZ += train_step;
            ObjectPool.Spawn(ObjectPool.instance.startupPools[8].prefab,
                                                                                     new Vector3(train_x, train_lev,
                                                                                       train_LastZ),
                                                                                               Quaternion.Euler(-90, 0, 0));
            lastVagon = true;
        }
    }

    /// <summary>
    /// True when the points are under 2 apart, that is, when the squared distance is below 4.
    /// </summary>
    public bool V3Equal(Vector3 a, Vector3 b)
    {
        return Vector3.SqrMagnitude(a - b) < 4;
    }

    /// <summary>
    /// Shuffles 1 to 6 by rejection: a draw fills the slot only if it is still present in u, which
    /// is then zeroed; otherwise the slot draws again.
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
