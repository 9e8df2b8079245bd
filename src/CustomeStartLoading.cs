/*
 * Drives a loading bar that starts the level load when it fills, and shows an interstitial ad
 * midway unless the NoAds preference is 1. OnEnable resets the bar, subscribes to ad events and
 * starts a tick every 0.1 seconds. On the ad path the bar stops at half and the ad is shown. The
 * bar resumes from 0.9 once ContinueLoad runs, either from an ad finished event or from the
 * 20-second fallback scheduled in Start.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CustomeStartLoading : MonoBehaviour
{
	public Image progress;
	public Text mainText;
	public string mainTextLabel;
	public string continueTextLabel;
	public Text textProgress;

	private bool shown;

	private void Start()
	{
		Invoke("ContinueLoad", 20);
	}

	private void OnEnable()
	{
		if (PlayerPrefs.GetInt("NoAds") == 1)
		{
			mainText.text = mainTextLabel;
		}

		shown = false;
		Subscribe();
		progress.fillAmount = 0;
		if (PlayerPrefs.GetInt("NoAds") == 1)
		{
			InvokeRepeating("WithoutInterstitial", 0, 0.1f);
		}
		else
		{
 		  	InvokeRepeating("LoadInterstitial", 0, 0.1f);
		}
    }

	private void OnDisable()
	{
		Unsubscribe();
	}

	private void WithoutInterstitial()
	{
		// At 0.02 per 0.1-second tick, the bar fills in about 50 ticks, roughly five seconds.
		progress.fillAmount += 0.02f;
		textProgress.text = "LOADING " + (int)(progress.fillAmount * 100) + "%";

		if (progress.fillAmount >= 1)
		{
			if(IsInvoking("WithoutInterstitial")) CancelInvoke("WithoutInterstitial");

			CustomLevelLoader.firstLoad = true;

			GameObject.FindGameObjectWithTag("loader").GetComponent<CustomLevelLoader>().Load();
		}
	}

	private void LoadInterstitial()
	{
		progress.fillAmount += 0.005f;
		textProgress.text = "LOADING " + (int)(progress.fillAmount * 100) + "%";

		// Before the ad, the tick stops at 0.5, which takes about 100 ticks at 0.005. After
		// ContinueLoad sets shown, the same tick only loads the level once the bar reaches 1,
		// about 20 ticks from 0.9.
		if (!shown)
		{
			if (progress.fillAmount >= 0.5f)
			{
				if(IsInvoking("LoadInterstitial")) CancelInvoke("LoadInterstitial");

				AMEvents.Ad.Interstitial.ShowInterstitial();

				StartCoroutine("GrowProgressFon");
			}
		}
		else
		{
			if (progress.fillAmount >= 1)
			{
				if(IsInvoking("LoadInterstitial")) CancelInvoke("LoadInterstitial");

				CustomLevelLoader.firstLoad = true;

				GameObject.FindGameObjectWithTag("loader").GetComponent<CustomLevelLoader>().Load();
			}
		}
	}

	private void Subscribe()
	{
		AMEvents.Ad.Interstitial.VideoImpression += GrowProgress;
		AMEvents.Ad.Interstitial.Impression += GrowProgress;
		AMEvents.Ad.Interstitial.Finished += ContinueLoad;
		AMEvents.Ad.Interstitial.VideoFinished += ContinueLoad;
	}

	private void Unsubscribe()
	{
		AMEvents.Ad.Interstitial.VideoImpression -= GrowProgress;
		AMEvents.Ad.Interstitial.Impression -= GrowProgress;
		AMEvents.Ad.Interstitial.Finished -= ContinueLoad;
		AMEvents.Ad.Interstitial.VideoFinished -= ContinueLoad;
	}

	private void ContinueLoad()
	{
		NVisualLogger.Log("PRKR_ContinueLoad_start");

		if (PlayerPrefs.GetInt("NoAds") == 0)
		{
			mainText.text = continueTextLabel;
		}

		shown = true;

		// Removing the handlers here keeps later ad events from calling ContinueLoad again or
		// resetting the bar.
		Unsubscribe();

		progress.fillAmount = 0.9f;

		InvokeRepeating("LoadInterstitial", 0, 0.1f);

		NVisualLogger.Log("PRKR_ContinueLoad_end");
	}

	private void GrowProgress()
	{
		// Jumps the bar to 0.9 as soon as the ad registers an impression.
		progress.fillAmount = 0.9f;
		textProgress.text = "LOADING " + (int)(progress.fillAmount * 100) + "%";
	}

	/// <summary>
	/// While the ad shows, the bar creeps up by 0.02 every 0.2 seconds until it reaches 0.9.
	/// </summary>
	private IEnumerator GrowProgressFon()
	{
		while (progress.fillAmount < 0.9f)
		{
			progress.fillAmount += 0.02f;
			textProgress.text = "LOADING " + (int)(progress.fillAmount * 100) + "%";
			yield return new WaitForSeconds(0.2f);
		}
	}

	private IEnumerator FinishProgressFon()
	{
		while (progress.fillAmount < 1)
		{
			progress.fillAmount += 0.02f;
			textProgress.text = "LOADING " + (int)(progress.fillAmount * 100) + "%";
			yield return new WaitForSeconds(2);
		}
	}
}
