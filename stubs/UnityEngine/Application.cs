// Stand-in for the Unity engine's application services (not the engine): the data folder, level
// loading, OpenURL and PlayerPrefs kept in a file of the data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		static string dataPath;
		internal static int pendingLevel = -1;

		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null)
					dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "bug-game");
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			set
			{
				dataPath = value;
				PlayerPrefs.values = null;
			}
		}

		public static int loadedLevel { get; internal set; }
		public static bool isLoadingLevel { get { return pendingLevel >= 0; } }
		/// <summary>
		/// Here LoadLevel only records the index in pendingLevel, whereas Unity's LoadLevel loads
		/// the level itself.
		/// </summary>
		public static void LoadLevel(int index) { pendingLevel = index; }
		/// <summary>
		/// Only logs the address, whereas Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
	}
}
