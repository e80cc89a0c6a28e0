// Stand-in for UnityEngine.PlayerPrefs (not the real engine): keys kept in memory and written by Save to a file in
// Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		// The values of the current data folder, read from its file the first time they are asked for.
		static Store Values {
			// Each data folder has its own store here: when persistentDataPath changes, values not
			// yet saved are dropped and the new folder's file is read. Unity's PlayerPrefs storage
			// does not follow persistentDataPath.
			get {
				if (store != null && loadedFrom == FilePath)
					return store;
				loadedFrom = FilePath;
				store = File.Exists(loadedFrom) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(loadedFrom)) : new Store();
				return store;
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return Values.ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { float v; return Values.floats.TryGetValue(key, out v) ? v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return Values.strings.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { DeleteKey(key); Values.ints[key] = value; }
		public static void SetFloat(string key, float value) { DeleteKey(key); Values.floats[key] = value; }
		public static void SetString(string key, string value) { DeleteKey(key); Values.strings[key] = value; }
		public static bool HasKey(string key) { return Values.ints.ContainsKey(key) || Values.floats.ContainsKey(key) || Values.strings.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			Values.ints.Remove(key);
			Values.floats.Remove(key);
			Values.strings.Remove(key);
		}

		public static void DeleteAll() { store = new Store(); loadedFrom = FilePath; }

		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
	}
}
