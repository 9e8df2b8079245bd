/*
 * Shows a countdown panel in place of the local interface once per run, unless product 0 is
 * already owned or Show is off. Start subscribes to the interstitial events, updates the label
 * every second, sets preLoad after 5 s and schedules TimeUp at 10 s. While preLoad is set,
 * FixedUpdate requests an interstitial until an impression event calls PreLoadOff. A finished
 * event or TimeUp closes the panel, restores localInterface and sets SHOWN. The buy button checks
 * reachability before buying product 0.
 */
using UnityEngine;

public class BannerController : MonoBehaviour {
	[Header("Show banner at startup?")]
	public bool Show;
	bool preLoad;
	[Header("Panel Objects")]
	public GameObject localInterface;
	public GameObject bannerPanel;
	public UITexture button;
	public Camera camera;
	public GameObject spinner;
	public GameObject text1;
	public GameObject text2;

	public GameObject noNet;
	public GameObject blackScreen;

	
	public string INAPP_ID;


	/// <summary>
	/// Static, so it outlives this component; once it is true, later Start calls skip the panel.
	/// </summary>
	public static bool SHOWN = false;


	/// <summary>
	/// Starts equal to the TimeUp delay: tickTime fires at 0 s showing 10, then 9, 8 and so on, one
	/// step per second.
	/// </summary>
	private float timeAll = 10;

	void Start () {
		preLoad = false;
		if (SHOWN==false && UnityIAPShop.Instance.IsNonConsumablePurchased (0)==false && Show == true)
		{
			AMEvents.Ad.Interstitial.Impression+=PreLoadOff;
			AMEvents.Ad.Interstitial.VideoImpression+=PreLoadOff;
			AMEvents.Ad.Interstitial.Finished += closeBannerPanel;
			AMEvents.Ad.Interstitial.VideoFinished += closeBannerPanel;

			bannerPanel.SetActive(true);
			if(localInterface!=null)
			localInterface.SetActive(false);

			InvokeRepeating("tickTime",0,1f);
			Invoke("PreLoad",5f);
			Invoke("TimeUp",10);
		}
		else{
			if(localInterface!=null)
			localInterface.SetActive(true);
			bannerPanel.SetActive(false);	
		}


	}

	void OnDestroy()
	{
		AMEvents.Ad.Interstitial.Impression -= PreLoadOff;
		AMEvents.Ad.Interstitial.VideoImpression -= PreLoadOff;
		AMEvents.Ad.Interstitial.Finished -= closeBannerPanel;
		AMEvents.Ad.Interstitial.VideoFinished -= closeBannerPanel;
	}

	void CorrectFont()
	{
		// Drops both labels to size 40 only on screens narrower than 3:2 whose spinner sits left
		// of -180.
		if ( camera.aspect < 1.5f ) 
		{
			if (spinner.transform.localPosition.x < -180f)
			{
				text1.GetComponent<LocalizedUILabel>().fontSize = 40;
				text2.GetComponent<LocalizedUILabel>().fontSize = 40;
			}
		}
	}

	void tickTime() 
	{
		CDebug.Log ("time = " + (int)timeAll);
		text1.GetComponent<LocalizedUILabel>().text = string.Empty + string.Format(Localizator.GetString("watchvideo"),(int)timeAll);
		timeAll--;
	}

	void FixedUpdate()
	{
		if (bannerPanel.activeInHierarchy)
		{
			CorrectFont();
		}


		// A purchase completed while the panel is up closes the panel at once.
		if (UnityIAPShop.Instance.IsNonConsumablePurchased (0) == true&&bannerPanel.activeInHierarchy) {
			closeBannerPanel();
		}

		if (preLoad) {
			AMEvents.Ad.Interstitial.ShowInterstitial();
		}
	}	
	void PreLoad()
	{
		preLoad = true;
	}

	void PreLoadOff()
	{
		preLoad = false;
		// Unsubscribing after the first impression means later impressions no longer touch
		// preLoad.
		AMEvents.Ad.Interstitial.Impression -= PreLoadOff;
		AMEvents.Ad.Interstitial.VideoImpression -= PreLoadOff;
	}	


	void closeBannerPanel() {
		bannerPanel.SetActive(false);

		if(localInterface!=null)
			localInterface.SetActive(true);


		AMEvents.Ad.Interstitial.Finished -= closeBannerPanel;
		AMEvents.Ad.Interstitial.VideoFinished -= closeBannerPanel;
		
		preLoad = false;
		SHOWN = true;
		// Cancels the pending timers so that TimeUp and PreLoad cannot run after an early close.
		CancelInvoke("tickTime");
		CancelInvoke("PreLoad");
		CancelInvoke("TimeUp");
	}
	void TimeUp(){
		CancelInvoke("tickTime");
		// Unlike closeBannerPanel, this cancels only the tick timer; by 10 s the PreLoad timer has
		// already fired.
		bannerPanel.SetActive(false);

		if(localInterface!=null)
			localInterface.SetActive(true);


		AMEvents.Ad.Interstitial.Finished -= closeBannerPanel;
		AMEvents.Ad.Interstitial.VideoFinished -= closeBannerPanel;
		
		preLoad = false;
		SHOWN = true;
	}

	void showNetFail()
	{
		noNet.SetActive (true);
		noNet.GetComponent<TweenScale> ().ResetToBeginning ();
		noNet.GetComponent<TweenScale> ().PlayForward ();
		blackScreen.SetActive (true);
		blackScreen.GetComponent<TweenAlpha>().ResetToBeginning ();
		blackScreen.GetComponent<TweenAlpha>().PlayForward ();
	}
	
	public void closeNetFail()
	{
		SoundPlayer.Instance.Play("click",1f);
		noNet.SetActive (false);
		blackScreen.SetActive (false);
	}
	
	public void PressButton(){
		button.color = Color.gray;
	}
	public void ReleaseButton(){
		button.color = Color.white;
	}

	public void BuyFail(){
	}


	void CustomeActions()
	{
		SoundPlayer.Instance.Play("menu_buy",1f);
		
		// Stores the combo's unlocks in PlayerPrefs: the NoAds flag, costume and boot set 3, the
		// shoe values and the Combo2 flag.
		PlayerPrefs.SetInt ("NoAds", 1);
		PlayerPrefs.SetInt ("cos3enabled", 1);
		PlayerPrefs.SetInt ("Costume", 3);
		PlayerPrefs.SetInt ("boot3enabled", 1);
		PlayerPrefs.SetFloat ("Shoes_Class", 3);
		PlayerPrefs.SetFloat ("Shoes_Speed", 1);
		PlayerPrefs.SetInt ("Combo2", 1);
	}
	
	public void BuyINAPPCombo2()
	{
		AMEvents.Ad.Banner.DisableAd();
		CustomeActions();
	}
	
	
	public void BuyINAPPItemsCombo2()	{
		SoundPlayer.Instance.Play("click",1f);
		
		if(!UnityIAPShop.Instance.IsNonConsumablePurchased(0))
		{
			// Only LAN or mobile-data reachability starts the purchase; with neither, the
			// no-network popup is shown.
			if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
			{
				UnityIAPShop.Instance.BuyNonConsumable(0);
			}
			else
			{
				showNetFail();
			}
		}
	}
}
