using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game scene's menu state machine. Pausing stops time; leaving the scene starts it again.
/// </summary>
public class NGameMenu : MonoBehaviour {

	public enum NGameMenuState { running, paused, Win, Loss }

	public static NGameMenu Instance;

	public NGameMenuState State { get; private set; }

	public GameObject restartButton;
	public GameObject menuButton;
	public GameObject playBackButton;
	public GameObject pauseButton;
	public GameObject nextLevelButton;

	void Awake () {
		Instance = this;
	}

	public void OnPauseButton_Click () {
		if (State != NGameMenuState.running) return;
		State = NGameMenuState.paused;
		Time.timeScale = 0;
	}

	public void OnPlayBackButton_Click () {
		if (State != NGameMenuState.paused) return;
		State = NGameMenuState.running;
		Time.timeScale = 1;
	}

	public void OnWon () {
		State = NGameMenuState.Win;
	}

	public void OnLost () {
		State = NGameMenuState.Loss;
	}

	public void OnRestartButton_Click () {
		Leave(SceneManager.GetActiveScene().name);
	}

	public void OnMenuButton_Click () {
		Leave("menu");
	}

	/// <summary>
	/// Goes on the way the game's own next-level button does: next map and level, coins banked.
	/// </summary>
	public void OnNextLevelButton_Click () {
		GameObject.FindGameObjectWithTag("Main").GetComponent<GAME_CONTROLLER>().NextLevel();
	}

	void Leave (string scene) {
		Time.timeScale = 1;
		CustomLevelLoader.LoadLevel(scene);
	}
}
