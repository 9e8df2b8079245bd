using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	// The host's part of scene loading: builds in code each scene the game loads by name.
	public static class Scenes
	{
		public static void Install()
		{
			Host.SceneBuilder = Build;
		}

		public static void Build(string name)
		{
			if (name == "loading") Loading();
			else if (name == "menu") MenuScene.Build();
			else if (name.StartsWith("game_")) GameScene.Build(name);
			// "intro", "intro2", "outro" hold no script of ours and load empty.
		}

		// The game's first scene: the start loading screen; its bar ends in the "loader" object's Load() of "menu".
		static void Loading()
		{
			GameObject ui = Kit.Obj("UI Root", null, null, false);
			CustomeStartLoading cl = Kit.Add<CustomeStartLoading>("Loading", ui.transform);
			cl.mainTextLabel = "Loading";
			cl.continueTextLabel = "Almost there";
			cl.progress = Kit.Add<Image>("progress", cl.transform);
			cl.mainText = Kit.Add<Text>("mainText", cl.transform);
			cl.mainText.gameObject.AddComponent<TextEffect>().value = 1.5f;
			cl.textProgress = Kit.Add<Text>("textProgress", cl.transform);
			Kit.Add<CustomLevelLoader>("Loader", cl.transform, "loader").level = "menu";
			ui.SetActive(true);
		}
	}
}
