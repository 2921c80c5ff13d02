using System.Collections.Generic;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// What the scene file and Unity's loop give the scripts in a test: a new scene holding Globals,
// its GUIListener and the tips window, the log the stand-ins write to, and frames.
public static class Scene
{
	public static List<string> Log = new List<string>();

	public static Globals New()
	{
		Engine.Clear();
		PlayerPrefs.DeleteAll();
		Log.Clear();
		Application.RegisterLogCallback((msg, stack, type) => Log.Add(type == LogType.Exception ? "Exception: " + msg : msg));
		GameObject go = new GameObject("Globals");
		Globals globals = go.AddComponent<Globals>();
		globals.GUIListener = go.AddComponent<GUIListener>();
		GameObject tips = new GameObject("TipsUI");
		globals.GUIListener.tipsUI = tips.AddComponent<TipsUI>();
		tips.SetActive(false);
		return globals;
	}

	// Runs frames for the given time; a script that threw in them fails the test.
	public static void Run(float seconds, float dt = 0.1f)
	{
		for (float t = 0; t < seconds - 0.0001f; t += dt)
		{
			Engine.Frame(dt);
		}
		Xunit.Assert.DoesNotContain(Log, l => l.StartsWith("Exception"));
	}
}
