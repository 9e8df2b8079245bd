using UnityEngine;

/// <summary>
/// The menu scene's top level: Play swaps the main menu for the level select menu, Back swaps them back.
/// </summary>
public class NMenu : MonoBehaviour {

	public static NMenu Instance;

	public bool HasSelectLevelMenu;
	public GameObject[] mainMenu;
	public GameObject[] selectLevelMenu;

	void Awake () {
		Instance = this;
	}

	public void OnPlayButton_Click () {
		if (!HasSelectLevelMenu) return;
		Show(mainMenu, false);
		Show(selectLevelMenu, true);
	}

	public void OnBackButton_Click () {
		Show(selectLevelMenu, false);
		Show(mainMenu, true);
	}

	static void Show (GameObject[] items, bool on) {
		foreach (GameObject item in items) item.SetActive(on);
	}
}
