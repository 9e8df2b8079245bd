/*
 * Runs the same once-per-run countdown panel, lasting 20 s and shown whenever Show is set and
 * SHOWN is false. Alongside the interstitial flow, FixedUpdate keeps queuing background fetches of
 * URL until one returns a body, which sets check. ShowPaidVersion reads check: false shows the
 * no-network popup, and true closes the panel and opens URL.
 */
using UnityEngine;
using System;
using System.Net;
using System.IO;

public class BannerControllerFree : MonoBehaviour {
	[Header("Show banner at startup?")]
	public Boolean Show;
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

	public string URL;

	private bool check;
	private bool testing;

	/// <summary>
	/// Static, so one close or timeout suppresses the panel for every later Start in the run.
	/// </summary>
	public static bool SHOWN = false;

	/// <summary>
	/// Matches the TimeUp delay, so the label counts down from 20 once per second until TimeUp.
	/// </summary>
	private float timeAll = 20;


	void Awake()
	{
		check = false; 
	}

	void Start () {
		preLoad = false;

		if(SHOWN==false && Show)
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
			Invoke("TimeUp",20);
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

	void tickTime() 
	{
		CDebug.Log ("time = " + (int)timeAll);
		text1.GetComponent<LocalizedUILabel>().text = string.Empty + string.Format(Localizator.GetString("watchvideo"),(int)timeAll);
		timeAll--;
	}

	void CorrectFont()
	{
		if ( camera.aspect < 1.5f ) 
		{
			if (spinner.transform.localPosition.x < -180f)
			{
				text1.GetComponent<LocalizedUILabel>().fontSize = 40;
				text2.GetComponent<LocalizedUILabel>().fontSize = 40;
			}
		}
	}

	void FixedUpdate()
	{



		if (bannerPanel.activeInHierarchy)
		{
			CorrectFont();
		}

		// Requests the interstitial on every fixed step from 5 s on, until an impression event
		// clears preLoad.
		if (preLoad) {
			AMEvents.Ad.Interstitial.ShowInterstitial();
		}	

		// Starts a fetch of URL on a worker thread, one at a time, until one fetch returns a
		// non-empty body; after that check stays true.
		if(check==false && !testing) {
			testing = true;
			// TestConnection runs on a pool thread and writes check from there; the main thread
			// only sees the result on a later step.
			System.Threading.ThreadPool.QueueUserWorkItem(_ => { TestConnection(); testing = false; });
		}
	}	
	void PreLoad()
	{
		preLoad = true;
	}

	void PreLoadOff()
	{
		preLoad = false;
		AMEvents.Ad.Interstitial.Impression -= PreLoadOff;
		AMEvents.Ad.Interstitial.VideoImpression -= PreLoadOff;
	}
	
	
	void closeBannerPanel()
	{
		bannerPanel.SetActive(false);



		if(localInterface!=null)
			localInterface.SetActive(true);
		
		
		AMEvents.Ad.Interstitial.Finished -= closeBannerPanel;
		AMEvents.Ad.Interstitial.VideoFinished -= closeBannerPanel;
		
		preLoad = false;
		SHOWN = true;
		CancelInvoke("tickTime");
		CancelInvoke("PreLoad");
		CancelInvoke("TimeUp");
	}
	void TimeUp(){
		CancelInvoke("tickTime");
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

	public void ShowPaidVersion(){
		SoundPlayer.Instance.Play("click",1f);
		// check stays false until a fetch has returned a non-empty body, so a missing or slow
		// connection shows the popup instead of opening URL.
		if(check == false) {
			showNetFail();			
		}
		else {
			closeBannerPanel();
			Application.OpenURL(URL);
		}

	}

	/// <summary>
	/// Any exception from the request, such as an unreachable host or an error status that
	/// GetResponse throws on, is treated like an empty body and leaves check false.
	/// </summary>
	private bool TestConnection() 
	{
		string html;
		try
		{
			html = GetHtmlFromUrl(URL);
		}
		catch (Exception)
		{
			html = string.Empty;
		}
		
		// An empty response with a success status also counts as a failed check.
		if(html == string.Empty) 
		{
			check = false;
			return check;
		}
		check = true;
		return check;
	}	

	/// <summary>
	/// Returns the body only for status codes 200 to 298; other statuses that do not throw give an
	/// empty string, and the using blocks dispose the response and the reader.
	/// </summary>
	public static string GetHtmlFromUrl(string resource)
	{
		string html = string.Empty;
		HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);
		
		using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
		{
			bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
			
			if (isSuccess)
			{
				using (StreamReader reader = new StreamReader(resp.GetResponseStream()))
				{
					html = reader.ReadToEnd();
				}
			}
		}
		return html;
	}

}
