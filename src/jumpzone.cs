using UnityEngine;

/// <summary>
/// A zone the hero may jump up from. CollideControl clears mayJumpUp on respawn.
/// </summary>
public class jumpzone : MonoBehaviour {

	public static bool mayJumpUp;
}
