// Stand-in for UnityEngine's Application, QualitySettings, Debug and PlayerPrefs (no Unity here).
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		Chinese, English, French, German, Italian, Japanese, Korean, Portuguese, Russian, Spanish,
		ChineseSimplified, ChineseTraditional, Indonesian, Thai, Turkish, Vietnamese
	}

	public static class Application
	{
		static string dataPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), ".glowbricks");

		// The save folder (created on use). The host sets it before any game code runs.
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			// Unity's persistentDataPath is read-only; this setter lets the host point saves at
			// another folder.
			set { dataPath = value; }
		}

		// From LANG: ko* → Korean, ja* → Japanese, zh_TW/zh_HK → ChineseTraditional, other zh* → ChineseSimplified, ...,
		// anything else → English.
		public static SystemLanguage systemLanguage
		{
			get
			{
				var lang = (System.Environment.GetEnvironmentVariable("LANG") ?? "").ToLowerInvariant();
				string[] codes = { "ko", "ja", "zh_tw", "zh_hk", "zh", "fr", "de", "it", "pt", "ru", "es", "id", "th", "tr", "vi" };
				SystemLanguage[] langs = { SystemLanguage.Korean, SystemLanguage.Japanese, SystemLanguage.ChineseTraditional, SystemLanguage.ChineseTraditional,
					SystemLanguage.ChineseSimplified, SystemLanguage.French, SystemLanguage.German, SystemLanguage.Italian, SystemLanguage.Portuguese,
					SystemLanguage.Russian, SystemLanguage.Spanish, SystemLanguage.Indonesian, SystemLanguage.Thai, SystemLanguage.Turkish, SystemLanguage.Vietnamese };
				for (int i = 0; i < codes.Length; i++) if (lang.StartsWith(codes[i])) return langs[i];
				return SystemLanguage.English;
			}
		}

		public static int targetFrameRate { get; set; } = -1;

		public static void Quit()
		{
			// Unity's Quit ends the player; here it only raises a flag for the host to read and
			// logs a line.
			Engine.QuitRequested = true;
			System.Console.Out.WriteLine("[app] Quit");
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}

	// Each call writes one line to Console.Out (warnings and errors prefixed).
	public static class Debug
	{
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("[warning] ", message); }
		public static void LogError(object message) { Write("[error] ", message); }

		static void Write(string prefix, object message)
		{
			// An exception prints only its type name and message, without the stack trace Unity's
			// console shows.
			string text = message is System.Exception e ? e.GetType().Name + ": " + e.Message : message == null ? "Null" : message.ToString();
			System.Console.Out.WriteLine(prefix + text);
		}
	}

	// Kept in persistentDataPath/prefs.json, written on every change.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;

		static string FilePath() { return Path.Combine(Application.persistentDataPath, "prefs.json"); }

		static Dictionary<string, object> Data
		{
			get
			{
				if (data != null) return data;
				data = new Dictionary<string, object>();
				var f = FilePath();
				if (File.Exists(f))
					foreach (var p in JObject.Parse(File.ReadAllText(f)).Properties())
						data[p.Name] = p.Value.Type == JTokenType.Integer ? (int)p.Value
							: p.Value.Type == JTokenType.Float ? (float)p.Value : (object)(string)p.Value;
				return data;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return Data.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { Data[key] = value; Save(); }
		public static void SetString(string key, string value) { Data[key] = value; Save(); }
		public static void DeleteKey(string key) { Data.Remove(key); Save(); }
		public static void Save() { File.WriteAllText(FilePath(), JsonConvert.SerializeObject(Data, Formatting.Indented)); }
	}
}
