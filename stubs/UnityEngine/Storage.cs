// Stand-in for the Unity engine's PlayerPrefs, kept as "key=value" lines in a file in
// persistentDataPath, and Resources, which reads Resources/NAME.* beside the program as a TextAsset.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, int> sValues;

		static string path
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		static Dictionary<string, int> values
		{
			get
			{
				if(sValues == null)
				{
					sValues = new Dictionary<string, int>();
					if(File.Exists(path))
						foreach(string line in File.ReadAllLines(path))
							sValues[line.Split('=')[0]] = int.Parse(line.Split('=')[1]);
				}
				return sValues;
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		/// <summary>
		/// Memory only: unlike Unity, which also saves on quit, values reach the file only through
		/// Save.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach(KeyValuePair<string, int> pair in values)
				lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(path, lines);
		}
	}

	public static class Resources
	{
		public static Object Load(string name)
		{
			string[] found = Directory.GetFiles(Path.Combine(System.AppContext.BaseDirectory, "Resources"), name + ".*");
			if(found.Length == 0)
				return null;
			// Always a TextAsset, unlike Unity.
			return new TextAsset { name = name, text = File.ReadAllText(found[0]) };
		}
	}
}
