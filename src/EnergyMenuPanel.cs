/*
 * Shows the remaining energy, computed as maxEnergy minus the stored Energy count, and hides
 * itself when EnergyBought is 1. Its button is enabled when an ad is ready: a rewarded video
 * normally, or an interstitial in TestRewardMode. Ad events are subscribed in OnEnable and removed
 * in OnDisable. Pressing the button pauses the game, or flags the menu, and opens the low-energy
 * panel with its timer. After an ad closes the label is refreshed; for example, maxEnergy 5 with
 * Energy 4 shows 1 in red.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnergyMenuPanel : MonoBehaviour {

	public GameObject lowEnergyPanel;
	public UISlider energySlider;
	public UILabel energyLabel;
	public UITexture button;

	private Collider buttonCollider;

	private Color color;
	
	private bool closed;
	
	private bool success;

	void Start() {
		CheckButton();
		if(PlayerPrefs.GetInt ("EnergyBought") != 1){
			energyLabel.text = ""+(LevelSelect.maxEnergy-PlayerPrefs.GetInt("Energy"));
			// Turns red at one or fewer remaining.
			if(LevelSelect.maxEnergy-PlayerPrefs.GetInt("Energy") <= 1){
				energyLabel.color = Color.red;
			} 
		} else {
			gameObject.SetActive(false);
		}
	}

	void OnEnable () {
		Subscribe();
	}

	void CheckButton() {
		if (LevelSelect.TestRewardMode == false) {
			if (AMEvents.Ad.RewardedVideo.IsRewardedVideoReady()) {
				button.enabled = true;
			} else {
				button.enabled = false;
			}
		} else {
			if (AMEvents.Ad.Interstitial.IsVideoLoaded()) {
				button.enabled = true;
			} else {
				button.enabled = false;
			}
		}
	}

	public void PressButton()
	{
		// Outside the menu scene the game is paused and its noTimer flag set; in the menu only
		// LevelSelect's flag is set.
		if (SceneManager.GetActiveScene().name != "menu")
		{
			GAME_CONTROLLER.noTimer = true;
			NGameMenu.Instance.OnPauseButton_Click();
			NVisualLogger.Log("PRKR_NGameMenuInstance = true");
		}
		else
		{
			LevelSelect.noTimer = true;
		}
		lowEnergyPanel.SetActive(true);
		lowEnergyPanel.GetComponent<EnergyTimerController>().enabled = true;
	}

	void SetButtonActive () {
		button.enabled = true;
	}

	void Subscribe () {
		if (LevelSelect.TestRewardMode == false) {
			AMEvents.Ad.RewardedVideo.Ready += SetButtonActive;
			AMEvents.Ad.RewardedVideo.Closed += onClosed;
			AMEvents.Ad.RewardedVideo.Success += onSuccess;
		} else {
			AMEvents.Ad.Interstitial.VideoLoaded += SetButtonActive;
		}
	}

	/// <summary>
	/// Handlers are removed by the same flag Subscribe used, so TestRewardMode must not change
	/// while the panel is enabled or handlers stay attached.
	/// </summary>
	void UnSubscribe () {
		if (LevelSelect.TestRewardMode == false) {
			AMEvents.Ad.RewardedVideo.Ready -= SetButtonActive;
			AMEvents.Ad.RewardedVideo.Closed -= onClosed;
			AMEvents.Ad.RewardedVideo.Success -= onSuccess;
		} else {
			AMEvents.Ad.Interstitial.VideoLoaded -= SetButtonActive;
		}
	}

	void OnDisable () {
		UnSubscribe();
	}

	void onClosed ()
	{
		if (LevelSelect.TestRewardMode == false) {
			// With rewarded video the label refreshes on close only after a Success event; the
			// color goes back to white when more than 1 remains.
			if (success) {
				energyLabel.text = ""+(LevelSelect.maxEnergy-PlayerPrefs.GetInt("Energy"));
				if(LevelSelect.maxEnergy-PlayerPrefs.GetInt("Energy") <= 1){
					energyLabel.color = Color.red;
				} else {
					energyLabel.color = Color.white;
				}
			}
		} else {
			energyLabel.text = ""+(LevelSelect.maxEnergy-PlayerPrefs.GetInt("Energy"));
			if(LevelSelect.maxEnergy-PlayerPrefs.GetInt("Energy") <= 1){
				energyLabel.color = Color.red;
			} else {
				energyLabel.color = Color.white;
			}
		}
	}

	void onSuccess (int temp)
	{
		success = true;
	}
}
