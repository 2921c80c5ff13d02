/*
 * Forwards to UnityEngine.Debug. The warning form takes no context object, and the others pass
 * theirs through.
 */
using UnityEngine;

// Logging helpers over UnityEngine.Debug.
public class Utility {

	public static void DebugLog(string message, Object context = null)
	{
		Debug.Log(message, context);
	}

	public static void DebugLogWarning(string message)
	{
		Debug.LogWarning(message);
	}

	public static void DebugLogError(string message, Object context)
	{
		Debug.LogError(message, context);
	}
}
