using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
	// The start: a short session as a player would play it, printing what the player sees.
	public static class Program
	{
		public static void Main()
		{
			Host.Reset();
			PlayerPrefs.DeleteAll();
			Scenes.Install();
			// The game's first scene: the loading screen fills its bar, then loads the menu.
			SceneManager.LoadScene("loading");
			for (Host.RunSeconds(1f); SceneManager.GetActiveScene().name == "loading"; Host.RunSeconds(2f))
				Show("loading screen: " + GameObject.Find("textProgress").GetComponent<UnityEngine.UI.Text>().text);
			Host.RunSeconds(1f);
			LevelSelect menu = GameObject.Find("LevelSelect").GetComponent<LevelSelect>();
			Show("menu opened");

			Kit.Click(GameObject.Find("PlayButton"));
			Host.RunFrames(2);
			Show("Play tapped by a new player");
			// The intro holds no script of ours: as it would, it marks the intro seen and returns to the menu.
			PlayerPrefs.SetInt("notFirst", 1);
			SceneManager.LoadScene("menu");
			Host.RunSeconds(1f);
			menu = GameObject.Find("LevelSelect").GetComponent<LevelSelect>();
			Kit.Click(GameObject.Find("PlayButton"));
			Host.RunFrames(2);
			Kit.Click(GameObject.Find("StoryButton"));
			Host.RunSeconds(0.5f);
			Show("Story chosen, map shown: " + menu.levelsObject.activeInHierarchy);

			Kit.Click(menu.levelsObject.transform.GetChild(0).gameObject);
			Host.RunFrames(2);
			Show("level 1 tapped");
			Host.RunSeconds(1.5f);
			Show("running");

			// A new player's level 1 starts with the tutorial: as each of its zones is reached, the physics engine's
			// trigger message goes to it, and the player answers its hint with an arrow key.
			GameObject body = GameObject.FindGameObjectWithTag("fall");
			KeyCode[] keys = { KeyCode.RightArrow, KeyCode.LeftArrow, KeyCode.UpArrow };
			tutorial[] zones = UnityEngine.Object.FindObjectsOfType<tutorial>();
			Array.Sort(zones, (x, y) => x.transform.position.z.CompareTo(y.transform.position.z));
			for (int i = 0; i < keys.Length; i++)
			{
				while (body.transform.position.z < zones[i].transform.position.z) Host.Frame();
				GameScene.Touch(zones[i].gameObject, body);
				Host.RunFrames(3);
				Show("tutorial zone \"" + zones[i].name + "\": time scale " + Time.timeScale.ToString("0.00") + ", hint shown: " + (GameObject.Find("hand" + zones[i].name) != null));
				Input.PressKey(keys[i]);
				for (int k = 0; k < 100 && NewBehaviourScript.animator.GetCurrentAnimatorStateInfo(0).IsName("Run"); k++) Host.Frame();
				Show("after the " + keys[i] + " key: time scale " + Time.timeScale.ToString("0.00") + ", lane " + NewBehaviourScript.way + ", the runner plays " + Array.Find(new[] { "Run", "Jump", "StrafeLeft", "StrafeRight" }, NewBehaviourScript.animator.GetCurrentAnimatorStateInfo(0).IsName));
				Host.RunSeconds(1f);
			}
			Host.RunSeconds(2f);
			Show("running on");
		}

		static void Show(string step)
		{
			Console.WriteLine("[" + SceneManager.GetActiveScene().name + "] " + step);
			GameObject main = GameObject.FindGameObjectWithTag("Main");
			if (main == null) return;
			if (main.GetComponent<LevelSelect>() != null)
			{
				string shown = "";
				foreach (string panel in new[] { "PlayButton", "ChoicePanel", "Map", "lowEnergyPanel", "Banner", "FullScreenPanel" })
					if (GameObject.Find(panel) != null) shown += " " + panel;
				Console.WriteLine("  shown:" + shown + "; energy left " + GameObject.FindGameObjectWithTag("EnergyLabel").GetComponent<UILabel>().text);
				return;
			}
			Console.WriteLine("  hero at " + GAME_CONTROLLER.HeroTransform.position);
			Console.WriteLine("  score " + GameObject.Find("timer").GetComponent<UILabel>().text + ", distance " + NewBehaviourScript.dist + ", bonus " + GameObject.Find("bonus").GetComponent<UILabel>().text + ", hearts lost " + GAME_CONTROLLER.heartCount);
		}
	}
}
