using UnityEngine;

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
			if (name == "menu") MenuScene.Build();
			else if (name.StartsWith("game_")) GameScene.Build(name);
			// "intro", "intro2", "outro" hold no script of ours and load empty.
		}
	}
}
