// Stand-in for the Unity engine: Time (frames advanced by Host.Frame).
namespace UnityEngine
{
	public static class Time
	{
		internal static double t, ut, lt;
		internal static float dt = Host.Dt;
		internal static bool inFixed;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = Host.Dt;
		public static float deltaTime => inFixed ? fixedDeltaTime : dt;
		public static float time => (float)t;
		public static float timeSinceLevelLoad => (float)lt;
		public static float unscaledTime => (float)ut;
		/// <summary>
		/// Always Host.Dt here, unlike Unity's measured unscaled frame time.
		/// </summary>
		public static float unscaledDeltaTime => Host.Dt;
	}
}
