using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game scene's menu state machine. Pausing stops time; leaving the scene starts it again.
/// </summary>
public class NGameMenu : MonoBehaviour {

	public enum NGameMenuState { running, paused, Win, Loss }

	public static NGameMenu Instance;

	NGameMenuState state;

	/// <summary>
	/// Each change of state shows the buttons that state offers.
	/// </summary>
	public NGameMenuState State { get { return state; } private set { state = value; ShowButtons(); } }

	public GameObject restartButton;
	public GameObject menuButton;
	public GameObject playBackButton;
	public GameObject pauseButton;
	public GameObject nextLevelButton;

	void Awake () {
		Instance = this;
	}

	void Start () {
		ShowButtons();
	}

	/// <summary>
	/// Pause while running, play back while paused, next level after a win, menu once the run stops.
	/// Restart is offered except after a win, where EndLevel shows it when the win screen is done.
	/// </summary>
	void ShowButtons () {
		pauseButton.SetActive(state == NGameMenuState.running);
		playBackButton.SetActive(state == NGameMenuState.paused);
		nextLevelButton.SetActive(state == NGameMenuState.Win);
		restartButton.SetActive(state != NGameMenuState.Win);
		menuButton.SetActive(state != NGameMenuState.running);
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
