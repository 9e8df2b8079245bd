/*
 * Drives the game's menu scene. It mirrors inspector settings into static fields and tracks an
 * energy budget stored in PlayerPrefs. It also switches menu panels and the shop, highlights the
 * next level on the map, shows one-shot achievement popups and starts the chosen game scene. Awake
 * copies settings, refills energy and counts full-screen offers; Start builds the static level
 * lists, applies build and purchase flags and may jump to the choice menu or the map. While
 * running, CheckRestore and CheckEnergyTimer repeat every two seconds. The state string records
 * the open menu so OutShop and OutMenu can return to it.
 */
using AnalytiAll;
using AppodealAds.Unity.Api;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Other scripts and this class itself reach the instance by lookup: BuyINAPPItemsCombo2 finds it
/// through the object tagged Main, RestorePur through the object named LevelSelect.
/// </summary>
public class LevelSelect : MonoBehaviour 
{
    [Header("NoAdsPanel")]
    public GameObject NoAdsPanel;

    [Header("Fullscreen Panel")]
    public GameObject FullScreenPanel;

    //тестовый режим rewarded видео (выключить в preferences)
    [Header("TestRewardMode")]
    public bool _TestRewardMode;
    /// <summary>
    /// Copied from _TestRewardMode in Awake so other scripts can read it without a reference to
    /// this component; _iosAdMobMediation, maxEnergy and startEnergy follow the same pattern.
    /// </summary>
    public static bool TestRewardMode;

    /// <summary>
    /// Set elsewhere to return to the map. Start opens the map while showMap is true, ShowMap
    /// pulses the map child whose LevelEnabled.current equals showLev, and MakeGreenBox clears both
    /// afterwards.
    /// </summary>
    public static bool showMap;
    public static int showLev;

    /// <summary>
    /// Map child found by ShowMap for the showLev return; its TweenAlpha is enabled.
    /// </summary>
    private Transform cur;

    //iOS AdMobMediation
    [Header("SDK Preferences - IOS AdMobMediation")]
    public bool iosAdMobMediation;
    public static bool _iosAdMobMediation;

    // EnergyValue
    [Header("Energy Value")]
    public int _maxEnergy;
    /// <summary>
    /// The Energy pref counts energy spent, not energy left. The label shows maxEnergy minus
    /// Energy, play is allowed while Energy is below maxEnergy, and refills never raise available
    /// energy above startEnergy. With maxEnergy 10 and startEnergy 5, a first launch stores Energy
    /// 5, so 5 plays remain.
    /// </summary>
    public static int maxEnergy;
    public int _startEnergy;
    public static int startEnergy;





    //Low energy panel
    [Header("Low Energy Panel")]
    public GameObject lowEnergyPanel;
    /// <summary>
    /// Hidden by CheckRestore once energy is bought; it may be unassigned, which CheckRestore
    /// checks before using it.
    /// </summary>
    public GameObject ObjSliderEnergy;

    // OBJECT IN CHILDREN
    [Header("For Levels Array")]
    public GameObject levelsObject;





    /// <summary>
    /// Static, so it survives reloads of the scene; MakeArray fills it only while it is empty.
    /// Entry i holds the map of the i-th child of levelsObject and LevelTypeArray entry i holds
    /// that child's GameType, so the two lists keep the same length and order.
    /// </summary>
    public static List<string> LevelsArray = new List<string>();
    public static List<int> LevelTypeArray = new List<int>();
    //PANELS
    [Header("MenuElements")]
    [Header("PANELS")]
    public GameObject ChoicePanel, SettingsPanel, SelectPanel, PlayButton, SettingsButton, menuStoreButton, playModeButton;

    //SHOP
    [Header("Shop")]
    public bool INAPP, IOS;
    public GameObject Shop, ShopINAPP, PanelClothes, PanelClothesINAPP, PanelShoes, PanelShoesINAPP, PanelTricks, PanelTricksINAPP, PanelStoreINAPP, PanelStoreINAPP_IOS, PanelCoins;
    public GameObject cupIcon;
    /// <summary>
    /// In INAPP builds Start points yourCoins at yourCoinsINAPP, so the shop methods write the
    /// PayScores count to whichever label is in use.
    /// </summary>
    public UILabel yourCoins, yourCoinsINAPP;

    public GameObject shopIcon, shopBackButton, menuBackButton;
    //MAP
    [Header("Map")]
    public GameObject Map;
    //ACHIEVES
    [Header("Achieves")]
    public GameObject Achieves;

    [Header("Runners")]
    public GameObject Runners;

    [Header("Bones")]
    public GameObject Ragdoll;
    
    [Header("Choose panel")]
    public GameObject ChoosePanel, ButtonMap, ButtonAch;

    [Header("Achieves")]
    public GameObject achiv;
    /// <summary>
    /// Popup textures for the achievements; each check puts its own texture on achiv when it fires.
    /// </summary>
    public Texture buyall;
    public Texture fastdone;
    public Texture seeallend;
    public Texture back;

    /// <summary>
    /// Name of the menu on screen: playmenu, choicemenu, runnersmenu, mapmenu, achmenu or setmenu.
    /// The Show methods and OnSettingsClick set it, and OutShop and OutMenu branch on it. ShowShop
    /// leaves it unchanged, so leaving the shop returns to the menu it was opened from.
    /// </summary>
    private string state;
    private int days;
    private int hours;
    public GameObject warning;

    public TweenScale restore;

    /// <summary>
    /// ResetRecord clears YourName and zeroes Record in Awake; OpenContentForScreen unlocks content
    /// in Start, as the screenshot build type does.
    /// </summary>
    public bool ResetRecord, OpenContentForScreen;

    /// <summary>
    /// Cleared in Play_EnergyCheck just before the low energy panel opens.
    /// </summary>
    public static bool noTimer;

    private int seconds;
    /// <summary>
    /// Whole refill steps earned since the stored time, computed in CheckEnergyTimer.
    /// </summary>
    private float refillSteps;

    private static Dictionary<string, int> hu;
    private float musicVol = 0.3f;

    /// <summary>
    /// Undoes two hooks made while active: the repeating CheckRestore started in Start and the
    /// CrossClicked handler added in Awake. Removing with a new delegate to the same method still
    /// matches the one added, as C# delegate equality compares target and method.
    /// </summary>
    void OnDisable()
    {
        CancelInvoke("CheckRestore");
        AMEvents.Ad.CrossClicked -= new Action(BuyINAPPItemsCombo2);

    }
    /// <summary>
    /// Enables the warning's scale tween before showing it; CloseWarning rewinds the tween so the
    /// next ShowWarning plays from the start.
    /// </summary>
    public void ShowWarning ()
    {
        warning.GetComponent<TweenScale>().enabled = true;
        warning.SetActive(true);
    }

    public void CloseWarning()
    {
        warning.GetComponent<TweenScale>().ResetToBeginning();

        warning.SetActive(false);
        // With iOS mediation on, closing the warning also shows an interstitial, as BuyFail does.
        if (_iosAdMobMediation)
        {
            AMEvents.Ad.Interstitial.ShowInterstitial();
        }
    }

    public void ResetWarning()
    {
    }

   

    public void ShowNoAdsPanel()
    {
        NoAdsPanel.SetActive(true);
    }
    public void CloseNoAdsPanel()
    {
        NoAdsPanel.SetActive(false);
    }
    public void ShowFSPanel()
    {
        FullScreenPanel.SetActive(true);
    }
    public void CloseFSPanel()
    {
        FullScreenPanel.SetActive(false);
    }





    /// <summary>
    /// Found by the EnergyLabel tag in Start, so it is still null when CheckEnergyTimer first runs
    /// from Awake. The label is first filled by the repeating call half a second after Start, and
    /// stays unset if no object has that tag.
    /// </summary>
    private UILabel energyLabel;

    /// <summary>
    /// Null until ChooseStory, ChooseRagdoll or ChooseRunners runs, or until Start takes the
    /// showMap path; ModePlayClick writes it to the GameMode pref.
    /// </summary>
    private string GameMode;
    /// <summary>
    /// Hero count for Runners mode. Start resets it to 0 and ModePlayClick stores it as the Heroes
    /// pref. Together with locked it decides whether the mode play button can be used.
    /// </summary>
    public static int heroRunners;
    public static bool locked;
    /// <summary>
    /// stars and crutch mirror the PlayerPrefs counts read once in Start.
    /// </summary>
    public static int stars;
    public static int crutch;

    [Header("Stars And Crutch Labels")]
    public UILabel starsLabel;
    public UILabel crutchLabel;



    // play UI Button
    public void Play_EnergyCheck()
    {
        // Ragdoll skips the energy check, and bought energy lets play through. Otherwise play
        // needs Energy below maxEnergy. With maxEnergy 10, Energy 10 means nothing is left, so the
        // low energy panel opens with its timer controller enabled and a locked sound plays. No
        // energy is spent here.
        if(GameMode == "Ragdoll")
        {
            ModePlayClick();
        }
        else
        {
            if (PlayerPrefs.GetInt("EnergyBought") != 1)
            {
                if (PlayerPrefs.GetInt("Energy") < maxEnergy)
                {
                    ModePlayClick();

                }
                else
                {
                    noTimer = false;
                    lowEnergyPanel.SetActive(true);
                    lowEnergyPanel.GetComponent<EnergyTimerController>().enabled = true;
                    SoundPlayer.Instance.Play("menu_level_locked", 1f);
                }
            }
            else
            {
                ModePlayClick();
            }
        }
    }

    // RESET LEVELS
    [ContextMenu("Reset_Levels")]
    public void ResetLevels()
    {
        // Editor context-menu helper that relocks levels 2 to 4 only; level1enabled is set back to
        // 1 in every Start.
        PlayerPrefs.SetInt("level2enabled", 0);
        PlayerPrefs.SetInt("level3enabled", 0);
        PlayerPrefs.SetInt("level4enabled", 0);
    }
    // OPEN LEVELS
    [ContextMenu("Open_Levels")]

    public void OpenLevels()
    {
        // Unlocks levels 1 through 18; the loop stops before 19.
        for (int i = 1; i < 19; i++)
        {
            PlayerPrefs.SetInt("level" + i + "enabled", 1);
        }
       
    }
    // RESTORY ENERGY
    [ContextMenu("Restore_Energy")]
    public void RestoreEnergy()
    {
        // Energy 0 means nothing is spent, so this fills energy up to maxEnergy.
        PlayerPrefs.SetInt("Energy", 0);
    }

    //====================================ОСНОВНОЙ БЛОК +++++++++
    
    private void Awake()
    {
        // Both panels start hidden; the full-screen count below may reopen one during this same
        // Awake.
        CloseNoAdsPanel();
        CloseFSPanel();

        // The statics are filled before CheckEnergyTimer, which reads maxEnergy and startEnergy.
        TestRewardMode = _TestRewardMode;
        _iosAdMobMediation = iosAdMobMediation;

      

        maxEnergy = _maxEnergy;
        startEnergy = _startEnergy;

        CheckEnergyTimer();

        // Counts menu loads for players without FullPack, skipping returns to the map and the
        // first launch: notFirst2 is read here before the block below sets it. Every third counted
        // load shows the full-screen panel and resets the count, so loads 1 and 2 only count up
        // and load 3 shows it.
        if (PlayerPrefs.GetInt("FullPack") == 0 && !showMap && PlayerPrefs.GetInt("notFirst2") == 1)
        {
            PlayerPrefs.SetInt("FScount", PlayerPrefs.GetInt("FScount") + 1);
            if (PlayerPrefs.GetInt("FScount") == 3)
            {
                ShowFSPanel();
                PlayerPrefs.SetInt("FScount", 0);
            }
        }


        // On first launch without bought energy, the spent counter starts at maxEnergy minus
        // startEnergy, which leaves exactly startEnergy to play.
        if (PlayerPrefs.GetInt("EnergyBought") != 1 && PlayerPrefs.GetInt("notFirst2") != 1)
        {
			PlayerPrefs.SetInt("Energy", maxEnergy-startEnergy);
			PlayerPrefs.Save ();
			PlayerPrefs.SetInt("notFirst2", 1);
        }

        // Lets ShowMap build the green highlight on each scene load; MakeGreenBox sets it again
        // once it clones a highlight.
        madeBox = false;

        if (ResetRecord)
        {
            PlayerPrefs.DeleteKey("YourName");
            PlayerPrefs.SetInt("Record", 0);
        }

        // Paired with the removal in OnDisable; each CrossClicked event runs BuyINAPPItemsCombo2.
        AMEvents.Ad.CrossClicked += new Action(BuyINAPPItemsCombo2);


    }



    private void MakeArray()
    {
        // Fills the static lists once per run, and later scene loads reuse them. Every child of
        // levelsObject needs a GameTypeActivator, otherwise the member access on the null
        // GetComponent result throws.
        if (LevelsArray.Count < 1)
        {
            for (int i = 0; i < levelsObject.transform.childCount; i++)
            {
                LevelsArray.Add(levelsObject.transform.GetChild(i).GetComponent<GameTypeActivator>().map.ToString());
                LevelTypeArray.Add(levelsObject.transform.GetChild(i).GetComponent<GameTypeActivator>().GameType);
            }

            print("COUNT------------------ " + LevelsArray.Count);
        }
    }

    private Transform greenBox;
    public Color32 tempColor;
    private bool madeBox;
    

    public void MakeGreenBox()
    {
        // Looks for the last unlocked level: a child whose levelNenabled key is 1 while the next
        // child's key is 0, with N taken from the child's name, so children must be named by level
        // number. With levels 1 to 4 unlocked and 5 locked, the child named 4 gets the highlight.
        // The last child has no next child, so it is skipped.
        for (int i = 0; i < levelsObject.transform.childCount; i++)
        {
            if (i != (levelsObject.transform.childCount - 1))
            {
                if (PlayerPrefs.GetInt("level" + levelsObject.transform.GetChild(i).name + "enabled") == 1 && PlayerPrefs.GetInt("level" + levelsObject.transform.GetChild(i + 1).name + "enabled") == 0)
                {
                    // The highlight is a copy of the level tile with its children and LevelEnabled
                    // removed, tinted with tempColor and drawn one depth below the tile so it sits
                    // behind it. Its TweenScale ping-pongs over half a second between the tile's
                    // scale and that scale plus 0.2 on each axis.
                    greenBox = Instantiate(levelsObject.transform.GetChild(i), levelsObject.transform.GetChild(i).position, Quaternion.identity) as Transform;
                    greenBox.SetParent(levelsObject.transform);
                    greenBox.position = levelsObject.transform.GetChild(i).position;
                    greenBox.localScale = levelsObject.transform.GetChild(i).localScale;
                    foreach (Transform child in greenBox)
                    {
                        Destroy(child.gameObject);
                    }
                    Destroy(greenBox.GetComponent<LevelEnabled>());
                    greenBox.GetComponent<UITexture>().color = tempColor;
                    greenBox.GetComponent<UIWidget>().depth -= 1;
                    TweenScale tween = greenBox.gameObject.AddComponent<TweenScale>();
                    tween.duration = 0.5f;
                    tween.from = greenBox.localScale;
                    tween.to = greenBox.localScale + new Vector3(0.2f, 0.2f, 0.2f);
                    tween.style = UITweener.Style.PingPong;
                    print("Make GreenBox");
                    madeBox = true;
                }
            }
            else
            {
                
            }
        }

        // When level 18 is unlocked there is no locked next level to point at, so the 18th child,
        // index 17, gets the highlight directly.
        if (PlayerPrefs.GetInt("level18enabled") == 1)
        {
            int i = 17;
            greenBox = Instantiate(levelsObject.transform.GetChild(i), levelsObject.transform.GetChild(i).position, Quaternion.identity) as Transform;
            greenBox.SetParent(levelsObject.transform);
            greenBox.position = levelsObject.transform.GetChild(i).position;
            greenBox.localScale = levelsObject.transform.GetChild(i).localScale;
            foreach (Transform child in greenBox)
            {
                Destroy(child.gameObject);
            }
            Destroy(greenBox.GetComponent<LevelEnabled>());
            greenBox.GetComponent<UITexture>().color = tempColor;
            greenBox.GetComponent<UIWidget>().depth -= 1;
            TweenScale tween = greenBox.gameObject.AddComponent<TweenScale>();
            tween.duration = 0.5f;
            tween.from = greenBox.localScale;
            tween.to = greenBox.localScale + new Vector3(0.2f, 0.2f, 0.2f);
            tween.style = UITweener.Style.PingPong;
            print("Make GreenBox");
            madeBox = true;
        }
        // Clearing showMap and showLev here ends the map return; ShowMap reads them before calling
        // this.
        if (showMap)
        {
            showMap = false;
            showLev = 0;
        }
    }

    //Энергия
    private void CheckEnergyTimer()
    {
        // Measures seconds since the stored EnergyTime string, or failing that since TimeAnchor;
        // Convert.ToDateTime throws if the stored text is not a date. With neither key, seconds is
        // 0 and nothing refills.
        if (PlayerPrefs.HasKey("EnergyTime"))
        {
			seconds = (int)DateTime.Now.Subtract(Convert.ToDateTime(PlayerPrefs.GetString("EnergyTime"))).TotalSeconds;
		}
		else if(PlayerPrefs.HasKey("TimeAnchor"))
		{
			seconds = (int)DateTime.Now.Subtract(Convert.ToDateTime(PlayerPrefs.GetString("TimeAnchor"))).TotalSeconds;
		}
		else
		{
			seconds = 0;
		}

        // Refills only while more than maxEnergy minus startEnergy is spent, meaning fewer than
        // startEnergy remain. Take maxEnergy 10, startEnergy 5, Energy 9, 650 seconds elapsed, a
        // waiting time of 300 and eCount 1. refillSteps is 2, Energy drops to 7, 3 plays remain,
        // and because 7 is above 5 Date.SetTimeAnchor is called. Had Energy fallen to 5 or below,
        // it would be set to 5 and TimeAnchor deleted.
        if (seconds != 0 && PlayerPrefs.GetInt("Energy") > (maxEnergy-startEnergy))
        {
            refillSteps = Mathf.Floor(seconds / GAME_CONTROLLER.GlobalEnergyWaitingTime);
            if (refillSteps >= 1)
            {
                PlayerPrefs.SetInt("Energy", PlayerPrefs.GetInt("Energy") - (GAME_CONTROLLER.eCount * (int)refillSteps));
                if (PlayerPrefs.GetInt("Energy") <= (maxEnergy-startEnergy))
                {
                    PlayerPrefs.SetInt("Energy", maxEnergy - startEnergy);
					PlayerPrefs.DeleteKey("TimeAnchor");
                }
                else
                {
					Date.SetTimeAnchor();
                }
				// Once a refill applies, EnergyTime and the other timer keys are dropped, so later
				// checks can only measure from TimeAnchor.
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
            // Shows the energy left, maxEnergy minus spent; string.Empty plus the int turns the
            // number into text.
            energyLabel.text = string.Empty + (maxEnergy-PlayerPrefs.GetInt("Energy"));
        }
    }

    void Start()
    {

        // Two lookups by the same tag; the label stays null when no object carries the tag.
        if (GameObject.FindGameObjectWithTag("EnergyLabel"))
        {
            energyLabel = GameObject.FindGameObjectWithTag("EnergyLabel").GetComponent<UILabel>();
        }

        // Both repeat every two seconds; OnDisable cancels CheckRestore.
        InvokeRepeating("CheckRestore", 0f, 2f);
        InvokeRepeating("CheckEnergyTimer", 0.5f, 2f);

        PlayerPrefs.SetInt("FirstLoad", 1);
        PlayerPrefs.Save();





        #region СОЗДАЕТ МАССИВ УРОВНЕЙ

        // Must run before the screenshot unlock below, whose loop bound is LevelsArray.Count.
        MakeArray();

        #endregion

        heroRunners = 0;

        if (INAPP)
        {
            PlayerPrefs.SetInt("INAPP", 1);
        }

        // Resets the time scale to 1, so fixedDeltaTime works out to 0.02 seconds.
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02F * Time.timeScale;

        warning.SetActive(false);

        ChoicePanel.SetActive(false);

        // Each build uses one shop root: INAPP hides the plain shop and redirects yourCoins,
        // otherwise the INAPP shop is hidden.
        if (INAPP)
        {
            yourCoins = yourCoinsINAPP;
            Shop.SetActive(false);
        }
        else
        {
            ShopINAPP.SetActive(false);
        }

        // If the banner is not disabled, the cross ad is turned off; if it is already disabled,
        // DisableAd is called again.
        if (!AMEvents.Ad.Banner.IsAdDisabled())
        {
            AMEvents.Ad.EnableCross(false);
        }
        else
        {
            AMEvents.Ad.Banner.DisableAd();
        }

        achiv.SetActive(false);

        MusicPlayer.Instance.Volume = musicVol;

        state = "playmenu";

        // Level 1 is unlocked on every Start, whatever ResetLevels did.
        PlayerPrefs.SetInt("level1enabled", 1);

        // Screenshot builds and OpenContentForScreen grant large currency values, unlock levels 1
        // through LevelsArray.Count and mark the tutorial and first run as done.
        if (AMConfigsParser.AMBuildParamsInside.build_type == "screenshot" || OpenContentForScreen)
        {
            PlayerPrefs.SetInt("stars", 10000);
            PlayerPrefs.SetInt("crutch", 10000);
            PlayerPrefs.SetInt("PayScores", 100000);
            for (var i = 1; i < LevelsArray.Count + 1; i++)
            {
                PlayerPrefs.SetInt("level" + i + "enabled", 1);
            }

            PlayerPrefs.SetInt("tutorial", 1);
            PlayerPrefs.SetInt("ShowMenu", 1);
            PlayerPrefs.SetInt("notFirst", 1);
            NMenu.Instance.HasSelectLevelMenu = true;

            PlayerPrefs.SetInt("Santa", 1);
        }

        NVisualLogger.Log("Chartboost_Payment = " + AMConfigsParser.AMBuildParamsInside.payment);

        // ПРОВЕРЯЕМ НАЛИЧИЕ ПРОВЕРКИ НА ПЛАТЕЖ В CHARTBOOST
        if (AMConfigsParser.AMBuildParamsInside.payment == "pro")
        {
            // A pro payment flag grants bought energy and no ads on every Start.
            PlayerPrefs.SetInt("EnergyBought", 1);
            AMEvents.Ad.Banner.DisableAd();
            PlayerPrefs.SetInt("NoAds", 1);
        }

        // Returning players get the level select flag and the music volume, with the AudioSource
        // volume set to half of UserSettings.MusicVolume when one exists. A first launch sets
        // story mode with GameType 0 and Level 0.
        if (PlayerPrefs.GetInt("notFirst") == 1)
        {
            NMenu.Instance.HasSelectLevelMenu = true;
            MusicPlayer.Instance.Volume = musicVol;
            if (MusicPlayer.Instance.GetComponentInChildren<AudioSource>() != null)
                MusicPlayer.Instance.GetComponentInChildren<AudioSource>().volume = UserSettings.MusicVolume / 2f;
        }
        else
        {          
            //Первый запуск
            PlayerPrefs.SetInt("GameType", 0);
            PlayerPrefs.SetString("GameMode", "Story");
            PlayerPrefs.SetInt("Level", 0);          
        }

        // Returning players with ShowMenu set go straight to the choice menu.
        if (PlayerPrefs.GetInt("ShowMenu") == 1 && PlayerPrefs.GetInt("notFirst") == 1)
        {
            NMenu.Instance.HasSelectLevelMenu = true;
            NMenu.Instance.OnPlayButton_Click();
            ShowChoiceMenu();
        }

        stars = PlayerPrefs.GetInt("stars");
        crutch = PlayerPrefs.GetInt("crutch");

        starsLabel.text = string.Empty + stars;
        crutchLabel.text = string.Empty + crutch;

        // Returning to the map forces story mode before opening it; ShowMap then pulses the
        // showLev level.
        if (showMap)
        {
            PlayerPrefs.SetString("GameMode", "Story");
            GameMode = "Story";
            NMenu.Instance.OnPlayButton_Click();
            ShowMap();
        }
    }

    void FixedUpdate()
    {
        // Runs each physics step, so changes to heroRunners or locked made elsewhere reach the
        // play button.
        CheckPlayButton();
    }
    public void CustomePlayButtonClick()
    {
        // First launch plays the intro scene; later launches go to the choice menu.
        if (PlayerPrefs.GetInt("notFirst") == 0)
        {
            CustomLevelLoader.LoadLevel("intro");
        }
        else
        {

            NMenu.Instance.HasSelectLevelMenu = true;
            NMenu.Instance.OnPlayButton_Click();
            ShowChoiceMenu();
        }        
    }

    private void CheckRestore()
    {
        // Runs only with a network connection. Each purchase is applied once: its pref (NoAds,
        // EnergyBought, FullPack) must still be 0, and the same pass sets it to 1. Bought energy
        // resets Energy to 0 spent and hides the energy slider.
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ||
            Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            if (UnityIAPShop.Instance.IsNonConsumablePurchased(UnityIAPShop.INAPP.AdsOff) && PlayerPrefs.GetInt("NoAds") == 0)
            {
                AMEvents.Ad.Banner.DisableAd();
				PlayerPrefsHelper.SetInt("NoAds", 1);
                CloseNoAdsPanel();
                CloseFSPanel();
            }

            if (UnityIAPShop.Instance.IsNonConsumablePurchased(UnityIAPShop.INAPP.Energies) && PlayerPrefs.GetInt("EnergyBought") == 0)
            {
                PlayerPrefsHelper.SetInt("Energy", 0);
				PlayerPrefsHelper.SetInt("EnergyBought", 1);
                if (ObjSliderEnergy != null)
                {
                    ObjSliderEnergy.SetActive(false);
                }
            }

            // FullPack bundles the other two purchases, adds 100000 PayScores and sets the Santa
            // flag. Because FullPack is set to 1 here, the bonus is granted only once.
            if (UnityIAPShop.Instance.IsNonConsumablePurchased(UnityIAPShop.INAPP.FullPack) && PlayerPrefs.GetInt("FullPack") == 0)
            {
                PlayerPrefs.SetInt("PayScores", PlayerPrefs.GetInt("PayScores") + 100000);

				PlayerPrefsHelper.SetInt("Energy", 0);
				PlayerPrefsHelper.SetInt("EnergyBought", 1);
                if (ObjSliderEnergy != null)
                {
                    ObjSliderEnergy.SetActive(false);
                }

                AMEvents.Ad.Banner.DisableAd();
				PlayerPrefsHelper.SetInt("NoAds", 1);

				PlayerPrefsHelper.SetInt("FullPack",1);
				PlayerPrefsHelper.SetInt("Santa",1);

                CloseNoAdsPanel();
                CloseFSPanel();

            }
        }
    }


    public void ChooseStory()
    {
        GameMode = "Story";
    }    

    public void ChooseRagdoll()
    {
        GameMode = "Ragdoll";
        PlayerPrefs.SetInt("GameType", 2);
        PlayerPrefs.SetInt("Level", 1);
        cupIcon.SetActive(false);
    }

    public void ChooseRunners()
    {
        GameMode = "Runners";

        PlayerPrefs.SetInt("GameType", 0);
        PlayerPrefs.SetInt("Level", 17);
        cupIcon.SetActive(true);

    }


    public void ModePlayClick()
    {
        // Stores the mode and hero count for the game scene. A Runners run picks Street, Port or
        // Roof at random: Random.Range with int bounds excludes the upper bound 3, giving indices
        // 0 to 2.
        PlayerPrefs.SetString("GameMode", GameMode);
        PlayerPrefs.SetInt("Heroes", heroRunners);

        if (GameMode == "Runners")
        {
            string[] maps = new string[3] { "Street", "Port", "Roof" };
            PlayerPrefs.SetString("Map", maps[UnityEngine.Random.Range(0, 3)]);
        }

        var eventparam = new Dictionary<string, string>();
        eventparam.Add("data", "some_data");
        // The analytics event name combines mode and hero count, for example
        // GameMode_Runners_Hero.2.
        EventManager.Custom("GameMode_" + GameMode + "_Hero." + heroRunners, eventparam);
        print("ANALITY_GameMode_" + GameMode + "_Hero." + heroRunners);

        // Story and Runners pick the scene by GameType: 0 uses the Map pref, 1 loads game_Train
        // and 3 loads game_Const. Any other GameType, or a Map outside the three names, loads no
        // scene. Every other GameMode, including null, loads game_ragdoll.
        if (GameMode == "Runners" || GameMode == "Story")
        {
            if (PlayerPrefs.GetInt("GameType") == 0)
            {
                switch (PlayerPrefs.GetString("Map"))
                {
                    case "Street":
                        CustomLevelLoader.LoadLevel("game_Street");
                        break;
                    case "Port":
                        CustomLevelLoader.LoadLevel("game_Port");
                        break;
                    case "Roof":
                        CustomLevelLoader.LoadLevel("game_Roof");
                        break;
                }
               
            }
            else if (PlayerPrefs.GetInt("GameType") == 3)
            {
                CustomLevelLoader.LoadLevel("game_Const");
            }

            else if (PlayerPrefs.GetInt("GameType") == 1)
            {
                CustomLevelLoader.LoadLevel("game_Train");
            }
        }
        else
        {
            CustomLevelLoader.LoadLevel("game_ragdoll");
        }
    }



    #region ALL MENU

    private void HideAll()
    {
        SettingsPanel.SetActive(false);
        PlayButton.SetActive(false);
        SettingsButton.SetActive(false);
        menuStoreButton.SetActive(false);
        ChoicePanel.SetActive(false);
        Achieves.SetActive(false);
        Map.SetActive(false);
        SelectPanel.SetActive(false);
        Runners.SetActive(false);
    }

    #endregion






    #region SHOP

    public void ShowChoiceMenu()
    {
        state = "choicemenu";
        // The menu back button is switched on only once a Level has been chosen; this method never
        // switches it off.
        if (PlayerPrefs.GetInt("Level") != 0)
        {
            menuBackButton.SetActive(true);
        }

        if (INAPP)
        {
            ShopINAPP.SetActive(false);
        }
        else
        {
            Shop.SetActive(false);
        }
        Achieves.SetActive(false);
        ChoosePanel.SetActive(false);
        ButtonMap.SetActive(false);
        ButtonAch.SetActive(false);

        Map.SetActive(false);
        Runners.SetActive(false);

        shopIcon.SetActive(true);
        ChoicePanel.SetActive(true);
    }


    public void ShowRunners()
    {
        state = "runnersmenu";
        // Besides switching panels, opening the runners view runs the four achievement checks and
        // then sets the play button from heroRunners. CheckPlayButton right after also applies
        // locked.
        ChoicePanel.SetActive(false);
        if (PlayerPrefs.GetInt("Level") != 0)
        {
            menuBackButton.SetActive(true);
        }

        if (INAPP)
        {
            ShopINAPP.SetActive(false);
        }
        else
        {
            Shop.SetActive(false);
        }
        Achieves.SetActive(false);

        shopIcon.SetActive(true);
        ChoosePanel.SetActive(false);
        ButtonMap.SetActive(false);
        ButtonAch.SetActive(false);
        Map.SetActive(false);
        Runners.SetActive(true);

        Ach_seeallend();
        Ach_backafterweek();
        Ach_buyall();
        Ach_fastdone();

        if (heroRunners == 0)
        {
            playModeButton.GetComponent<UISprite>().enabled = false;
            playModeButton.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            playModeButton.GetComponent<UISprite>().enabled = true;
            playModeButton.GetComponent<BoxCollider>().enabled = true;
        }
        CheckPlayButton();
    }

    private void CheckPlayButton()
    {
        // The button works only with at least one hero and not locked. Both sprite and collider
        // are toggled, so a hidden button also cannot be clicked.
        if (heroRunners <= 0)
        {
            playModeButton.GetComponent<UISprite>().enabled = false;
            playModeButton.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            if (locked)
            {
                playModeButton.GetComponent<UISprite>().enabled = false;
                playModeButton.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                playModeButton.GetComponent<UISprite>().enabled = true;
                playModeButton.GetComponent<BoxCollider>().enabled = true;
            }
        }
    }

    public void ShowShopFromMenu()
    {
        // Unlike ShowShop this sets state to playmenu, so OutShop leaves through NMenu's back
        // button rather than reopening a submenu.
        state = "playmenu";
        ChoicePanel.SetActive(false);
        Runners.SetActive(false);
        Achieves.SetActive(false);
        Map.SetActive(false);
        ChoosePanel.SetActive(false);
        shopIcon.SetActive(false);
        menuBackButton.SetActive(false);
        PlayButton.SetActive(false);
        SettingsButton.SetActive(false);
        SelectPanel.SetActive(true);
        SettingsPanel.SetActive(false);
        

        if (INAPP)
        {
            ShopINAPP.SetActive(true);
            PanelClothesINAPP.SetActive(false);
            PanelShoesINAPP.SetActive(false);
            PanelTricksINAPP.SetActive(false);
            // The store tab follows IOS: the plain INAPP store panel or its iOS variant.
            if (!IOS)
            {
                PanelStoreINAPP.SetActive(true);
                PanelStoreINAPP_IOS.SetActive(false);
            }
            else
            {
                PanelStoreINAPP.SetActive(false);
                PanelStoreINAPP_IOS.SetActive(true);
            }
        }
        else
        {
            Shop.SetActive(true);
            PanelClothes.SetActive(true);
            PanelShoes.SetActive(false);
            PanelTricks.SetActive(false);
        }

        shopBackButton.SetActive(true);
        PanelCoins.SetActive(true); 
        // The coins shown are the PayScores pref.
        yourCoins.text = string.Empty + PlayerPrefs.GetInt("PayScores");
    }

    public void ShowShop()
    {
        // Same panels as ShowShopFromMenu, but state is kept, so OutShop reopens the menu the shop
        // was opened from.
        ChoicePanel.SetActive(false);
        Runners.SetActive(false);
        Achieves.SetActive(false);
        Map.SetActive(false);
        ChoosePanel.SetActive(false);
        shopIcon.SetActive(false);
        menuBackButton.SetActive(false);
        PlayButton.SetActive(false);
        SettingsButton.SetActive(false);
        SelectPanel.SetActive(true);
        SettingsPanel.SetActive(false);

        if (INAPP)
        {
            ShopINAPP.SetActive(true);
            PanelClothesINAPP.SetActive(false);
            PanelShoesINAPP.SetActive(false);
            PanelTricksINAPP.SetActive(false);
            if (!IOS)
            {
                PanelStoreINAPP.SetActive(true);
                PanelStoreINAPP_IOS.SetActive(false);
            }
            else
            {
                PanelStoreINAPP.SetActive(false);
                PanelStoreINAPP_IOS.SetActive(true);
            }
        }
        else
        {
            Shop.SetActive(true);
            PanelClothes.SetActive(true);
            PanelShoes.SetActive(false);
            PanelTricks.SetActive(false);
        }
        shopBackButton.SetActive(true);
       PanelCoins.SetActive(true);
       yourCoins.text = string.Empty + PlayerPrefs.GetInt("PayScores");
    }

    public void onClothesPanelClick()
    {
        // Tab switch: only the chosen panel stays active, and in INAPP builds both store panels
        // are hidden too.
        if (INAPP)
        {
            PanelClothesINAPP.SetActive(true);
            PanelShoesINAPP.SetActive(false);
            PanelTricksINAPP.SetActive(false);
            PanelStoreINAPP.SetActive(false);
            PanelStoreINAPP_IOS.SetActive(false);
        }
        else
        {
            PanelClothes.SetActive(true);
            PanelShoes.SetActive(false);
            PanelTricks.SetActive(false);
        }
    }

    public void onShoesPanelClick()
    {
        if (INAPP)
        {
            PanelClothesINAPP.SetActive(false);
            PanelShoesINAPP.SetActive(true);
            PanelTricksINAPP.SetActive(false);
            PanelStoreINAPP.SetActive(false);
            PanelStoreINAPP_IOS.SetActive(false);
        }
        else
        {
            PanelClothes.SetActive(false);
            PanelShoes.SetActive(true);
            PanelTricks.SetActive(false);
        }
    }

    public void onTricksPanelClick()
    {
        if (INAPP)
        {
            PanelClothesINAPP.SetActive(false);
            PanelShoesINAPP.SetActive(false);
            PanelTricksINAPP.SetActive(true);
            PanelStoreINAPP.SetActive(false);
            PanelStoreINAPP_IOS.SetActive(false);
        }
        else
        {
            PanelClothes.SetActive(false);
            PanelShoes.SetActive(false);
            PanelTricks.SetActive(true);
        }
    }

    public void onINAPPStorePanelClick()
    {
        // Touches only the INAPP panels, showing the store panel that matches IOS.
        PanelClothesINAPP.SetActive(false);
        PanelShoesINAPP.SetActive(false);
        PanelTricksINAPP.SetActive(false);
        if (!IOS)
        {
            PanelStoreINAPP.SetActive(true);
            PanelStoreINAPP_IOS.SetActive(false);
        }
        else
        {
            PanelStoreINAPP.SetActive(false);
            PanelStoreINAPP_IOS.SetActive(true);
        }
    }

    public void OutShop()
    {
        // Reopens the view recorded in state; setmenu matches no branch. The menu back button is
        // switched on if the choice panel ends up visible.
        if (state == "playmenu")
        {
            NMenu.Instance.OnBackButton_Click();
        }

        if (state == "choicemenu")
        {
            ShowChoiceMenu();
        }

        if (state == "mapmenu")
        {
            ShowMap();
        }

        if (state == "achmenu")
        {
            ShowAch();
        }

        if (state == "runnersmenu")
        {
            ShowRunners();
        }

        if (ChoicePanel.activeSelf)
        {
            menuBackButton.SetActive(true);
        }
    }

    public void OutMenu()
    {
        // Back from choice or settings leaves through NMenu; back from achievements, runners or
        // map returns to the choice menu.
        if (state == "choicemenu" || state == "setmenu")
        {
            NMenu.Instance.OnBackButton_Click();
        }

        if (state == "achmenu" || state == "runnersmenu")
        {
            ShowChoiceMenu();
        }

        if (state == "mapmenu")
        {
            ShowChoiceMenu();
        }
    }

    private void Tween()
    {
        
    }

    #endregion

    #region Settings

    public void OnSettingsClick()
    {
        // Only records the state, so OutMenu knows settings were open.
        state = "setmenu";
    }

    #endregion

    #region Menu

    public void ShowMap()
    {
        state = "mapmenu";
        ChoicePanel.SetActive(false);
        Runners.SetActive(false);
        // Besides switching panels, the four achievement checks run each time the map opens.
        if (PlayerPrefs.GetInt("Level") != 0)
        {
            menuBackButton.SetActive(true);
        }

        if (INAPP)
        {
            ShopINAPP.SetActive(false);
        }
        else
        {
            Shop.SetActive(false);
        }
        Achieves.SetActive(false);
        shopIcon.SetActive(true);
        ChoosePanel.SetActive(false);
        ButtonMap.SetActive(false);
        ButtonAch.SetActive(false);

        Map.SetActive(true);
        Ach_seeallend();
        Ach_backafterweek();
        Ach_buyall();
        Ach_fastdone();
        if (showMap)
        {
            // Every child of Map needs a LevelEnabled component for this lookup. If several match
            // showLev, the last one found is pulsed.
            foreach (Transform child in Map.transform)
            {
                if (child.GetComponent<LevelEnabled>().current == showLev)
                {
                    cur = child;

                    print("SHOWLEV - " + showLev);

                }
            }
            cur.GetComponent<TweenAlpha>().enabled = true;
        }

        // Also runs on a showMap return: MakeGreenBox is what clears showMap and showLev.
        if (!madeBox)
        {
            MakeGreenBox();
        }
    }




    private void Ach_seeallend()
    {
        // Fires once, when both the Good and Bad flags are set; the see all end flag stops
        // repeats. All achievement checks share the achiv popup, so when several fire in one call
        // the last texture set is the one shown.
        if (PlayerPrefs.GetInt("see all end") != 1 && PlayerPrefs.GetInt("Good") == 1 && PlayerPrefs.GetInt("Bad") == 1)
        {
            PlayerPrefs.SetInt("see all end", 1);
            achiv.GetComponent<UITexture>().mainTexture = seeallend;
            achiv.SetActive(true);
            achiv.GetComponent<TweenScale>().enabled = true;
            achiv.GetComponent<TweenScale>().ResetToBeginning();
            achiv.GetComponent<TweenScale>().Play();
            achiv.GetComponent<TweenAlpha>().enabled = true;
            achiv.GetComponent<TweenAlpha>().ResetToBeginning();
            achiv.GetComponent<TweenAlpha>().Play();
            SoundPlayer.Instance.Play("Parcour Win", 1f);
        }
    }

    public void ShowAch()
    {
        state = "achmenu";
        ChoicePanel.SetActive(false);
        Runners.SetActive(false);
        if (INAPP)
        {
            ShopINAPP.SetActive(false);
        }
        else
        {
            Shop.SetActive(false);
        }
        Map.SetActive(false);
        shopIcon.SetActive(true);
        menuBackButton.SetActive(true);
        ChoosePanel.SetActive(false);
        ButtonMap.SetActive(false);
        ButtonAch.SetActive(false);
        Achieves.SetActive(true);
    }

    #endregion

    #region INAPP

    public void BuyINAPPAds()
    {
		// Grants no ads locally: hides the banner and sets NoAds without a store call.
		AMEvents.Ad.Banner.DisableAd();
        SoundPlayer.Instance.Play("menu_buy", 1f);
		PlayerPrefs.SetInt("NoAds", 1);
    }

    public void BuyINAPPItemsAds()
    {
        // Starts the AdsOff store purchase only while ads are still on and a network is reachable;
        // otherwise it does nothing.
        if (PlayerPrefs.GetInt("NoAds") == 0)
        {
            if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ||
                Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                UnityIAPShop.Instance.BuyNonConsumable(UnityIAPShop.INAPP.AdsOff);
            }
        }
    }

    public void BuyINAPPCombo2()
    {
        // Applies no ads locally and logs a NoAds analytics event.
        SoundPlayer.Instance.Play("menu_buy", 1f);
        PlayerPrefs.SetInt("NoAds", 1);
        AMEvents.Ad.Banner.DisableAd();

        var eventparam = new Dictionary<string, string>();
        eventparam.Add("data", "some_data");
        EventManager.Custom("NoAds", eventparam);
        print("NoAds");

    }

    public void BuyFail()
    {
        
        if (_iosAdMobMediation)
        {
            AMEvents.Ad.Interstitial.ShowInterstitial();
        }
    }

  

     

    public void BuyINAPPItemsCombo2()
    {
        // Same as BuyINAPPItemsAds, except that offline it shows the warning on the LevelSelect of
        // the object tagged Main.
        if (PlayerPrefs.GetInt("NoAds") == 0)
        {
            if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ||
                Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                UnityIAPShop.Instance.BuyNonConsumable(UnityIAPShop.INAPP.AdsOff);
            }
            else
            {
                GameObject.FindGameObjectWithTag("Main").GetComponent<LevelSelect>().ShowWarning();
            }
        }
    }

    public void RestorePur()
    {
        // Online it asks the store to restore purchases and logs a Restore event; offline it shows
        // the warning on the object named LevelSelect.
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ||
            Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            UnityIAPShop.Instance.RestorePurchases();


            var eventparam = new Dictionary<string, string>();
            eventparam.Add("data", "some_data");
            EventManager.Custom("Restore", eventparam);
            print("Restore");
        }
        else
        {
            GameObject.Find("LevelSelect").GetComponent<LevelSelect>().ShowWarning();
        }
    }
    #endregion

    #region ACHIEVES

    private void Ach_backafterweek()
    {
        if (PlayerPrefs.GetInt("back after week") != 1)
        {
            // Date.GetDaysPassed gives text parsed with int.Parse, which throws on non-numeric
            // text. Seven or more days grants the achievement once.
            days = int.Parse(Date.GetDaysPassed());
            if (days >= 7)
            {
                PlayerPrefs.SetInt("back after week", 1);
                achiv.GetComponent<UITexture>().mainTexture = back;
                achiv.SetActive(true);
                achiv.GetComponent<TweenScale>().enabled = true;
                achiv.GetComponent<TweenScale>().ResetToBeginning();
                achiv.GetComponent<TweenScale>().Play();
                achiv.GetComponent<TweenAlpha>().enabled = true;
                achiv.GetComponent<TweenAlpha>().ResetToBeginning();
                achiv.GetComponent<TweenAlpha>().Play();
                SoundPlayer.Instance.Play("Parcour Win", 1f);
            }
        }
    }

    private void Ach_fastdone()
    {
        // Requires the fast done_sub flag to be set already; the hours from HoursSpent must be 3
        // or fewer when checked.
        if (PlayerPrefs.GetInt("fast done") != 1 && PlayerPrefs.GetInt("fast done_sub") == 1)
        {
            hours = int.Parse(HoursSpent.GetHoursPassed());
            if (hours <= 3)
            {
                PlayerPrefs.SetInt("fast done", 1);
                achiv.GetComponent<UITexture>().mainTexture = fastdone;
                achiv.SetActive(true);
                achiv.GetComponent<TweenScale>().enabled = true;
                achiv.GetComponent<TweenScale>().ResetToBeginning();
                achiv.GetComponent<TweenScale>().Play();
                achiv.GetComponent<TweenAlpha>().enabled = true;
                achiv.GetComponent<TweenAlpha>().ResetToBeginning();
                achiv.GetComponent<TweenAlpha>().Play();
                SoundPlayer.Instance.Play("Parcour Win", 1f);
            }
        }
    }

    private void Ach_buyall()
    {
        // Requires costume 3, boot 3 and tricks 1 to 4 all unlocked.
        if (PlayerPrefs.GetInt("buy all") != 1 && PlayerPrefs.GetInt("cos3enabled") == 1 && PlayerPrefs.GetInt("boot3enabled") == 1 && PlayerPrefs.GetInt("trick1enabled") == 1 && PlayerPrefs.GetInt("trick2enabled") == 1 && PlayerPrefs.GetInt("trick3enabled") == 1 && PlayerPrefs.GetInt("trick4enabled") == 1)
        {
            PlayerPrefs.SetInt("buy all", 1);
            achiv.GetComponent<UITexture>().mainTexture = buyall;
            achiv.SetActive(true);
            achiv.GetComponent<TweenScale>().enabled = true;
            achiv.GetComponent<TweenScale>().ResetToBeginning();
            achiv.GetComponent<TweenScale>().Play();
            achiv.GetComponent<TweenAlpha>().enabled = true;
            achiv.GetComponent<TweenAlpha>().ResetToBeginning();
            achiv.GetComponent<TweenAlpha>().Play();
            SoundPlayer.Instance.Play("Parcour Win", 1f);
        }
    }

    #endregion

    #region MAP

    //MAP BUTTON LOADING CONTROLLER REGION
    //LEVELS IN CHILDREN CHANGE TO "PREFAB LIST" CURRENT OBJECT
    public void Level_1()
    {
        //REMEMBER THIS NOTATION FOR CHANGING
        PlayerPrefs.SetInt("Level", 1);
        // Level 1 also stores the current local time as text under HourInitialized.
        PlayerPrefs.SetString("HourInitialized", DateTime.Now.ToString());
    }

    /// <summary>
    /// Each Level_N button handler only stores N as the selected Level pref.
    /// </summary>
    public void Level_2()
    {
        //REMEMBER THIS NOTATION FOR CHANGING
        PlayerPrefs.SetInt("Level", 2);
    }

    public void Level_3()
    {
        //REMEMBER THIS NOTATION FOR CHANGING
        PlayerPrefs.SetInt("Level", 3);
    }
    public void Level_4()
    {
        //REMEMBER THIS NOTATION FOR CHANGING
        PlayerPrefs.SetInt("Level", 4);
    }
    public void Level_5()
    {
        //REMEMBER THIS NOTATION FOR CHANGING
        PlayerPrefs.SetInt("Level", 5);
    }
    public void Level_6()
    {
        //REMEMBER THIS NOTATION FOR CHANGING
        PlayerPrefs.SetInt("Level", 6);
    }
    public void Level_7()
    {
        //REMEMBER THIS NOTATION FOR CHANGING
        PlayerPrefs.SetInt("Level", 7);
    }
    public void Level_8()
    {
        //REMEMBER THIS NOTATION FOR CHANGING
        PlayerPrefs.SetInt("Level", 8);
    }
    public void Level_9()
    {
        //REMEMBER THIS NOTATION FOR CHANGING
        PlayerPrefs.SetInt("Level", 9);
    }
    public void Level_10()
    {
        //REMEMBER THIS NOTATION FOR CHANGING
        PlayerPrefs.SetInt("Level", 10);
    }
    public void Level_11()
    {
        PlayerPrefs.SetInt("Level", 11);
    }
    public void Level_12()
    {
        PlayerPrefs.SetInt("Level", 12);
    }
    #endregion
}
