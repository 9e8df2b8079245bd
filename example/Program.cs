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
			SceneManager.LoadScene("menu");
			Host.RunSeconds(1f);
			LevelSelect menu = GameObject.Find("LevelSelect").GetComponent<LevelSelect>();
			Show("menu opened");
			Console.WriteLine("  energy left: " + GameObject.FindGameObjectWithTag("EnergyLabel").GetComponent<UILabel>().text);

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
			Host.RunSeconds(3f);
			Show("running");

			Input.PressKey(KeyCode.LeftArrow);
			Host.RunSeconds(1f);
			Show("after the left arrow");
			Input.PressKey(KeyCode.UpArrow);
			Host.RunFrames(10);
			Show("jumping");
			Host.RunSeconds(2f);
			Show("after the jump");
		}

		static void Show(string step)
		{
			Console.WriteLine("[" + SceneManager.GetActiveScene().name + "] " + step);
			GameObject main = GameObject.FindGameObjectWithTag("Main");
			GAME_CONTROLLER gc = main != null ? main.GetComponent<GAME_CONTROLLER>() : null;
			if (gc == null) return;
			Console.WriteLine("  hero at " + GAME_CONTROLLER.HeroTransform.position);
			Console.WriteLine("  distance " + GameObject.Find("timer").GetComponent<UILabel>().text + ", bonus " + GameObject.Find("bonus").GetComponent<UILabel>().text + ", hearts " + GAME_CONTROLLER.heartCount);
		}
	}
}
