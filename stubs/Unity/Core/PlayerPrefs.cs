// Stand-in for Unity's runtime: PlayerPrefs, kept in memory and stored as JSON in
// Application.persistentDataPath/playerprefs.json by Save() (and Application.Quit). The file is read
// at the first use after start or UnityHost.Reset.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		/// <summary>
		/// There is no GetFloat or SetFloat, unlike Unity; floats read from the file are kept, but
		/// GetInt and GetString give their defaults for them.
		/// </summary>
		static Dictionary<string, object> s_Values;	// int, float or string

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (s_Values != null) return s_Values;
				s_Values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
				{
					foreach (var p in JObject.Parse(File.ReadAllText(FilePath)))
					{
						switch (p.Value.Type)
						{
							case JTokenType.Integer: s_Values[p.Key] = p.Value.Value<int>(); break;
							case JTokenType.Float: s_Values[p.Key] = p.Value.Value<float>(); break;
							case JTokenType.String: s_Values[p.Key] = p.Value.Value<string>(); break;
						}
					}
				}
				return s_Values;
			}
		}

		static T Get<T>(string key, T defaultValue) { return Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }

		public static void Save()
		{
			var o = new JObject();
			foreach (var p in Values) o[p.Key] = JToken.FromObject(p.Value);
			string tmp = FilePath + ".tmp";
			File.WriteAllText(tmp, o.ToString(Formatting.Indented));
			File.Move(tmp, FilePath, true);
		}

		internal static void ResetCache() { s_Values = null; }
	}
}
