/*
 * Keeps a menu button's texture and collider enabled only while a rewarded video is ready. Start
 * checks this once and then polls every second, and the Ready event re-enables the button at once.
 * After a successful reward, closing the ad triggers a recheck. OnDisable stops the polling and
 * removes the handlers.
 */
using UnityEngine;

public class MenuAddEnergyButton : MonoBehaviour
{

	UITexture button;
	Collider buttonCollider;
	Color color;
	private bool closed;
	private bool success;

	// Use this for initialization
	void Start ()
	{
		button = GetComponent<UITexture> ();
		buttonCollider = GetComponent<BoxCollider> ();
		color = Color.white;
		CheckButton ();
		Subscribe ();
		// The guard stops a second repeating poll from being stacked on the first.
		if (!IsInvoking ("CheckButton")) {
			InvokeRepeating ("CheckButton", 0, 1f);
		}

	}

	void CheckButton ()
	{
		if (AMEvents.Ad.RewardedVideo.IsRewardedVideoReady ()) {
			button.enabled = true;
		} else {
			button.enabled = false;
		}
		// The collider follows the texture, so a hidden button cannot be clicked.
		buttonCollider.enabled = button.enabled;
	}

	void SetButtonActive ()
	{
		button.enabled = true;
		buttonCollider.enabled = true;
	}

	private void Subscribe ()
	{
		AMEvents.Ad.RewardedVideo.Ready += SetButtonActive;
		AMEvents.Ad.RewardedVideo.Closed += onClosed;
		AMEvents.Ad.RewardedVideo.Success += onSuccess;
	}

	private void UnSubscribe ()
	{
		AMEvents.Ad.RewardedVideo.Ready -= SetButtonActive;
		AMEvents.Ad.RewardedVideo.Closed -= onClosed;
		AMEvents.Ad.RewardedVideo.Success -= onSuccess;
	}

	void OnDisable ()
	{
		if (IsInvoking ("CheckButton"))
			CancelInvoke ("CheckButton");
		UnSubscribe ();
	}

	void onClosed ()
	{
		// Nothing here clears success, so once a reward has succeeded, every later close also
		// rechecks the button.
		if (success) {
			
			CheckButton ();

		}
	}

	void onSuccess (int temp)
	{
		success = true;
	}
}
