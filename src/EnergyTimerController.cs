/*
 * Runs the energy wait panel: while it is open it counts down a saved wait, and the player can end
 * the wait early by watching a rewarded video or buy energy through in-app purchase. OnEnable lays
 * out the panel, subscribes to ad and purchase events, starts a five-second poll of the reward
 * button and, when LevelSelect._iosAdMobMediation is set, restores the remaining wait from a date
 * anchor kept in PlayerPrefs. Update then advances the countdown text and the fill bar each frame.
 * The wait ends through IfRewardedShown, whether the countdown reaches zero or a video counts as
 * watched, and the saved anchor and wait are cleared so the next opening starts fresh. ClosePanel
 * saves what is left plus a new anchor, so time spent hidden is still subtracted.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

using static AMEvents.Ad;


public class EnergyTimerController : MonoBehaviour {
    public delegate void Example();
    public event Example secondExample;

    public bool noTimer;
    
    public GameObject circleTimerPanel;
    public Transform buyEnergyButton, buyFullPackButton, backPanel;
    Vector3 tempPos;
    Vector3 buyPanelStartPos;
    Vector3 pos31, pos32, pos33, pos21, pos22;//pos31 - circlePanel, pos32 - buy1, pos33 - buy2, pos21 - circlePanel, pos22 - buy2

    public float sdvig;
    public GameObject rewardButton;
    public Color32 colorActive, colorNotActive;

    public UISlider energySlider;
    public GameObject energyPanel;

    public string Id;
    public GameObject noNet;


    public UILabel timer;
    public UITexture fill;



    /// <summary>
    /// Length in seconds of the current wait. OnEnable shrinks it to what remains, so the countdown
    /// and the fill both measure from the moment the panel opened.
    /// </summary>
    private float waitingTime;
    /// <summary>
    /// Seconds left. GoTimer2 recomputes it each frame as waitingTime minus whole unscaled seconds
    /// since oldTime.
    /// </summary>
    private float time;
    private bool needFill;
    float xScaleMini = 1.237f;
    int min, sec;
    string str1, str2;
    DateTime dt, temp_dt, temp_dt2, dt2;
    /// <summary>
    /// Part of the fill earned since opening. It grows at 1/GlobalEnergyWaitingTime per second and
    /// never passes the share of waitingTime already spent.
    /// </summary>
    private float ticker;
    int  hour, minutes, seconds, temp_seconds, temp_seconds2;

    bool closed;
    bool success;
    bool goTimer;

    /// <summary>
    /// Cooldown in seconds after a granted reward before CheckRewardButton may show the reward
    /// button again.
    /// </summary>
    public static int wait = 60;



    /// <summary>
    /// Layout positions are captured once, before OnEnable moves anything, so every opening can
    /// restore them. pos21 and pos22 shift the outer elements toward each other by sdvig for the
    /// two-element layouts.
    /// </summary>
    void Awake() {
        buyPanelStartPos = buyEnergyButton.position;

        pos31 = circleTimerPanel.transform.position;
        pos32 = buyEnergyButton.position;
        pos33 = buyFullPackButton.position;
        pos21 = pos31;
        pos21.x += sdvig;
        pos22 = pos33;
        pos22.x -= sdvig;

        print("Awake");
        // A wait saved by ClosePanel takes priority over the full global length.
        if (!noTimer) {
            if (PlayerPrefs.HasKey("WaitingTime")) {
                waitingTime = PlayerPrefs.GetFloat("WaitingTime");
            } else {
                waitingTime = GAME_CONTROLLER.GlobalEnergyWaitingTime;
            }
        }
    }
    void Start() {
		rew_flag = false;
        closed = false;
        success = false;
    }


    /// <summary>
    /// Handler for the ad close. Outside test mode the reward is granted here only if
    /// onSuccess_admob already ran; if the close comes first, the outcome is left to Rew_Check. In
    /// test mode every close counts as a full watch.
    /// </summary>
    void onClosed_admob() {
        if(!LevelSelect.TestRewardMode){
         closed = true;
        if (success) {
            IfRewardedShown();
        }
        
        MusicOn();

        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("video_type", "Reward");
        
        AnalytiAll.EventManager.Custom("video_close", dict);
        }else{
            closed = true;
            success = true;
            IfRewardedShown();
            MusicOn();
        }
    }

    /// <summary>
    /// Only marks the video as completed. The reward itself is granted on the close or by
    /// Rew_Check.
    /// </summary>
    void onSuccess_admob(int variable) {
        success = true;

        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("video_type", "Reward");
        AnalytiAll.EventManager.Custom("video_complete", dict);
    }
    /// <summary>
    /// Handler for RewardedVideo.Ready and Interstitial.VideoLoaded. The next CheckRewardButton
    /// poll hides the button again while the reward cooldown is running.
    /// </summary>
    void SetButtonActive_admob() {
        rewardButton.GetComponent<UITexture>().enabled = true;
    }
    void SetButtonNotActive(int reward) {
        rewardButton.GetComponent<UITexture>().enabled = false;
    }
    void SetButtonNotActive2() {
        rewardButton.GetComponent<UITexture>().enabled = false;
    }





    /// <summary>
    /// Ends the wait, both when a video counts as watched and when GoTimer2 or OnEnable finds no
    /// time left. Each platform branch resets stored state and deactivates the panel, and OnDisable
    /// then drops the ad subscriptions and the button poll.
    /// </summary>
    void IfRewardedShown() {
        Debug.Log("Closed Panel");
        rewardButton.GetComponent<UITexture>().enabled = false;
        
        if (LevelSelect._iosAdMobMediation) {
            IfRewardedShown_AdMob();
        } else {
            IfRewardedShown_Chartboost(); 
        }
        
        needFill = false;
        // The stored wait is gone, so the next wait is the full global one.
        waitingTime = GAME_CONTROLLER.GlobalEnergyWaitingTime;
    }

    /// <summary>
    /// Clears the stored energy time and wait, sets Energy to 0, then hides the panel.
    /// </summary>
    void IfRewardedShown_Chartboost() {
        PlayerPrefs.DeleteKey("EnergyTime");
        if (PlayerPrefs.HasKey("WaitingTime")) {
            PlayerPrefs.DeleteKey("WaitingTime");
        }
        PlayerPrefs.SetInt("Energy", 0);
        gameObject.SetActive(false);

        if (goTimer) {
            goTimer = false;
        }
    }

    /// <summary>
    /// Starts the reward cooldown and removes the six date keys, so the next OnEnable takes the
    /// no-anchor branch and starts a new full wait.
    /// </summary>
    void IfRewardedShown_AdMob() {        
        SetReward();

        if (PlayerPrefs.HasKey("yr")) {
            PlayerPrefs.DeleteKey("yr");
            PlayerPrefs.DeleteKey("mh");
            PlayerPrefs.DeleteKey("dy");
            PlayerPrefs.DeleteKey("hr");
            PlayerPrefs.DeleteKey("me");
            PlayerPrefs.DeleteKey("sd");
        }
        if (PlayerPrefs.HasKey("WaitingTime")) {
            PlayerPrefs.DeleteKey("WaitingTime");
        }

        // The guard keeps "Energy" from being lowered when it is already 0, and a value below
        // eCount stops at 0.
        if (PlayerPrefs.GetInt("Energy") > 0) {
            PlayerPrefs.SetInt("Energy", Mathf.Max(0, PlayerPrefs.GetInt("Energy") - GAME_CONTROLLER.eCount));
        }
        PlayerPrefs.Save();
        Date.SetTimeAnchor();

        if (energyPanel) {
            // The label shows maxEnergy minus the stored Energy and turns red once that is 1 or
            // less. For example, maxEnergy 5 with Energy 4 gives "1" in red, and Energy 3 gives
            // "2" in white.
            energyPanel.GetComponent<EnergyMenuPanel>().energyLabel.text = "" + (LevelSelect.maxEnergy - PlayerPrefs.GetInt("Energy"));
            if (PlayerPrefs.GetInt("Energy") < LevelSelect.maxEnergy - 1) {
                energyPanel.GetComponent<EnergyMenuPanel>().energyLabel.color = Color.white;
            } else {
                energyPanel.GetComponent<EnergyMenuPanel>().energyLabel.color = Color.red;
            }
        }


        if (goTimer) {
            goTimer = false;
        }

        gameObject.SetActive(false);
    }
    void IfRewardedShown2(int reward) {
        IfRewardedShown();
    }
    /// <summary>
    /// Apart from logging video_click, which happens on every press, nothing runs unless
    /// _iosAdMobMediation is set. Music is muted before the video starts, and onClosed_admob turns
    /// it back on. Rew_Start begins the ten-second watch that Rew_Check uses when the close arrives
    /// without a Success callback.
    /// </summary>
    public void OnRewardButtonPress() {
        if (LevelSelect._iosAdMobMediation) {
            MusicOff();

            if(!LevelSelect.TestRewardMode){
                if (RewardedVideo.IsRewardedVideoReady()) {
                    RewardedVideo.ShowRewardedVideo();

                    Rew_Start();

                    Dictionary<string, string> dict = new Dictionary<string, string>();
                    dict.Add("video_type", "Reward");
                    AnalytiAll.EventManager.Custom("video_show", dict);

                }else{
                    SoundPlayer.Instance.Play("menu_level_locked", 1f);
                }


            } else {
                if (Interstitial.IsVideoLoaded()) {
                    Interstitial.ShowInterstitial();

                }else{
                    SoundPlayer.Instance.Play("menu_level_locked", 1f);
                }
            }
        } else {
        }

        Dictionary<string, string> dict2 = new Dictionary<string, string>();
        dict2.Add("video_type", "Reward");
        AnalytiAll.EventManager.Custom("video_click", dict2);
    }
    /// <summary>
    /// True from Rew_Start until Rew_Check stops tracking. While it is set, Update calls Rew_Check
    /// every frame.
    /// </summary>
    bool rew_flag;
	DateTime rew_t1, rew_t2;
    int rew_sec;
    void Rew_Start() {
		rew_flag = true;
		rew_t1 = System.DateTime.Now;
    }
    void Rew_Finish() {
        rew_flag = false;
    }
    /// <summary>
    /// rew_sec truncates, so 9.9 s counts as 9. Example: a close 6 s after the show stops tracking,
    /// and only a Success that arrived before the close grants anything. A video still open at 10 s
    /// sets success, and the reward follows on the close.
    /// </summary>
    void Rew_Check() {
		rew_t2 = System.DateTime.Now;
		rew_sec = (int)(rew_t2-rew_t1).TotalSeconds;
		// If the video closes within 10 seconds, tracking stops and success stays as the callbacks
		// left it. If it was open longer and has already closed, the reward is granted here.
		if(rew_sec<10){
            if (closed) {
                Rew_Finish();
                return;
            }
		}else{
            success = true;
            Rew_Finish();
            if (closed) {
                IfRewardedShown();
            }
		}
    }

    void Update() {
        if (rew_flag) {
            Rew_Check();
        }
        

        if (goTimer) {
            GoTimer2();
            // The rate of 1/GlobalEnergyWaitingTime per second makes ticker equal to seconds
            // elapsed over the global length, capped by the spent share of this wait.
            ticker = Mathf.MoveTowards(ticker, (waitingTime - time) / waitingTime, 1f * Time.unscaledDeltaTime / GAME_CONTROLLER.GlobalEnergyWaitingTime);
            // Example with a global length of 300 and a restored waitingTime of 180: the base term
            // is 120/300 = 0.4. After 90 s ticker is 0.3 (its target is 0.5), so fill reads 0.7,
            // the share of the full 300 s wait that has passed.
            fill.fillAmount = (GAME_CONTROLLER.GlobalEnergyWaitingTime - waitingTime) / GAME_CONTROLLER.GlobalEnergyWaitingTime + ticker;
        }
    }

    /// <summary>
    /// SetActive(false) runs OnDisable first. With a timer, the remaining seconds become the saved
    /// wait and Set writes a new anchor. Example: 120 s left at close and a reopen 50 s later gives
    /// 70 s.
    /// </summary>
    public void ClosePanel() {

        gameObject.SetActive(false);

        if (!noTimer) {
            waitingTime = time;
            PlayerPrefs.SetFloat("WaitingTime", waitingTime);
            Set();
        }
        
        enabled = false;
    }
    int newTime, oldTime;
    /// <summary>
    /// The label is written before time is recomputed, so it shows the previous frame's value. Only
    /// values of 60 and above are split and zero-padded, so 125 gives "02:05"; below 60 the raw
    /// time is appended. Counting from oldTime in unscaled seconds keeps the countdown independent
    /// of timeScale and frame rate.
    /// </summary>
    void GoTimer2() {

        if (time > 0) {
            if (time >= 60) {
                min = (int)time / 60;
                sec = (int)time - min * 60;
                if (min < 10) {
                    str1 = "0";
                } else {
                    str1 = "";
                }
                if (sec < 10) {
                    str2 = "0";
                } else {
                    str2 = "";
                }
                timer.text = str1 + min + ":" + str2 + sec;
            } else if (time < 10) {
                timer.text = "00:0" + time;
            } else {
                timer.text = "00:" + time;
            }

            newTime = (int)Time.unscaledTime;
            time = waitingTime - (newTime-oldTime);
        } else {
            IfRewardedShown();
        }
    }
    /// <summary>
    /// Shows the same text but lowers time by one per call instead of reading the clock, so it
    /// matches real seconds only if called once a second.
    /// </summary>
    void GoTimer() {
        if (time > 0) {
            if (time >= 60) {
                min = (int)time / 60;
                sec = (int)time - min * 60;
                if (min < 10) {
                    str1 = "0";
                } else {
                    str1 = "";
                }
                if (sec < 10) {
                    str2 = "0";
                } else {
                    str2 = "";
                }
                timer.text = str1 + min + ":" + str2 + sec;
            } else if (time < 10) {
                timer.text = "00:0" + time;
            } else {
                timer.text = "00:" + time;
            }

            time--;
        } else {
            IfRewardedShown();
        }
    }


    void OnDestroy() {
        UnSubscribe();
    }

    /// <summary>
    /// Shows the reward button when the current mode's source has a video ready: a rewarded video
    /// normally, an interstitial in test mode.
    /// </summary>
    void CheckButton() {

        if(!LevelSelect.TestRewardMode){
            if (RewardedVideo.IsRewardedVideoReady()) {
                rewardButton.GetComponent<UITexture>().enabled = true;
            } else {
                rewardButton.GetComponent<UITexture>().enabled = false;
            }
        }else{
            if (Interstitial.IsVideoLoaded()) {
                rewardButton.GetComponent<UITexture>().enabled = true;
            } else {
                rewardButton.GetComponent<UITexture>().enabled = false;
            }


        }
    }
    
    /// <summary>
    /// Stops the button poll and removes the handlers, so ad and purchase callbacks stop reaching
    /// this panel while it is hidden.
    /// </summary>
    void OnDisable() {
        if (IsInvoking("CheckRewardButton")) {
            CancelInvoke("CheckRewardButton");
        }

        UnSubscribe();
    }

    /// <summary>
    /// Polled every 5 s from OnEnable. A RewardTime younger than wait keeps the button hidden. An
    /// older one is deleted and readiness decides; with wait 60, a 40 s old stamp hides the button,
    /// and a 65 s old one is cleared.
    /// </summary>
    void CheckRewardButton() {
        if (!PlayerPrefs.HasKey("RewardTime")) {
            CheckButton();
            return;
        }

        dt = Convert.ToDateTime(PlayerPrefs.GetString("RewardTime"));
        dt2 = System.DateTime.Now;
        seconds = (int)(dt2 - dt).TotalSeconds;
        if (seconds < wait) {
            rewardButton.GetComponent<UITexture>().enabled = false;
        } else {
            PlayerPrefs.DeleteKey("RewardTime");
            CheckButton();
        }
    }
    /// <summary>
    /// Each opening first restores the default scale and positions, because the branches below
    /// change them for the compact layouts.
    /// </summary>
    void OnEnable() {
        gameObject.transform.localScale = Vector3.one;
        Vector3 temp = backPanel.localScale;
        temp.x = 1.718f;
        backPanel.localScale = temp;

        buyEnergyButton.position = pos32;
        buyFullPackButton.position = pos33;
        
        
        

        closed = false;
        success = false;

        Subscribe();

        if (!IsInvoking("CheckRewardButton")) {
            InvokeRepeating("CheckRewardButton", 0, 5f);
        }


        if (SceneManager.GetActiveScene().name != "menu") {
            noTimer = GAME_CONTROLLER.noTimer;
        }else{
            noTimer = LevelSelect.noTimer;
        }
        

        if (!noTimer) {
            circleTimerPanel.SetActive(true);
            // Without NoAds all three elements keep their places, and the panel shrinks to 0.75 on
            // screens with an aspect under 1.7. With NoAds the full-pack button is hidden, and the
            // other two close up on a narrower back panel.
            if (PlayerPrefs.GetInt("NoAds") == 0) {  //  БЕГУЩИЙ ТАЙМЕР
                if (Camera.main.aspect < 1.7) {
                    gameObject.transform.localScale = Vector3.one * 0.75f;
                }

            } else {
                circleTimerPanel.transform.position = pos21;
                buyEnergyButton.position = pos22;

                buyFullPackButton.gameObject.SetActive(false);

                temp = backPanel.localScale;
                temp.x = xScaleMini;
                backPanel.localScale = temp;
            }


            if (LevelSelect._iosAdMobMediation) {
                
                // Reference point for GoTimer2's in-session countdown.
                oldTime = (int)Time.unscaledTime;


                // No anchor means no wait is in progress, so one starts now at waitingTime and Set
                // stores the anchor.
                if (!PlayerPrefs.HasKey("sd")) {
                    Set();
                    this.time = waitingTime;
                    noNet.SetActive(false);
                    if (!goTimer) {
                        goTimer = true;
                    }
                    needFill = true;
                    fill.fillAmount = 0;
                    ticker = 0;

                } else {
                    dt = new DateTime(PlayerPrefs.GetInt("yr"), PlayerPrefs.GetInt("mh"), PlayerPrefs.GetInt("dy"), PlayerPrefs.GetInt("hr"), PlayerPrefs.GetInt("me"), PlayerPrefs.GetInt("sd"));
                    dt2 = System.DateTime.Now;
                    seconds = (int)(dt2 - dt).TotalSeconds;
                    // A clock at or behind the anchor counts as no time elapsed and restarts the
                    // full global wait.
                    if (dt2.CompareTo(dt) < 0 || dt2.CompareTo(dt) == 0) {
                        seconds = 0;
                        waitingTime = GAME_CONTROLLER.GlobalEnergyWaitingTime;
                    }

                    print(" >>>>>>  Elapsed time - " + seconds);
                    // Example: a saved wait of 300 with an anchor 120 s ago makes time and
                    // waitingTime both 180. An anchor 300 s or more ago ends the wait at once.
                    if (seconds < waitingTime) {
                        time = waitingTime - seconds;
                        waitingTime = time;
                        noNet.SetActive(false);
                        
                        if (!goTimer) {
                            goTimer = true;
                        }
                        needFill = true;
                        fill.fillAmount = 0;
                        ticker = 0;
                    } else {
                        IfRewardedShown();
                    }
                }

                CheckButton();

            } else {
            }
        } else {
            // Without a timer the circle panel is hidden and the buy buttons take the compact
            // positions.
            circleTimerPanel.SetActive(false);

            if (PlayerPrefs.GetInt("NoAds") == 0) {
                buyEnergyButton.transform.position = pos21;
                buyFullPackButton.position = pos22;
            } else {
                buyEnergyButton.position = pos32;
                buyFullPackButton.gameObject.SetActive(false);
            }

            temp = backPanel.localScale;
            temp.x = xScaleMini;
            backPanel.localScale = temp;
        }
    }
    /// <summary>
    /// Stored as text in the current culture's format. CheckRewardButton parses it back with
    /// Convert.ToDateTime.
    /// </summary>
    void SetReward() {
        PlayerPrefs.SetString("RewardTime", System.DateTime.Now.ToString());
    }


    /// <summary>
    /// Saves the current local time to the second as six int keys, which OnEnable reads back as the
    /// anchor. Nothing is saved unless _iosAdMobMediation is set.
    /// </summary>
    public void Set() {
        if (LevelSelect._iosAdMobMediation) {
            PlayerPrefs.SetInt("yr", System.DateTime.Now.Year);
            PlayerPrefs.SetInt("mh", System.DateTime.Now.Month);
            PlayerPrefs.SetInt("dy", System.DateTime.Now.Day);
            PlayerPrefs.SetInt("hr", System.DateTime.Now.Hour);
            PlayerPrefs.SetInt("me", System.DateTime.Now.Minute);
            PlayerPrefs.SetInt("sd", System.DateTime.Now.Second);
            PlayerPrefs.Save();
        } else {
        }
    }

	/// <summary>
	/// Applies a completed energy purchase. It resets Energy to 0, sets EnergyBought so
	/// BuyINAPPItemsEnergy does nothing later, hides both panels and removes the handlers.
	/// </summary>
	public void BuyINAPPEnergy()
    {        
        SoundPlayer.Instance.Play("menu_buy", 1);
        PlayerPrefs.SetInt("Energy", 0);
        PlayerPrefs.SetInt("EnergyBought", 1);
        gameObject.SetActive(false);

        if (energyPanel) {
            energyPanel.SetActive(false);
        }

        if (goTimer) {
            goTimer = false;
        }

        UnSubscribe();


        Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("data", "some_data");
        AnalytiAll.EventManager.Custom("INAPP.Energy", dict);

		print("INAPP.Energy");

	}
    /// <summary>
    /// Does nothing once EnergyBought is set. Otherwise it starts the purchase only on a LAN or
    /// carrier connection, and shows noNet when there is none.
    /// </summary>
    public void BuyINAPPItemsEnergy() {
        if (PlayerPrefs.GetInt("EnergyBought") == 0) {
            if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) {
                UnityIAPShop.Instance.BuyNonConsumable(UnityIAPShop.INAPP.Energies);
            } else {
                noNet.SetActive(true);
            }
        }

        
    }


    public void BuyINAPPItemsFullPack() {
        if (PlayerPrefs.GetInt("FullPack") == 0) {
            if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) {
                UnityIAPShop.Instance.BuyNonConsumable(UnityIAPShop.INAPP.FullPack);
            } else {
                noNet.SetActive(true);
            }
        }
    }



    /// <summary>
    /// Listener for UnityIAPShop.BuyEvent. Code 1 applies the energy purchase like BuyINAPPEnergy,
    /// without the analytics event or unsubscribing; other codes are ignored.
    /// </summary>
    void proba(int j) {
        if (j == 1) {            
            SoundPlayer.Instance.Play("menu_buy", 1);
            PlayerPrefs.SetInt("Energy", 0);
            PlayerPrefs.SetInt("EnergyBought", 1);
            gameObject.SetActive(false);

            if (energyPanel) {
                energyPanel.SetActive(false);
            }

            if (goTimer) {
                goTimer = false;
            }
        }
    }

    void Subscribe() {
        // The purchase listener is added only when online; UnSubscribe removes it either way.
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) {
            UnityIAPShop.BuyEvent.AddListener(proba);
        }
        
        if(!LevelSelect.TestRewardMode){
        if (LevelSelect._iosAdMobMediation) {
            RewardedVideo.Ready += SetButtonActive_admob;
            RewardedVideo.Closed += onClosed_admob;
            RewardedVideo.Success += onSuccess_admob;
        } else {
        }
        }else{
            Interstitial.VideoLoaded += SetButtonActive_admob;
            Interstitial.VideoFinished += onClosed_admob;
        }
    }
   
    /// <summary>
    /// The flags are read again here, so the removed handlers match those Subscribe added only
    /// while the flags are unchanged.
    /// </summary>
    void UnSubscribe() {
        UnityIAPShop.BuyEvent.RemoveListener(proba);

        if(!LevelSelect.TestRewardMode){
        if (LevelSelect._iosAdMobMediation) {
            RewardedVideo.Ready -= SetButtonActive_admob;
            RewardedVideo.Closed -= onClosed_admob;
            RewardedVideo.Success -= onSuccess_admob;
        } else {
        }
        }else{

            Interstitial.VideoLoaded -= SetButtonActive_admob;
            Interstitial.VideoFinished -= onClosed_admob;
        }




    }
    void MusicOff() {
        
        if (MusicPlayer.Instance != null) {
            MusicPlayer.Instance.Volume = 0;
            if (MusicPlayer.Instance.GetComponentInChildren<AudioSource>() != null) {
                MusicPlayer.Instance.GetComponentInChildren<AudioSource>().volume = 0;
            }
        }
    }
    /// <summary>
    /// Undoes MusicOff: player volume returns to 0.7, and the child AudioSource restarts at half of
    /// UserSettings.MusicVolume.
    /// </summary>
    void MusicOn() {
        
        if (MusicPlayer.Instance != null) {
            MusicPlayer.Instance.Volume = 0.7f;
            if (MusicPlayer.Instance.GetComponentInChildren<AudioSource>() != null) {
                MusicPlayer.Instance.GetComponentInChildren<AudioSource>().Play();
                MusicPlayer.Instance.GetComponentInChildren<AudioSource>().volume = UserSettings.MusicVolume / 2f;
            }
        }
        
    }
}
