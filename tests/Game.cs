// Starts the example's scene afresh for each test: a new data folder, the stand-ins cleared, the log caught.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
	public static StringWriter log;

	public static void Start()
	{
		BlackFade kept = UnityEngine.Object.FindObjectOfType<BlackFade>();
		if (kept)
			UnityEngine.Object.Destroy(kept.gameObject);
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Time.timeScale = 1;
		GameManager.GameCount = 0;
		SdkBridge.paidProducts.Clear();
		EveryPlayPanel.isRecord = EveryPlayPanel.hasRecord = false;
		log = new StringWriter();
		Console.SetOut(log);
		Level.Start();
	}

	public static void Do(params string[] commands)
	{
		foreach (string command in commands)
			Level.Command(command);
	}

	public static string Screen()
	{
		return Level.Screen();
	}
}
