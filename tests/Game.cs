// Starts the example's scene afresh for each test (a new data folder, the stand-ins cleared, the log
// caught) and plays it through the example's typed commands.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
	public const string VipProduct = "com.meltavik.squashybug.ghskyvip";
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

	public static string Log()
	{
		string text = log.ToString();
		log.GetStringBuilder().Clear();
		return text;
	}

	public static bool Shown(string path)
	{
		return GameObject.Find(path) != null;
	}

	public static string Label(string path)
	{
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}

	public static GameManager Manager { get { return GameManager.Instance; } }

	// Runs frames until the spawner has sent a body, and returns the path of its foot.
	public static string Foot()
	{
		for (int frame = 0; frame < 600; frame++)
		{
			foreach (GameObject enemy in Manager.spawner.GetComponent<Spawner>().enemies)
			{
				if (GameObject.Find(enemy.name + "(Clone)"))
					return enemy.name + "(Clone)/Foot";
			}
			Host.Frame();
		}
		throw new Exception("no body was sent");
	}

	// Plays a round that picks up the given number of coins and ends on a foot.
	public static void Round(int coins)
	{
		Do("click UI/Menu/Play");
		for (int i = 1; i <= coins; i++)
			Do("touch Pickups/Coin" + i);
		Do("touch " + Foot(), "frames 60");
	}
}
