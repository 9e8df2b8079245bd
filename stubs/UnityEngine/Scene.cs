// Stand-in for the Unity engine: scenes (built in code by Host.SceneBuilder) and Application.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		internal static string active = "";
		internal static readonly List<string> names = new List<string>(); // build index = order of first load
		public static Scene GetActiveScene() => new Scene { name = active };
		public static void LoadScene(string sceneName)
		{
			if (Host.inFrame) Host.pending = sceneName;
			else Host.Load(sceneName);
		}
		public static void LoadScene(int sceneBuildIndex) => LoadScene(names[sceneBuildIndex]);
	}
}

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int loadedLevel => SceneManagement.SceneManager.names.IndexOf(SceneManagement.SceneManager.active);
		/// <summary>
		/// OpenURL only logs the address here; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	}
}
