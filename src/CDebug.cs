/*
 * Passes each message straight to Unity's Debug.Log, adding nothing.
 */
using UnityEngine;

public static class CDebug {

	public static void Log (string message) {
		Debug.Log(message);
	}
}
