/*
 * Writes each message to Unity's console through Debug.Log and nothing more.
 */
using UnityEngine;

public static class NVisualLogger {

	public static void Log (string message) {
		Debug.Log(message);
	}
}
