using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes by name. The loading screen's object tagged "loader" carries one and loads its level
/// once the bar is full.
/// </summary>
public class CustomLevelLoader : MonoBehaviour {

	/// <summary>
	/// Set once the start loading screen has finished.
	/// </summary>
	public static bool firstLoad;

	public string level = "menu";

	public static void LoadLevel (string name) {
		SceneManager.LoadScene(name);
	}

	public static void LoadLevel (int index) {
		SceneManager.LoadScene(index);
	}

	public void Load () {
		LoadLevel(level);
	}
}
