/*
 * Runs one play session of a Unity runner scene. Awake reads mode, type, level and map from
 * PlayerPrefs, spawns the hero and sometimes an enemy, sets the skybox and picks object pools;
 * Start then enables the level generators and chooses which interface panels are visible. Each
 * FixedUpdate fills the progress bar from NewBehaviourScript.dist over Distance, checks the heart
 * counter, and turns the static showWinEvent and showLoseEvent flags, which other code can set,
 * into one-time win or lose screens. Energy is kept in PlayerPrefs as units spent against
 * LevelSelect.maxEnergy; CheckEnergyTimer refills it from saved timestamps every two seconds, and
 * the *_EnergyCheck buttons gate restart, next level and play-back on it. The exit paths ORBC,
 * ONLBC and OMBC add the run's distance and scores to PlayerPrefs before leaving the scene.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text;
using UnityEngine;

public class GAME_CONTROLLER : MonoBehaviour
{
       [Header("Need Life for Video Panel?")]    
    public bool lifeForVideo;
    public Transform lifeForVideoPanel;
    /// <summary>
    /// Start sets this to the opposite of lifeForVideo. While it is true, CheckLives takes the
    /// ordinary death path even when lifeForVideo is set.
    /// </summary>
    public bool watchVideo;
    
    [Header("EnergyTimerPanel")]  
    public GameObject EnergyTimerPanel;

    /// <summary>
    /// Found by tag in Start and may stay null, so CheckEnergyTimer checks it before writing. It is
    /// still null during the CheckEnergyTimer call made from Awake.
    /// </summary>
    private UILabel energyLabel;
    
    [Header("GameType")]
    public static int GameType = 0;
    public const int ARCADE = 1, VERSUS = 3;

    /// <summary>
    /// Compared against "Story", "Ragdoll" and "Runners" throughout this class; any other value
    /// matches none of the mode branches.
    /// </summary>
    public static string GameMode;

    [Header("Hero Prefabs")]
    public Transform[] Hero;

    [Header("Heroes Runners/Ragdoll")]
    public Transform[] HeroesRR;

    /// <summary>
    /// Hero instance created by Load_Hero. On level 0, FixedUpdate reads its z position to start
    /// the slow-motion fade.
    /// </summary>
    public static Transform HeroTransform;

    [Header("Hero Lives")]
    public GameObject heart1;

    public GameObject heart2;

    public GameObject heart3;

    [Header("Enemy Bosses Prefabs")]
    public GameObject[] EnemyBoss;

    [Header("Enemy Prefabs")]
    public GameObject[] Enemy;

    [Header("Skycubes")]
    public Material[] Sky;

    public Light light;

    public Color32 fogColor;

    [Header("Level Progress")]
    public UITexture progressBar;

    [Header("For Progress")]
    private bool showProgressBar;

    public GameObject prBack;

    public GameObject prSlider;

    public GameObject cos1;

    public GameObject cos2;

    public GameObject cos3;

    public GameObject cos4;

    private GameObject tempGameEnemy;

    /// <summary>
    /// Transform of the enemy spawned by Load_Enemy. FixedUpdate compares it with the hero on level
    /// 0, so that path expects Load_Enemy to have run.
    /// </summary>
    private Transform gameEnemy;

    private float enemy_startZ;

    private float startXpos;

    /// <summary>
    /// Static copy of PlayerPrefs "Level". ONLBC writes Level + 1 back to PlayerPrefs before the
    /// next scene loads.
    /// </summary>
    public static int Level;

    /// <summary>
    /// Level length along z, set in Load_Hero: 700 on level 0, 250 + 50 * Level otherwise (level 4
    /// gives 450), and 100000 in Runners mode.
    /// </summary>
    public static float Distance;

    public static bool whoisfirst;

    [Header("Girl")]
    public GameObject girl;

    [Header("Heroes Icon")]
    public UITexture EnemyTex;

    public Texture tex4;

    public Texture tex8;

    public Texture tex12;

    [Header("Achieves")]
    public Texture jump;

    public Texture slide;

    public Texture distance;

    public Texture notdie;

    public GameObject achiv;

    [Header("For Win")]
    public TweenPosition cupTween;

    public GameObject panelCoin;

    public TweenScale coinScale;

    public UILabel calculateLabel;

    public UILabel scoreHero;

    public UILabel coinBonus;

    public GameObject panelScore;

    public GameObject panelBonusCoin;

    public UILabel coins;

    [Header("For Lose")]
    public TweenPosition cupLoseTween;

    public GameObject panelLoseCoin;

    public TweenScale coinLoseScale;

    public UILabel calculateLoseLabel;

    public GameObject panelLoseBonusCoin;

    public UILabel coinsLose;

    private Vector3 enemy_pos;

    [Header("Other")]
    public GameObject noNet;

    public GameObject Restart;

    public GameObject Play;

    private Vector3 restBut;

    public GameObject lineOff;

    public GameObject Arrows;

    public TweenAlpha whiteBack;

    /// <summary>
    /// Set by any code to request the win screen; FixedUpdate calls ShowWin once and clears it.
    /// </summary>
    public static bool showWinEvent;
    
    /// <summary>
    /// Set by OrdinaryDeath, by the Ragdoll loss check or by other code; FixedUpdate calls ShowLose
    /// once and clears it.
    /// </summary>
    public static bool showLoseEvent;

    public bool Help;

    /// <summary>
    /// Static mirrors of the inspector values, copied in Start, so other classes can read them
    /// without a reference to this object.
    /// </summary>
    public static bool _Help;

    public static bool helpJump;

    public bool touchDevice;

    public static bool _touchDevice;

    public bool objectPool;

    public static bool _objectPool;

    /// <summary>
    /// Hearts lost so far, reset to 0 in Awake. CheckLives reacts to the values 1, 2 and 3.
    /// </summary>
    public static int heartCount;

    /// <summary>
    /// Latch that stops CheckLives and the Ragdoll loss check once a death or reward path has
    /// started, so neither fires twice.
    /// </summary>
    public bool _print;

    [Header("POOL")]
    public ObjectPool pool_active;

    public ObjectPool pool_1;

    public ObjectPool pool_2;

    public ObjectPool pool_3;

    public ObjectPool pool_train;

    public ObjectPool pool_ragdoll;

    public ObjectPool pool_constr;
    
    [Header("InterfacePnel")]
    public GameObject interfacePanel;
    public GameObject normalLose;
    public GameObject ragdollGamePanel;
    public GameObject runnersGamePanel;
    public GameObject ragdollWin;
    public GameObject runnersWin;
    public GameObject normalWin;

    [Header("For Windows")]     
    public  GameObject adsPanel;
    public  bool showAdsPanel;    
    public  string paidURL;

    public static bool backSound;
        

    /// <summary>
    /// PlayerPrefs "Map". The code handles "Street", "Port", "Roof", and the empty string, which it
    /// treats the same as "Roof".
    /// </summary>
    private string map;
    /// <summary>
    /// Set when Restart_EnergyCheck opens the energy timer panel. While it is set, later restarts
    /// in this scene do not charge an extra energy unit.
    /// </summary>
    private bool shownEnergyTimePanel;

    public GameObject catchText;

   [Header("For ChartBoost Interstitial")]
    private DateTime dt;

    [Header("For ChartBoost Interstitial")]
    private DateTime dt2;

    [Header("Interstitial interval")]
    public int waitingTime;

    /// <summary>
    /// Shared scratch value: CheckEnergyTimer stores the seconds since the energy stamp here, and
    /// ShowPanel stores the seconds since "RewardTime".
    /// </summary>
    private int seconds;

    private bool level_0;

    public static bool noTimer;

    private float refillSteps;

    /// <summary>
    /// Seconds needed for one refill step in CheckEnergyTimer.
    /// </summary>
    public static float GlobalEnergyWaitingTime = 180;
    /// <summary>
    /// Energy units given back for each whole refill step.
    /// </summary>
    public static int eCount=1;




    /// <summary>
    /// Refills energy from the wall-clock time since the saved stamp: "EnergyTime" is used first,
    /// then "TimeAnchor". Energy counts units spent, so refilling lowers it, but never below
    /// maxEnergy - startEnergy. Example with max 10, start 5, Energy 8: after 400 s, floor(400/180)
    /// = 2, so Energy becomes 6; that is above 5, so a new anchor is set. After 1000 s, 5 steps
    /// give 3, which is clamped to 5 and the anchor is removed.
    /// </summary>
    private void CheckEnergyTimer()
    {
 
        if (PlayerPrefs.HasKey("EnergyTime"))
        {
            seconds = (int)(DateTime.Now.Subtract(Convert.ToDateTime(PlayerPrefs.GetString("EnergyTime"))).TotalSeconds);
        }
        else if (PlayerPrefs.HasKey("TimeAnchor"))
        {
            seconds = (int)(DateTime.Now.Subtract(Convert.ToDateTime(PlayerPrefs.GetString("TimeAnchor"))).TotalSeconds);
        }
        else
        {
            seconds = 0;
        }

        // A result of 0 covers the case where no stamp exists. A refill only happens when more
        // than the start allowance has been spent.
        if (seconds != 0 && PlayerPrefs.GetInt("Energy") > LevelSelect.maxEnergy - LevelSelect.startEnergy)
        {
            // seconds is an int and GlobalEnergyWaitingTime is a float, so this is float division
            // and Floor keeps only whole steps.
            refillSteps = Mathf.Floor(seconds / GlobalEnergyWaitingTime);

            
            if (refillSteps >= 1)
            {
                PlayerPrefs.SetInt("Energy", PlayerPrefs.GetInt("Energy") - eCount*(int)refillSteps);

                if ( PlayerPrefs.GetInt("Energy")<= LevelSelect.maxEnergy - LevelSelect.startEnergy)
                {
                    PlayerPrefs.SetInt("Energy", LevelSelect.maxEnergy - LevelSelect.startEnergy);
                    PlayerPrefs.DeleteKey("TimeAnchor");
                }
                else
                {
                    Date.SetTimeAnchor();
                }
                    
                
                // After a refill the older stamps are dropped, so later checks measure only from
                // TimeAnchor.
                if (PlayerPrefs.HasKey("EnergyTime"))
                {
                    PlayerPrefs.DeleteKey("EnergyTime");
                }

                if (PlayerPrefs.HasKey("WaitingTime"))
                {
                    PlayerPrefs.DeleteKey("WaitingTime");
                }

                if (PlayerPrefs.HasKey("yr"))
                {
                    PlayerPrefs.DeleteKey("yr");
                    PlayerPrefs.DeleteKey("mh");
                    PlayerPrefs.DeleteKey("dy");
                    PlayerPrefs.DeleteKey("hr");
                    PlayerPrefs.DeleteKey("me");
                    PlayerPrefs.DeleteKey("sd");
                }

            }
        }
        
         if (energyLabel)
         {
             // The label shows the energy still available, maxEnergy minus the units spent.
             energyLabel.text = string.Empty + (LevelSelect.maxEnergy - PlayerPrefs.GetInt("Energy"));
         }
    }
    
    

    /// <summary>
    /// Restarts the level and may charge one energy unit first. Ragdoll mode and bought energy
    /// restart for free. In Story-like modes only a run that ended between half and the full
    /// Distance costs a unit, and only while the menu is running; runs past the end or before the
    /// half restart for free. In Runners mode the charge applies when the menu is paused. If all
    /// energy is spent, the energy timer panel opens and no restart happens.
    /// </summary>
    public void Restart_EnergyCheck()
    {
        if (PlayerPrefs.GetInt("EnergyBought") != 1)
        {
            CheckEnergyTimer();
        }

        if (GameMode != "Ragdoll")
        {
            if (PlayerPrefs.GetInt("EnergyBought") != 1)
            {
                if (PlayerPrefs.GetInt("Energy") < LevelSelect.maxEnergy)
                {
                    if (GameMode != "Runners")
                    {
                        if (NewBehaviourScript.dist > Distance)
                        {
                            this.ORBC();
                        }
                        if((NewBehaviourScript.dist >(Distance/2)) && NewBehaviourScript.dist < Distance)
                        {
                            if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.running)
                            {
                                if (!shownEnergyTimePanel)
                                {

                                    // The unit is added to the spent count before ORBC reloads the
                                    // level. The anchor is created only if missing, so repeated
                                    // charges do not push back a refill that is already counting.
                                    PlayerPrefs.SetInt("Energy", PlayerPrefs.GetInt("Energy") + 1);
                                    if (!PlayerPrefs.HasKey("TimeAnchor"))
                                    {
                                        Date.SetTimeAnchor();
                                    }
                                }
                            }

                            this.ORBC();
                        }

                        if (NewBehaviourScript.dist < (Distance/2))
                        {
                            this.ORBC();
                        }
                    }
                    else
                    {
                        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.paused)
                        {
                            if (!shownEnergyTimePanel)
                            {
                                PlayerPrefs.SetInt("Energy", PlayerPrefs.GetInt("Energy") + 1);
                                if (!PlayerPrefs.HasKey("TimeAnchor"))
                                {
                                    Date.SetTimeAnchor();
                                }
                            }


                        }

                        this.ORBC();
                    }
                }
                else
                {
                    // Reached when Energy >= maxEnergy. The panel's EnergyTimerController is
                    // enabled so the countdown runs, and shownEnergyTimePanel blocks a second
                    // charge in this scene.
                    noTimer = false;
                    EnergyTimerPanel.SetActive(true);
                    EnergyTimerPanel.GetComponent<EnergyTimerController>().enabled = true;

                    SoundPlayer.Instance.Play("menu_level_locked");
                    shownEnergyTimePanel = true;

                }
                   

            }
            else
            {
                this.ORBC();
            }
        }
        else
        {
            this.ORBC();
        }
    }
    
    /// <summary>
    /// Gates the next-level button on energy without charging anything. NextLevel runs if energy is
    /// bought or some is left; otherwise the energy timer panel opens.
    /// </summary>
    public void NextLevel_EnergyCheck()
    {
        if (PlayerPrefs.GetInt("EnergyBought") != 1)
        {
            CheckEnergyTimer();
        }

        if (PlayerPrefs.GetInt("EnergyBought") != 1)
        {
            if (PlayerPrefs.GetInt("Energy") < LevelSelect.maxEnergy)
            {
                this.NextLevel();
            }
            else
            {
                noTimer = false;
                EnergyTimerPanel.SetActive(true);
                EnergyTimerPanel.GetComponent<EnergyTimerController>().enabled = true;
                SoundPlayer.Instance.Play("menu_level_locked");
            }
        }
        else
        {
            this.NextLevel();
        }
    }

    /// <summary>
    /// Same gate as NextLevel_EnergyCheck, applied to the play-back button. Ragdoll mode skips it.
    /// </summary>
    public void PlayBack_EnergyCheck()
    {
        if (PlayerPrefs.GetInt("EnergyBought") != 1)
        {
            CheckEnergyTimer();
        }

        if (GameMode != "Ragdoll")
        {
            if (PlayerPrefs.GetInt("EnergyBought") != 1)
            {
                if (PlayerPrefs.GetInt("Energy") < LevelSelect.maxEnergy)
                {

                    NGameMenu.Instance.OnPlayBackButton_Click();

                }
                else
                {
                    noTimer = false;
                    EnergyTimerPanel.SetActive(true);
                    EnergyTimerPanel.GetComponent<EnergyTimerController>().enabled = true;
                    SoundPlayer.Instance.Play("menu_level_locked");
                }

            }
            else
            {
                NGameMenu.Instance.OnPlayBackButton_Click();
            }
        }
        else
        {
            NGameMenu.Instance.OnPlayBackButton_Click();
        }
    }

    /// <summary>
    /// Only enables generator components and never disables any, except GenerateCity on Street.
    /// Story types 0 and VERSUS get the roof generator, plus the city generator unless the map is
    /// Street; ARCADE gets the train generator; Story type 2 gets none here.
    /// </summary>
    private void ActivateGeneration()
    {


        if (GameMode == "Story")
        {
            if ((GameType != ARCADE) && (GameType != 2))
            {
                if (map != "Street")
                {
                    GetComponent<GenerateCity>().enabled = true;
                }
                else
                {
                    GetComponent<GenerateCity>().enabled = false;
                }

                GetComponent<GenerateRoof>().enabled = true;


            }
            else if (GameType == ARCADE)
            {
                GetComponent<GenerateTrain>().enabled = true;
            }



        }

        if (GameMode == "Ragdoll")
        {
            GetComponent<GenerateRagdoll>().enabled = true;
        }

        if (GameMode == "Runners")
        {
            GetComponent<GenerateRoof>().enabled = true;
            GetComponent<GenerateCity>().enabled = true;
            GetComponent<GenerateRunners>().enabled = true;
        }


    }

    /// <summary>
    /// Handler for AMEvents.Ad.CrossClicked, subscribed in Awake. It starts the purchase of product
    /// 0 only when a LAN or carrier network is reachable.
    /// </summary>
    void BuyAds()
    {
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ||
            Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            UnityIAPShop.Instance.BuyNonConsumable(0);
        }
    }

    /// <summary>
    /// Reads the session setup from PlayerPrefs and prepares the scene before any Start runs. map
    /// must be read before Load_Hero, because Load_Hero picks the skybox from it.
    /// </summary>
    void Awake()
    {
        if (lifeForVideoPanel)
        {
            lifeForVideoPanel.gameObject.SetActive(false);
        }

        runnersWin.SetActive(false);
        map = PlayerPrefs.GetString("Map");
        backSound = false;
        GameMode = PlayerPrefs.GetString("GameMode");
        GameType = PlayerPrefs.GetInt("GameType");
        Level = PlayerPrefs.GetInt("Level");
		print("MODE: "+GameMode+" TYPE: "+ GameType + " LEVEL: " + Level);
        // Removed again in OnDisable so the handler does not outlive this scene.
        AMEvents.Ad.CrossClicked += BuyAds;
        this.Load_Hero();
        switch (GameMode)
        {
            case "Story":
                switch (GameType)
                {
                    case 0:
                        this.Load_Enemy();
                        break;
                    case ARCADE:
                        break;
                    case 2:
                        break;
                    case VERSUS:
                        this.Load_Enemy();
                        break;
                    default:
                        break;
                }

                // Looks up the next level's unlock flag, e.g. "level6enabled" on level 5. A value
                // below 1 means the progress bar is shown on the way to the next level.
                if (PlayerPrefs.GetInt("level" + (Level + 1) + "enabled") < 1)
                {
                    showProgressBar = true;
                }
                else
                {
                    showProgressBar = false;
                }

                break;
            case "Ragdoll":
                break;
            case "Runners":
                this.Load_Enemy();
                break;
        }

        // Start assigns this texture again with the opposite mapping, and that later assignment is
        // the one in effect.
        if (PlayerPrefs.GetInt("Line") == 0)
        {
            lineOff.GetComponent<UITexture>().enabled = true;
        }
        else
        {
            lineOff.GetComponent<UITexture>().enabled = false;
        }

        // These statics survive scene reloads, so they are reset here for each new session.
        _print = false;
        heartCount = 0;
        showWinEvent = false;
        showLoseEvent = false;
        panelCoin.SetActive(false);
        panelLoseCoin.SetActive(false);
        coinScale.gameObject.SetActive(false);
        coinLoseScale.gameObject.SetActive(false);
        calculateLabel.gameObject.SetActive(false);
        calculateLoseLabel.gameObject.SetActive(false);
        panelScore.SetActive(false);
        panelBonusCoin.SetActive(false);
        panelLoseBonusCoin.SetActive(false);
        pool_active.startupPoolMode = ObjectPool.StartupPoolMode.Awake;
        if (objectPool) Pool();
        
        // Applies any pending refill before play starts. The label is updated only by later calls,
        // after Start has found it.
        CheckEnergyTimer();
        
    }

    /// <summary>
    /// Marks pooling as active and prepares the one pool that matches the mode, type and map. A map
    /// string not listed here leaves every pool untouched.
    /// </summary>
    public void Pool()
    {
        _objectPool = true;
        switch (GameMode)
        {
            case "Story":
                
                switch (GameType)
                {
                    case 0:
                        switch (map)
                        {
                            case "Street":
                                this.PoolOn_Street();
                                break;
                            case "Port":
                                this.PoolOn_Port();
                                break;
                            case "Roof":
                                this.PoolOn_Roofs();
                                break;
                            case "":
                                this.PoolOn_Roofs();
                                break;
                        }

                        break;
                    case ARCADE:
                        this.PoolOn_Train();
                        break;
                    case 2:
                        this.PoolOn_Ragdoll();
                        break;
                    case VERSUS:
                        this.PoolOn_Constr();
                        break;
                }

                break;
            case "Ragdoll":
                this.PoolOn_Ragdoll();
                break;
            case "Runners":
                switch (map)
                {
                    case "Street":
                        this.PoolOn_Street();
                        break;
                    case "Port":
                        this.PoolOn_Port();
                        break;
                    case "Roof":
                        this.PoolOn_Roofs();
                        break;
                    case "":
                        this.PoolOn_Roofs();
                        break;
                }

                break;
        }
    }

    /// <summary>
    /// Switches pool_1 to start-up creation and deactivates the other five pools.
    /// </summary>
    private void PoolOn_Street()
    {
        pool_1.startupPoolMode = ObjectPool.StartupPoolMode.Start;
        pool_2.gameObject.SetActive(false);
        pool_3.gameObject.SetActive(false);
        pool_train.gameObject.SetActive(false);
        pool_ragdoll.gameObject.SetActive(false);
        pool_constr.gameObject.SetActive(false);
    }

    /// <summary>
    /// Like PoolOn_Street, but for pool_2, and calls CreatePool right away instead of waiting for
    /// start-up.
    /// </summary>
    private void PoolOn_Port()
    {
        pool_2.startupPoolMode = ObjectPool.StartupPoolMode.Start;
        pool_2.CreatePool();
        pool_1.gameObject.SetActive(false);
        pool_3.gameObject.SetActive(false);
        pool_train.gameObject.SetActive(false);
        pool_ragdoll.gameObject.SetActive(false);
        pool_constr.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only changes pool_3's start-up mode; the other pools keep their active state.
    /// </summary>
    private void PoolOn_Roofs()
    {
        pool_3.startupPoolMode = ObjectPool.StartupPoolMode.Start;
    }

    /// <summary>
    /// Deactivates all six map and mode pools.
    /// </summary>
    private void PoolOff()
    {
        pool_1.gameObject.SetActive(false);
        pool_2.gameObject.SetActive(false);
        pool_3.gameObject.SetActive(false);
        pool_train.gameObject.SetActive(false);
        pool_ragdoll.gameObject.SetActive(false);
        pool_constr.gameObject.SetActive(false);
    }

    private void PoolOn_Train()
    {
        pool_1.gameObject.SetActive(false);
        pool_2.gameObject.SetActive(false);
        pool_3.gameObject.SetActive(false);
        pool_train.startupPoolMode = ObjectPool.StartupPoolMode.Start;
        pool_ragdoll.gameObject.SetActive(false);
        pool_constr.gameObject.SetActive(false);
    }

    private void PoolOn_Ragdoll()
    {
        pool_1.gameObject.SetActive(false);
        pool_2.gameObject.SetActive(false);
        pool_3.gameObject.SetActive(false);
        pool_train.gameObject.SetActive(false);
        pool_constr.gameObject.SetActive(false);
        pool_ragdoll.startupPoolMode = ObjectPool.StartupPoolMode.Start;
    }

    private void PoolOn_Constr()
    {
        pool_1.gameObject.SetActive(false);
        pool_2.gameObject.SetActive(false);
        pool_3.gameObject.SetActive(false);
        pool_train.gameObject.SetActive(false);
        pool_ragdoll.gameObject.SetActive(false);
        pool_constr.startupPoolMode = ObjectPool.StartupPoolMode.Start;
    }


    public void UnSubscribe()
    {
        
    }


    /// <summary>
    /// Restores normal animation speed. The enemy animator is checked first because some modes
    /// spawn no enemy.
    /// </summary>
    public void AnimationSpeedNorm()
    {
        NewBehaviourScript.animator.speed = 1f;

        if (EnemyControl.animator != null)
        {
            EnemyControl.animator.speed = 1f;
        }
    }


    /// <summary>
    /// Subscribed to interstitial impressions in Start, so an ad pauses a run that is in progress
    /// and does nothing otherwise.
    /// </summary>
    private void CustomePause()
    {
        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.running)
            NGameMenu.Instance.OnPauseButton_Click();
    }


    /// <summary>
    /// Completes the setup after Awake: hooks up the energy label and timer, enables the
    /// generators, shows the panels for the mode, sets time scale and ads, and sends the start
    /// analytics.
    /// </summary>
    void Start()
    {
        if (GameObject.FindGameObjectWithTag("EnergyLabel"))
        {
            energyLabel =  GameObject.FindGameObjectWithTag("EnergyLabel").GetComponent<UILabel>();
        }
        
        // Re-checks the energy refill every 2 s, starting after 0.5 s, for the rest of the scene's
        // life.
        InvokeRepeating("CheckEnergyTimer",.5f,2f);     

        
        if (lifeForVideo)
        {
            watchVideo = false;
        }
        else
        {
            watchVideo = true;
        }

        ActivateGeneration();
        shownEnergyTimePanel = false;

        if (GameMode == "Story")
        {
            normalLose.SetActive(true);
            normalWin.SetActive(true);
            ragdollWin.SetActive(false);
            runnersWin.SetActive(false);
            ragdollGamePanel.SetActive(false);
            runnersGamePanel.SetActive(false);
        }
        else if (GameMode == "Ragdoll")
        {
            Arrows.SetActive(false);
            normalWin.SetActive(false);
            ragdollWin.SetActive(true);
            runnersWin.SetActive(false);
            ragdollGamePanel.SetActive(true);
            runnersGamePanel.SetActive(false);
        }
        else if (GameMode == "Runners")
        {
            normalLose.SetActive(false);
            normalWin.SetActive(false);
            ragdollWin.SetActive(false);
            ragdollGamePanel.SetActive(false);
            runnersGamePanel.SetActive(true);
        }


        
        
        if (LevelSelect._iosAdMobMediation)
        {
            AMEvents.Ad.Interstitial.Impression += CustomePause;
            AMEvents.Ad.Interstitial.VideoImpression += CustomePause;
        }

        // VERSUS keeps the time scale it already has; other types start at normal speed.
        if (GameType != VERSUS)
        {
            Time.timeScale = 1f;
        }
                

        // Scales the physics step with the time scale so physics keeps pace with game time. A time
        // scale of 0.5 gives 0.01 s.
        Time.fixedDeltaTime = 0.02f*Time.timeScale;
        _Help = this.Help;
        helpJump = false;
        _touchDevice = this.touchDevice;

        if (Level == 0 && (GameMode == "Story"))
        {
            PlayerPrefs.SetFloat("Shoes_Class", 1f);
        }

        if (!AMEvents.Ad.Banner.IsAdDisabled())
        {
            AMEvents.Ad.EnableCross(false);
        }
        
        else
            AMEvents.Ad.Banner.DisableAd();

            

       

        if (girl != null)
        {
            // Distance was already set by Load_Hero in Awake, so the girl stands at the end of the
            // level.
            this.girl.transform.position = new Vector3(-3f, 0.05f, Distance);
        }

        // Starting slider value from level position, e.g. (5 - 1) / 20 = 0.2 for level 5 out of 20
        // entries.
        prSlider.GetComponent<UISlider>().value = (Level - 1f)/LevelSelect.LevelsArray.Count;
        whoisfirst = false;
        prSlider.SetActive(false);
        cos1.SetActive(false);
        cos2.SetActive(false);
        cos3.SetActive(false);
        cos4.SetActive(false);
        prBack.SetActive(false);
        this.restBut = Restart.transform.position;
        if (PlayerPrefs.GetInt("Line") == 0)
        {
            lineOff.GetComponent<UITexture>().enabled = false;
        }
        else
        {
            lineOff.GetComponent<UITexture>().enabled = true;
        }

            
        // Same condition as Level == 0, read again from PlayerPrefs; it enables the slow-motion
        // check in FixedUpdate.
        if (PlayerPrefs.GetInt("Level") == 0)
        {
            this.level_0 = true;
        }
        else
        {
            this.level_0 = false;
        }

        if (string.Equals(GameMode, "Story"))
        {
            // Enemy icon for specific Story levels; other levels keep the texture set in the
            // scene.
            switch (Level)
            {
                case 0:
                    this.EnemyTex.mainTexture = this.tex12;
                    break;
                case 6:
                    this.EnemyTex.mainTexture = this.tex4;
                    break;
                case 12:
                    this.EnemyTex.mainTexture = this.tex8;
                    break;
                case 17:
                    this.EnemyTex.mainTexture = this.tex8;
                    break;
                case 18:
                    this.EnemyTex.mainTexture = this.tex12;
                    break;
            }
        }
        else if (string.Equals(GameMode, "Runners"))
        {
            this.EnemyTex.enabled = false;
        }

        if (this.achiv != null)
        {
            this.achiv.SetActive(false);
        }

        if (GameType == VERSUS && GameMode == "Story")
        {
            catchText.SetActive(true);
        }
        
        

        // Runs after the panels are set, so the banner can still be hidden when product 0 has been
        // bought.
        CheckNoAds();
        this.SomeAnality();
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Hides the banner when product 0 is owned. It checks only when the IAP shop instance exists
    /// and a network is reachable.
    /// </summary>
    void CheckNoAds()
    {
        if (UnityIAPShop.Instance != null)
        {
            if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ||
                Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                if (UnityIAPShop.Instance.IsNonConsumablePurchased(0))
                {
                    AMEvents.Ad.Banner.DisableAd();
                }
            }
        }
    }

    private void FixedUpdate()
    {
        // Example: dist 225 on a 450-long level fills the bar to 0.5.
        this.progressBar.fillAmount = NewBehaviourScript.dist/GAME_CONTROLLER.Distance;
        this.CheckLives();
        if (GAME_CONTROLLER.showWinEvent)
        {
            this.ShowWin();
            // Each flag is cleared right after it is handled, so every request shows its screen
            // once.
            GAME_CONTROLLER.showWinEvent = false;
        }
        if (GAME_CONTROLLER.showLoseEvent)
        {
            this.ShowLose();
            GAME_CONTROLLER.showLoseEvent = false;
        }
        // Ragdoll mode has no hearts, so a Loss state from the menu triggers the lose screen once.
        // _print blocks CheckLives and this check after that.
        if (string.Equals(GameMode, "Ragdoll") && NGameMenu.Instance.State == NGameMenu.NGameMenuState.Loss && !this._print)
        {
            GAME_CONTROLLER.showLoseEvent = true;
            this._print = true;
        }


        // On the tutorial level, once the hero is past z 80 and more than 2 units ahead of the
        // enemy, play slows to half speed and the white fade starts. This is checked again on
        // every step while the condition holds.
        if (level_0)
        {
            if (HeroTransform.position.z > 80)
            {
                if ((HeroTransform.position.z - gameEnemy.position.z) > 2)
                {
                    Time.timeScale = 0.5f;
                    whiteBack.enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Restores normal speed before loading, because Time.timeScale is global and would carry over
    /// into the next scene.
    /// </summary>
    public void AfterWhiteActivated()
    {
        if (Level == 0)
        {
            Time.timeScale = 1;
            CustomLevelLoader.LoadLevel("intro2");

        }
        else
        {
            Time.timeScale = 1;
            CustomLevelLoader.LoadLevel("outro");
        }
    }

      /// <summary>
      /// Flips the PlayerPrefs "Line" setting and its overlay texture, sets "Tap" to 1 and resumes
      /// play.
      /// </summary>
      public void LineSwitcher()
        {
            if (PlayerPrefs.GetInt("Line") == 0)
            {
                PlayerPrefs.SetInt("Line",1);
                lineOff.GetComponent<UITexture>().enabled = true;
            }
            else
            {
                PlayerPrefs.SetInt("Line",0);
                lineOff.GetComponent<UITexture>().enabled = false;
            }

            PlayerPrefs.SetInt("Tap", 1);
            NGameMenu.Instance.OnPlayBackButton_Click();

        }
        /// <summary>
        /// Runs every FixedUpdate, so the tween for the current heart count is asked to play
        /// forward on each step. On the third heart outside Ragdoll mode it either ends the run or,
        /// when the video offer applies, schedules ShowPanel after 1 s. The IsInvoking guard and
        /// _print stop that from being scheduled twice.
        /// </summary>
        private void CheckLives()
        {
            if (!this._print)
            {
                switch (GAME_CONTROLLER.heartCount)
                {
                    case 1:
                        heart1.GetComponent<TweenScale>().PlayForward();
                        break;
                    case 2:
                        heart2.GetComponent<TweenScale>().PlayForward();
                        break;
                    case 3:
                        heart3.GetComponent<TweenScale>().PlayForward();
                        if (GAME_CONTROLLER.GameMode != "Ragdoll")
                        {
                            if (!lifeForVideo || watchVideo)
                            {
                                OrdinaryDeath();
                            }
                            else
                            {
                                if (!IsInvoking("ShowPanel"))
                                {
                                    Invoke("ShowPanel", 1f);
                                }
                                _print = true;
                            }
                        }
                        break;
                }
            }
        }
    
    /// <summary>
    /// Applies a cooldown to the life-for-video offer. If "RewardTime" is younger than
    /// EnergyTimerController.wait seconds, the run ends normally; otherwise the stamp is cleared
    /// and ad availability is checked.
    /// </summary>
    private void ShowPanel()
    {

        if (!PlayerPrefs.HasKey("RewardTime"))
        {
            CheckRewardForLife();
        }
        else
        {
            dt = Convert.ToDateTime(PlayerPrefs.GetString("RewardTime"));
            dt2 = DateTime.Now;
            seconds = (int)((dt2 - dt).TotalSeconds);
            if (seconds < EnergyTimerController.wait)
            {
                OrdinaryDeath();
                
            }
            else
            {
                PlayerPrefs.DeleteKey("RewardTime");
                CheckRewardForLife();
            }
        }
    }
    
    /// <summary>
    /// Opens the life-for-video panel only if an ad can be shown right now: a rewarded video
    /// normally, or an interstitial video in test reward mode. Otherwise the run ends normally.
    /// </summary>
    private void CheckRewardForLife()
    {
        if (!LevelSelect.TestRewardMode)
        {
            if (AMEvents.Ad.RewardedVideo.IsRewardedVideoReady())
            {
                lifeForVideoPanel.gameObject.SetActive(true);
            }
            else
            {
                OrdinaryDeath();
            }
        }
        else
        {
            if (AMEvents.Ad.Interstitial.IsVideoLoaded())
            {
                lifeForVideoPanel.gameObject.SetActive(true);
            }
            else
            {
                OrdinaryDeath();
            }
        }

    }

    /// <summary>
    /// Ends a run. It charges one energy unit unless energy is bought or none is left, updates the
    /// energy label, starts the refill anchor outside Ragdoll, and in Runners mode saves the record
    /// and adds the run's scores to "stars". Setting showLoseEvent makes the next FixedUpdate call
    /// ShowLose. It expects a scene object tagged EnergySlider that carries EnergyMenuPanel.
    /// </summary>
    public void OrdinaryDeath()
    {
            
        if (PlayerPrefs.GetInt("EnergyBought") == 0)
        {
            if (PlayerPrefs.GetInt("Energy") < LevelSelect.maxEnergy)
            {
                PlayerPrefs.SetInt("Energy", PlayerPrefs.GetInt("Energy") + 1);
            }

            GameObject.FindGameObjectWithTag("EnergySlider")
                .GetComponent<EnergyMenuPanel>().energyLabel.text = "" + (LevelSelect.maxEnergy - PlayerPrefs.GetInt("Energy"));
            
        }

        print("Energy after death _________ "+PlayerPrefs.GetInt("Energy"));
        
        if (GameMode != "Ragdoll")
        {
            // The anchor is created only if missing, so a refill that is already counting is not
            // restarted.
            if (!PlayerPrefs.HasKey("TimeAnchor"))
            {
                Date.SetTimeAnchor();

            }
            
        }

        if (GameMode == "Runners")
        {
            if (NewBehaviourScript.Scores > PlayerPrefs.GetInt("Record"))
            {
                PlayerPrefs.SetInt("Record",NewBehaviourScript.Scores);
            }
            SoundPlayer.Instance.Play("Parcour Win Final");
                
            NGameMenu.Instance.OnLost();
            runnersWin.SetActive(true);
            PlayerPrefs.SetInt("stars",PlayerPrefs.GetInt("stars")+NewBehaviourScript.Scores);
        }

        NGameMenu.Instance.OnLost();
        
        // _print is set at the same time so CheckLives cannot call this again.
        showLoseEvent = true;
        _print = true;
        
        if (!LevelSelect.TestRewardMode)
        {
            if (LevelSelect._iosAdMobMediation)
            {
                AMEvents.Ad.Interstitial.ShowInterstitial();
            }
        }

    } 

    /// <summary>
    /// Shows an interstitial only with mediation on and some energy left.
    /// </summary>
    private void ShowInterstitial()
    {
        if (LevelSelect._iosAdMobMediation)
        {
            if (PlayerPrefs.GetInt("Energy") < LevelSelect.maxEnergy)
            {
                AMEvents.Ad.Interstitial.ShowInterstitial();
            }
        }
    }

    /// <summary>
    /// Starts the win sequence: the cup tween, then the coin panel after 1 s. scoreHero shows this
    /// run's score and calculateLabel the saved "PayScores" total, and both are later counted down
    /// by MinusScore.
    /// </summary>
    private void ShowWin()
    {
        cupTween.enabled = true;
        
        

        Invoke("ShowCoinPanel", 1f);
        coinScale.gameObject.SetActive(true);
        calculateLabel.gameObject.SetActive(true);
        panelCoin.GetComponent<TweenAlpha>().enabled = true;
        scoreHero.text = string.Empty + NewBehaviourScript.Scores;
        calculateLabel.text = string.Empty + PlayerPrefs.GetInt("PayScores");
        
        if (GameMode != "Ragdoll")
        {
            if (!PlayerPrefs.HasKey("TimeAnchor"))
            {
                Date.SetTimeAnchor();

            }
            
        }

        Dictionary<string,string> dict = new Dictionary<string, string>();
        dict.Add("Time", "" + Mathf.Round(Time.timeSinceLevelLoad));
        
        // Example event name: "GameMode_Story_GameType_0_Level_win.4", with the level time in
        // whole seconds.
        AnalytiAll.EventManager.Custom("GameMode_"+GameMode+"_GameType_"+GameType+"_Level_win."+Level, dict);
        
        print("Level_" + GAME_CONTROLLER.Level+"_time."+Mathf.Round(Time.timeSinceLevelLoad));
         
    }

    /// <summary>
    /// Starts the lose sequence: an interstitial check after 0.5 s and the coin panel after 1 s.
    /// The lose label ends up with "PayScores", because the second assignment replaces the score.
    /// </summary>
    private void ShowLose()
    {
        
        cupLoseTween.enabled = true;
        Invoke("showBannerOnLose", 0.5f);
        
        
        Invoke("ShowCoinLosePanel", 1f);
        coinLoseScale.gameObject.SetActive(true);
        calculateLoseLabel.gameObject.SetActive(true);
        calculateLoseLabel.text = string.Empty + NewBehaviourScript.Scores;
        calculateLoseLabel.text = string.Empty + PlayerPrefs.GetInt("PayScores");
        
        if (GameMode != "Ragdoll")
        {
            if (!PlayerPrefs.HasKey("TimeAnchor"))
            {
                Date.SetTimeAnchor();

            }
            
        }

        Dictionary<string,string> dict = new Dictionary<string, string>();
        dict.Add("Time", "" + Mathf.Round(Time.timeSinceLevelLoad));
        
        AnalytiAll.EventManager.Custom("GameMode_"+GameMode+"_GameType_"+GameType+"_Level_loss."+Level, dict);
        
        print("Level_" + GAME_CONTROLLER.Level+"_time."+Mathf.Round(Time.timeSinceLevelLoad));
    }

    public void LevelTime_OnExitToMenu()
    {
    }

    /// <summary>
    /// First step of the win panel chain; CalculateScores then starts the score count-down.
    /// </summary>
    private void ShowCoinPanel()
    {
        panelCoin.SetActive(true);
        panelScore.SetActive(true);
    }

    /// <summary>
    /// On a loss the bonus panel appears straight away, with no score count-down step.
    /// </summary>
    private void ShowCoinLosePanel()
    {
        panelLoseCoin.SetActive(true);
        ShowLoseBonus();
    }

    /// <summary>
    /// Same check as ShowInterstitial, delayed from ShowLose.
    /// </summary>
    private void showBannerOnLose()
    {
        if (PlayerPrefs.GetInt("Energy") < LevelSelect.maxEnergy)
        {
            if (LevelSelect._iosAdMobMediation)
            {
                AMEvents.Ad.Interstitial.ShowInterstitial();
            }
        }
    }

    /// <summary>
    /// Each of these three starts a repeating tick every 0.025 s that moves points from one label
    /// to another, with the matching Minus method stopping it.
    /// </summary>
    public void CalculateScores()
    {
        coinScale.enabled = true;
        InvokeRepeating("MinusScore", 0f, 0.025f);
    }

    public void CalculateBonus()
    {
        coinScale.enabled = true;
        InvokeRepeating("MinusCoin", 0f, 0.025f);
    }

    public void CalculateLoseBonus()
    {
        coinLoseScale.enabled = true;
        InvokeRepeating("MinusLoseCoin", 0f, 0.025f);
    }

    /// <summary>
    /// Moves Scores/20 points per tick (at least 1) from scoreHero to calculateLabel, so the count
    /// takes about 20 ticks. Both labels must hold integer text or int.Parse throws. It stops at
    /// the first tick at or below zero; e.g. 130 points with step 6 stop on tick 22 at -2.
    /// ReverseScore then runs after 0.5 s.
    /// </summary>
    private void MinusScore()
    {
        int step = Mathf.Max(1, NewBehaviourScript.Scores / 20);
        this.scoreHero.text = "" + (int.Parse(this.scoreHero.text) - step);
        this.calculateLabel.text = string.Empty + (int.Parse(this.calculateLabel.text) + step);
        SoundPlayer.Instance.Play("coin");
        if (int.Parse(this.scoreHero.text) <= 0)
        {
            CancelInvoke("MinusScore");
            this.coinScale.enabled = false;
            Invoke("ReverseScore", 0.5f);
        }
    }

    /// <summary>
    /// Same count-down for the bonus coins, at bonusCoin/10 per tick (at least 1), into
    /// calculateLabel; 25 coins with step 2 stop on tick 13.
    /// </summary>
    private void MinusCoin()
    {
        int step = Mathf.Max(1, NewBehaviourScript.bonusCoin / 10);
        this.coins.text = "" + (int.Parse(this.coins.text) - step);
        this.calculateLabel.text = string.Empty + (int.Parse(this.calculateLabel.text) + step);
        SoundPlayer.Instance.Play("coin");
        if (int.Parse(this.coins.text) <= 0)
        {
            CancelInvoke("MinusCoin");
            this.coinScale.enabled = false;
            print("STOP!!!");
        }
    }

    /// <summary>
    /// Lose-screen version of MinusCoin, moving coinsLose into calculateLoseLabel.
    /// </summary>
    private void MinusLoseCoin()
    {
        int step = Mathf.Max(1, NewBehaviourScript.bonusCoin / 10);
        this.coinsLose.text = "" + (int.Parse(this.coinsLose.text) - step);
        this.calculateLoseLabel.text = string.Empty + (int.Parse(this.calculateLoseLabel.text) + step);
        SoundPlayer.Instance.Play("coin");
        if (int.Parse(this.coinsLose.text) <= 0)
        {
            CancelInvoke("MinusLoseCoin");
            this.coinLoseScale.enabled = false;
        }
    }

    /// <summary>
    /// Fades the score label, then shows the bonus panel 0.5 s later, continuing the win chain
    /// after MinusScore.
    /// </summary>
    private void ReverseScore()
    {
        scoreHero.gameObject.GetComponent<TweenAlpha>().enabled = true;
        Invoke("ShowBonus", 0.5f);
    }

    /// <summary>
    /// Seeds the coin label that MinusCoin later counts down.
    /// </summary>
    private void ShowBonus()
    {
        coins.text = string.Empty + NewBehaviourScript.bonusCoin;
        panelBonusCoin.SetActive(true);
    }

    private void ShowLoseBonus()
    {
        coinsLose.text = string.Empty + NewBehaviourScript.bonusCoin;

        panelLoseBonusCoin.SetActive(true);
    }

    /// <summary>
    /// After a win the restart button is shown; in any other state only its sprite is hidden.
    /// </summary>
    public void EndLevel()
    {
        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Win)
        {
            Restart.SetActive(true);
            return;
        }

        Restart.GetComponent<UISprite>().enabled = false;
    }

    /// <summary>
    /// Sets the skybox and fog for the mode and map, sets Distance, and instantiates the hero. Sky
    /// must hold at least four entries, because ARCADE uses Sky[3].
    /// </summary>
    private void Load_Hero()
    {
        if (GameMode == "Story")
        {
            if ((GameType != ARCADE) && (GameType != 2))
            {
                RenderSettings.fog = false;
                switch (map)
                {
                    case "Street":
                        RenderSettings.skybox = Sky[0];
                        break;
                    case "Port":
                        RenderSettings.skybox = Sky[1];
                        break;
                    case "Roof":
                        RenderSettings.skybox = Sky[2];
                        break;
                    case "":
                        RenderSettings.skybox = Sky[2];
                        break;
                }
            }

            if (GameType == ARCADE)
            {
                RenderSettings.skybox = Sky[3];
            }

            if (GameType == VERSUS)
            {
                RenderSettings.fog = false;
                RenderSettings.skybox = Sky[0];
            }
        }

        if (GameMode == "Ragdoll")
        {
            RenderSettings.skybox = Sky[2];
            RenderSettings.fog = false;
        }

        if (GameMode == "Runners")
        {
            RenderSettings.fog = false;
            switch (map)
            {
                case "Street":
                    RenderSettings.skybox = Sky[0];
                    break;
                case "Port":
                    RenderSettings.skybox = Sky[1];
                    break;
                case "Roof":
                    RenderSettings.skybox = Sky[2];
                    break;
                case "":
                    RenderSettings.skybox = Sky[2];
                    break;
            }
        }



        // Distance is set here, before Start places the girl and before FixedUpdate divides by it.
        if (GameMode != "Runners")
        {
            if (GAME_CONTROLLER.Level == 0)
            {
                GAME_CONTROLLER.Distance = 700f;
            }
            else
            {
                GAME_CONTROLLER.Distance = 250 + 50 * GAME_CONTROLLER.Level;
            }
        }
        else
        {
            GAME_CONTROLLER.Distance = 100000f;
        }
                

        if (GameMode == "Story")
        {

            // Costume values 0 to 3 pick Hero[0..3]; any other value instantiates nothing and
            // leaves HeroTransform as it was.
            if (GAME_CONTROLLER.Level != 0)
            {
                if (PlayerPrefs.GetInt("Costume") == 0)
                {
                    HeroTransform = Instantiate(Hero[0]);
                }

                if (PlayerPrefs.GetInt("Costume") == 1)
                {
                    HeroTransform = Instantiate(Hero[1]);
                }

                if (PlayerPrefs.GetInt("Costume") == 2)
                {
                    HeroTransform = Instantiate(Hero[2]);
                }
                if (PlayerPrefs.GetInt("Costume") == 3)
                {
                    HeroTransform = Instantiate(Hero[3]);
                }
            }

            // The tutorial level always uses Hero[2], whatever the costume.
            if (GAME_CONTROLLER.Level == 0)
            {
                HeroTransform = Instantiate(Hero[2]);
            }
        }
        else
        {
            // "Heroes" is 1-based: a value of 1 picks HeroesRR[0].
            HeroTransform = Instantiate(HeroesRR[PlayerPrefs.GetInt("Heroes") - 1]);
        }
    }

  	 /// <summary>
  	 /// Places and spawns the enemy. Start z is -132 before the tutorial is done and -6 after it;
  	 /// VERSUS adds 8 and centres x, giving z -124 or 2. Types other than 0 and VERSUS leave
  	 /// enemy_pos at its previous value.
  	 /// </summary>
  	 private void Load_Enemy()
        {
            if (PlayerPrefs.GetInt("tutorial") == 0)
            {
                this.enemy_startZ = -132f;
            }
            else
            {
                this.enemy_startZ = -6f;
            }

            if (GameType == 0)
            {
                switch (map)
                {
                    case "Street":
                        this.startXpos = -6;
                        break;
                    case ("Port"):
                        this.startXpos = -7;
                        break;
                    case ("Roof"):
                        this.startXpos = -7.5f;
                        break;
                    case "":
                        this.startXpos = -7.5f;
                        break;
                }
            }

            if (GameType == VERSUS)
            {
                this.startXpos = 0f;
            }

            if (GameType == 0)
            {
                this.enemy_pos = new Vector3(this.startXpos, 0.064f, this.enemy_startZ);
            }

            if (GameType == VERSUS)
            {
                this.enemy_pos = new Vector3(this.startXpos, 0.064f, this.enemy_startZ + 8f);
            }

            if (GameMode == "Story")
            {
                if (Level != 0 && Level != 17)
                {
                    // Every sixth Story level gets a boss: level 6 uses EnemyBoss[0], 12 uses [1],
                    // 18 uses [2]. Level 17 uses EnemyBoss[1] and level 0 uses EnemyBoss[2].
                    if (Level % 6 == 0)
                    {
                        this.tempGameEnemy =
                            UnityEngine.Object.Instantiate(this.EnemyBoss[Level / 6 - 1], this.enemy_pos,
                                Quaternion.identity);
                    }
                    else
                    {
                        // Random.Range with ints excludes the upper bound, so every index of Enemy
                        // can be picked.
                        this.tempGameEnemy =
                            UnityEngine.Object.Instantiate(Enemy[UnityEngine.Random.Range(0, Enemy.Length)],this.enemy_pos, Quaternion.identity);
                    }
                }
                else if(Level == 0)
                {
                    this.tempGameEnemy =
                        UnityEngine.Object.Instantiate(this.EnemyBoss[2], this.enemy_pos,
                            Quaternion.identity);
                }
                else
                {
                    this.tempGameEnemy =
                        UnityEngine.Object.Instantiate(this.EnemyBoss[1], this.enemy_pos,
                            Quaternion.identity);
                }
            }
            else
            {
                this.tempGameEnemy =
                    UnityEngine.Object.Instantiate(this.Enemy[UnityEngine.Random.Range(0, this.Enemy.Length)], this.enemy_pos,
                        Quaternion.identity);
            }


            // The spawned enemy is renamed "Enemy" whatever prefab it came from.
            this.tempGameEnemy.name = "Enemy";
            this.gameEnemy = this.tempGameEnemy.transform;
        }

    /// <summary>
    /// Sends five analytics events at level start: the level, the rounded boot class, the jump and
    /// slide selections doubled and rounded (0.5 becomes 1), and the costume. Each one is also
    /// printed to the console.
    /// </summary>
    private void SomeAnality()
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("data", "some_data");
        AnalytiAll.EventManager.Custom("GameMode_"+GameMode+"_GameType_"+GameType+"_Level_start."+Level, dict);
        print("Level_start." + Level);

        Dictionary<string,string> dict2 = new Dictionary<string, string>();
        dict2.Add("data", "some_data");
        int result = (int)Mathf.Round(PlayerPrefs.GetFloat("Shoes_Class"));

        AnalytiAll.EventManager.Custom("Hero.UseBoot_"+result, dict2);
        print("Hero.UseBoot_"+result);
        
        Dictionary<string,string> dict3 = new Dictionary<string, string>();
        dict3.Add("data", "some_data");
        result = (int)Mathf.Round(PlayerPrefs.GetFloat("Select")*2);
        
        AnalytiAll.EventManager.Custom("UseTrick.Jump_"+result, dict3);

        print("UseTrick.Jump_" + result);
        
        Dictionary<string,string> dict4 = new Dictionary<string, string>();
        dict4.Add("data", "some_data");
        result = (int)Mathf.Round(PlayerPrefs.GetFloat("Select_slide")*2);

        AnalytiAll.EventManager.Custom("UseTrick.Slide_"+result, dict4);
        
        print("UseTrick.Slide_"+result);
        
        Dictionary<string,string> dict5 = new Dictionary<string, string>();
        dict5.Add("data", "some_data");
        AnalytiAll.EventManager.Custom("Hero.UseCostume_"+PlayerPrefs.GetInt("Costume"), dict5);
        print("Hero.UseCostume_"+PlayerPrefs.GetInt("Costume"));
    }

    /// <summary>
    /// In Story mode, stores the entries at index Level as the GameType and Map of the scene loaded
    /// next; this must happen before ONLBC, which loads "game_" + Map. With the progress bar, ONLBC
    /// waits 2 s while prBack shows.
    /// </summary>
    public void NextLevel()
    {
        if (GameMode == "Story")
        {
            PlayerPrefs.SetInt("GameType", LevelSelect.LevelTypeArray[Level]);
            PlayerPrefs.SetString("Map", LevelSelect.LevelsArray[Level]);
        }

        if (showProgressBar)
        {
                Invoke("ONLBC", 2f);
                prBack.SetActive(true);
        }
        else
        {
            ONLBC();
        }
    }

    /// <summary>
    /// Shows the progress slider and the icon for the current costume, then starts the slider
    /// movement after 0.8 s.
    /// </summary>
    public void ShowHero()
    {
        prSlider.SetActive(true);
        Invoke("SliderMove", 0.8f);
        switch (PlayerPrefs.GetInt("Costume"))
        {
            case 0:
                cos1.SetActive(true);
                break;
            case 1:
                cos2.SetActive(true);
                break;
            case 2:
                cos3.SetActive(true);
                break;
            case 3:
                cos4.SetActive(true);
                break;
        }
    }

    private void SliderMove()
    {
        prSlider.GetComponent<SliderMove>().enabled = true;
    }

    public void SetNormalTime()
    {
    }

    /// <summary>
    /// Adds this run's distance to the saved run total, advances the saved level and banks the
    /// scores. When the level map is flagged it returns to the menu; otherwise it loads the next
    /// scene directly, e.g. "game_Port".
    /// </summary>
    private void ONLBC()
    {
        PlayerPrefs.SetInt("5000 run_count", PlayerPrefs.GetInt("5000 run_count") + NewBehaviourScript.dist);
        PlayerPrefs.SetInt("Level", Level + 1);

        GetScores();
        
        
        if (showProgressBar)
        {
            LevelSelect.showMap = true;
            // Tells the menu to show the map at the newly reached level.
            LevelSelect.showLev = Level + 1;
        }
        
        
        if (LevelSelect.showMap)
        {
            NGameMenu.Instance.OnMenuButton_Click();
        }
        else
        {
            CustomLevelLoader.LoadLevel("game_" + PlayerPrefs.GetString("Map"));
        }
    }

    /// <summary>
    /// Same bookkeeping as ONLBC without advancing the level, then returns to the menu.
    /// </summary>
    private void OMBC()
    {
        PlayerPrefs.SetInt("5000 run_count", PlayerPrefs.GetInt("5000 run_count") + NewBehaviourScript.dist);
        GetScores();
        NGameMenu.Instance.OnMenuButton_Click();
    }

    /// <summary>
    /// Banks the distance and scores before the restart. Restart_EnergyCheck calls this after any
    /// energy charge.
    /// </summary>
    public void ORBC()
    {
        PlayerPrefs.SetInt("5000 run_count", PlayerPrefs.GetInt("5000 run_count") + NewBehaviourScript.dist);
        GetScores();
        NGameMenu.Instance.OnRestartButton_Click();
    }

    /// <summary>
    /// Like OMBC, but first sets "ShowMenu" to 1 in PlayerPrefs.
    /// </summary>
    public void ShowMenuAfterExit()
    {
        PlayerPrefs.SetInt("ShowMenu", 1);
        PlayerPrefs.SetInt("5000 run_count", PlayerPrefs.GetInt("5000 run_count") + NewBehaviourScript.dist);
        
        GetScores();
        NGameMenu.Instance.OnMenuButton_Click();
    }

    /// <summary>
    /// Adds to "PayScores" based on the menu state: bonus coins on a loss, bonus coins plus scores
    /// on a win (120 + 15 adds 135), and nothing in any other state.
    /// </summary>
    private void GetScores()
    {
        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Loss)
        {
            
            PlayerPrefs.SetInt("PayScores", PlayerPrefs.GetInt("PayScores") + NewBehaviourScript.bonusCoin);        

        }

        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Win)
        {
            PlayerPrefs.SetInt("PayScores", PlayerPrefs.GetInt("PayScores") + NewBehaviourScript.bonusCoin + NewBehaviourScript.Scores);        
        }
    }

    /// <summary>
    /// Records the no-ads purchase locally and hides the banner.
    /// </summary>
    public void BuyINAPPAds()
    {

        AMEvents.Ad.Banner.DisableAd();
        SoundPlayer.Instance.Play("menu_buy");
        PlayerPrefs.SetInt("NoAds", 1);

    }

    /// <summary>
    /// Starts the purchase only if "NoAds" is still 0 and a network is reachable.
    /// </summary>
    public void BuyINAPPItemsAds()
    {
        if (PlayerPrefs.GetInt("NoAds") == 0)
        {
            if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ||
                Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                UnityIAPShop.Instance.BuyNonConsumable(0);
            }
        }
    }

    public void BuyFail()
    {
        if (LevelSelect._iosAdMobMediation)
        {
            AMEvents.Ad.Interstitial.ShowInterstitial();
        }
        
        return;
    }

    /// <summary>
    /// Shows the no-network panel and pauses a run that is in progress.
    /// </summary>
    private void ShowNoNet()
    {
        noNet.SetActive(true);
        noNet.SetActive(true);
        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.running)
            NGameMenu.Instance.OnPauseButton_Click();
    }

    /// <summary>
    /// Counts the active objects whose name contains "Block_R" and prints the total. It scans every
    /// active GameObject in the scene.
    /// </summary>
    private void PrintBlockCount()
    {
        int k=0;
		GameObject[] list = FindObjectsOfType<GameObject>();
		foreach(GameObject go in list)
		{
			if(go.name.Contains("Block_R"))
			{
				k++;
			}
		}

		print("Scene contains - "+k+" blocks");
    }

    public void BackInvoke()
    {
        NGameMenu.Instance.OnPlayBackButton_Click();
    }

    /// <summary>
    /// Resumes play after a 0.2 s delay through BackInvoke.
    /// </summary>
    public void Back()
    {
        Invoke("BackInvoke", 0.2f);
    }

    public void GoToURL()
    {
        Application.OpenURL(paidURL);
    }

    /// <summary>
    /// Each achievement popup sets its texture, activates the object, resets both tweens and plays
    /// them with a sound. This one does it on every call, without checking an earlier unlock.
    /// </summary>
    public void Ach_notdie()
    {
        PlayerPrefs.SetInt("not die", 1);
        achiv.GetComponent<UITexture>().mainTexture = this.notdie;
        achiv.SetActive(true);
        achiv.GetComponent<TweenScale>().enabled = true;
        achiv.GetComponent<TweenScale>().ResetToBeginning();
        achiv.GetComponent<TweenScale>().Play();
        achiv.GetComponent<TweenAlpha>().enabled = true;
        achiv.GetComponent<TweenAlpha>().ResetToBeginning();
        achiv.GetComponent<TweenAlpha>().Play();
        SoundPlayer.Instance.Play("Parcour Win");
    }

    public void Ach_5000run()
    {
        // Adds the current run's distance to the saved total, because the saved total is only
        // updated when the level is left; e.g. 4800 saved plus 250 run gives 5050 and unlocks.
        if (PlayerPrefs.GetInt("5000 run") != 1 && PlayerPrefs.GetInt("5000 run_count") + NewBehaviourScript.dist >= 5000)
        {
            PlayerPrefs.SetInt("5000 run", 1);
            achiv.GetComponent<UITexture>().mainTexture = this.distance;
            achiv.SetActive(true);
            achiv.GetComponent<TweenScale>().enabled = true;
            achiv.GetComponent<TweenScale>().ResetToBeginning();
            achiv.GetComponent<TweenScale>().Play();
            achiv.GetComponent<TweenAlpha>().enabled = true;
            achiv.GetComponent<TweenAlpha>().ResetToBeginning();
            achiv.GetComponent<TweenAlpha>().Play();
            SoundPlayer.Instance.Play("Parcour Win");
        } 
    }

    public void Ach_100jump()
    {
        if (PlayerPrefs.GetInt("100 jump") != 1)
        {
            // The first 99 calls raise the counter to 99; the 100th call unlocks. After that the
            // outer check makes every later call do nothing.
            if (PlayerPrefs.GetInt("100 jump_count") < 99)
            {
                PlayerPrefs.SetInt("100 jump_count", PlayerPrefs.GetInt("100 jump_count") + 1);
            }
            else
            {
                PlayerPrefs.SetInt("100 jump", 1);
                achiv.GetComponent<UITexture>().mainTexture = this.jump;
                achiv.SetActive(true);
                achiv.GetComponent<TweenScale>().enabled = true;
                achiv.GetComponent<TweenScale>().ResetToBeginning();
                achiv.GetComponent<TweenScale>().Play();
                achiv.GetComponent<TweenAlpha>().enabled = true;
                achiv.GetComponent<TweenAlpha>().ResetToBeginning();
                achiv.GetComponent<TweenAlpha>().Play();
                SoundPlayer.Instance.Play("Parcour Win");
            }
        } 
    }

    public void Ach_100slide()
    {
        if (PlayerPrefs.GetInt("100 slide") != 1)
        {
            // Same 100-call counter as Ach_100jump, kept for slides.
            if (PlayerPrefs.GetInt("100 slide_count") < 99)
            {
                PlayerPrefs.SetInt("100 slide_count", PlayerPrefs.GetInt("100 slide_count") + 1);
            }
            else
            {
                PlayerPrefs.SetInt("100 slide", 1);
                achiv.GetComponent<UITexture>().mainTexture = this.slide;
                achiv.SetActive(true);
                achiv.GetComponent<TweenScale>().enabled = true;
                achiv.GetComponent<TweenScale>().ResetToBeginning();
                achiv.GetComponent<TweenScale>().Play();
                achiv.GetComponent<TweenAlpha>().enabled = true;
                achiv.GetComponent<TweenAlpha>().ResetToBeginning();
                achiv.GetComponent<TweenAlpha>().Play();
                SoundPlayer.Instance.Play("Parcour Win");
            }
        } 
    }

    /// <summary>
    /// Unsubscribes under the same condition Start used to subscribe, so ad events do not call into
    /// this object after it is disabled.
    /// </summary>
    private void OnDisable()
    {
        AMEvents.Ad.CrossClicked -= BuyAds;
        if (LevelSelect._iosAdMobMediation)
        {
            AMEvents.Ad.Interstitial.Impression -= CustomePause;
            AMEvents.Ad.Interstitial.VideoImpression -= CustomePause;
        }
        
    }
}
