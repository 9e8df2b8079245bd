/*
 * Offers a dead player a continue in exchange for watching an ad: a rewarded video normally, or an
 * interstitial when LevelSelect.TestRewardMode is set. PLayReward shows the ad, mutes the music
 * and starts a timer. The ad callbacks set closed and success, and Rew_Check also sets success
 * once the ad has been open for 10 seconds. Update calls Continue when both flags are true; half a
 * second later ContinueNext spends a heart, respawns the player and hides the panel. Cancel ends
 * the run with an ordinary death instead.
 */
using UnityEngine;

public class LifeForVideo : MonoBehaviour
{

	public GameObject panel;
	public TweenScale heart;

	private GAME_CONTROLLER main;
	private CollideControl colCon;
	private bool success;
	private bool closed;

	/// <summary>
	/// rew_t1 holds the moment the rewarded ad was shown, and rew_t2 holds the time of the latest
	/// check against it.
	/// </summary>
	private System.DateTime rew_t1;
	private System.DateTime rew_t2;
	private System.DateTime wait_t3;
	private System.DateTime wait_t4;
	private int rew_sec;
	private int wait_sec;
	private bool rew_flag;
	private bool wait_flag;

	void Awake ()
	{
		NVisualLogger.Log ("PRKR_Subscribe");
		Subscribe ();
		wait_flag = false;
	}

	void Rew_Start ()
	{
		rew_flag = true;
		rew_t1 = System.DateTime.Now;
	}

	void Rew_Finish ()
	{
		rew_flag = false;
	}

	/// <summary>
	/// This runs every frame while rew_flag is set. If the ad is closed after 4 seconds, rew_sec is
	/// 4, so timing stops and success keeps whatever the callback set. If the ad stays open for 10
	/// seconds, success is forced to true.
	/// </summary>
	void Rew_Check ()
	{
		rew_t2 = System.DateTime.Now;
		// The cast truncates, so an elapsed time of 9.8 seconds counts as 9.
		rew_sec = (int)(rew_t2 - rew_t1).TotalSeconds;
		if (rew_sec < 10) {
			if (closed) {
				Rew_Finish ();
			}
		} else {
			success = true;
			Rew_Finish ();
		}
	}

	void Start ()
	{
		main = GameObject.FindGameObjectWithTag ("Main").GetComponent<GAME_CONTROLLER> ();
		colCon = GameObject.FindGameObjectWithTag ("PlayerAnimator").GetComponent<CollideControl> ();
		closed = false;
		success = false;

		rew_flag = false;
	}

	public void Continue ()
	{
		NVisualLogger.Log ("PRKR_start_ Continue()");
		// The method is invoked by its string name, so renaming ContinueNext would quietly stop
		// the continue from happening.
		Invoke ("ContinueNext", 0.5f);
	}

	private void SetReward ()
	{
		// The time is stored in the current culture's default format.
		PlayerPrefs.SetString ("RewardTime", System.DateTime.Now.ToString ());
	}

	void ContinueNext ()
	{
		NVisualLogger.Log ("PRKR_start_ ContinueNext()");
		main._print = false;
		MusicOn ();
		GAME_CONTROLLER.heartCount--;
		SetReward ();
		heart.PlayReverse ();    
		colCon.Respawn ();
		panel.SetActive (false);
		main.watchVideo = true;
		NVisualLogger.Log ("PRKR_end_ ContinueNext()");
	}

	public void PLayReward ()
	{
		if (!LevelSelect.TestRewardMode) {
			if (AMEvents.Ad.RewardedVideo.IsRewardedVideoReady ()) {
				// Resetting closed before the ad is shown keeps a close from an earlier ad from
				// completing this reward.
				closed = false;
				AMEvents.Ad.RewardedVideo.ShowRewardedVideo ();
				Rew_Start ();
				MusicOff ();

				AnalytiAll.EventManager.Custom ("video_show", new System.Collections.Generic.Dictionary<string, string> () {
					{ "video_type", "Reward" }
				});
			} else {
				SoundPlayer.Instance.Play ("menu_level_locked", 1f);
			}

		} else {
			if (AMEvents.Ad.Interstitial.IsVideoLoaded ()) {
				AMEvents.Ad.Interstitial.ShowInterstitial ();
				MusicOff ();
			}

		}
	}

	/// <summary>
	/// Unsubscribing means later ad events no longer set this component's flags.
	/// </summary>
	public void Cancel ()
	{
		SoundPlayer.Instance.Play ("menu_buy_fail", 1f);
		main.OrdinaryDeath ();
		main.watchVideo = true;
		panel.SetActive (false);
		UnSubscribe ();
	}

	private void onSuccess (int temp)
	{
		success = true;
	}

	private void Update ()
	{
		if (rew_flag)
			Rew_Check ();
		if (success && closed) {
			Continue ();
			// Both flags are cleared so that one close with success triggers only one Continue.
			success = false;
			closed = false;

		}
	}

	private void onClosed ()
	{
		closed = true;
	}

	/// <summary>
	/// This uses the same TestRewardMode branch as UnSubscribe, so the handlers that are added are
	/// the ones removed.
	/// </summary>
	private void Subscribe ()
	{
		if (!LevelSelect.TestRewardMode) {
			AMEvents.Ad.RewardedVideo.Closed += onClosed;
			AMEvents.Ad.RewardedVideo.Success += onSuccess;
		} else {
			AMEvents.Ad.Interstitial.VideoFinished += onClosed;
		}
	}

	private void UnSubscribe ()
	{
		if (!LevelSelect.TestRewardMode) {
			AMEvents.Ad.RewardedVideo.Closed -= onClosed;
			AMEvents.Ad.RewardedVideo.Success -= onSuccess;
		} else {
			AMEvents.Ad.Interstitial.VideoFinished -= onClosed;
		}
	}

	private void OnDestroy ()
	{
		NVisualLogger.Log ("PRKR_Unsubscribe");
		UnSubscribe ();
	}

	private void MusicOff ()
	{
		if (MusicPlayer.Instance != null) {
				MusicPlayer.Instance.Volume = 0f;
				if (MusicPlayer.Instance.GetComponentInChildren<AudioSource> () != null) {
					MusicPlayer.Instance.GetComponentInChildren<AudioSource> ().volume = 0;
				}
		}
	}

	private void MusicOn ()
	{
		if (MusicPlayer.Instance != null) {
			MusicPlayer.Instance.Volume = 0.7f;

			if (MusicPlayer.Instance.GetComponentInChildren<AudioSource> () != null) {
				MusicPlayer.Instance.GetComponentInChildren<AudioSource> ().Play ();
				// The child AudioSource is restarted at half the user's music volume.
				MusicPlayer.Instance.GetComponentInChildren<AudioSource> ().volume = UserSettings.MusicVolume / 2;
			}
		}
	}
}
