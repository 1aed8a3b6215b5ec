// Stand-in for the Unity engine: time, input, screen, application, resources and saved
// preferences, as the project's code and its host use them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static int frameCount { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }

		internal static void Reset()
		{
			deltaTime = smoothDeltaTime = unscaledDeltaTime = timeSinceLevelLoad = 0;
			frameCount = 0;
			timeScale = 1f;
		}
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed sizes and a fixed density here, which tests may change. Unity reports
		/// the real display's values.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
		public static float dpi = 320;
	}

	public enum SystemLanguage
	{
		English, French, German, Chinese, ChineseTraditional, ChineseSimplified, Korean, Spanish,
		Indonesian, Italian, Japanese, Dutch, Norwegian, Polish, Portuguese, Russian, Swedish, Thai,
		Turkish, Vietnamese,
	}

	public static class Application
	{
		/// <summary>The device language; the host may set it.</summary>
		public static SystemLanguage systemLanguage = SystemLanguage.English;

		/// <summary>
		/// This only writes the address to the console. Unity opens it with the device's URL
		/// handler.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("[Application] OpenURL " + url); }

		/// <summary>Set by Quit: the host ends the program once the frames it is running are done.</summary>
		public static bool isQuitting { get; internal set; }

		public static void Quit()
		{
			PlayerPrefs.Save();
			isQuitting = true;
			Console.WriteLine("[Application] Quit");
		}

		/// <summary>Loads the scene at the end of the frame.</summary>
		public static void LoadLevel(string name) { EngineHost.pendingScene = name; }
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
	}

	public static class Resources
	{
		/// <summary>Reads Resources/path(.txt or .json) beside the program; null when there is none.</summary>
		public static Object Load(string path, Type type)
		{
			// The type argument is ignored, and only .txt or .json files on disk are looked up,
			// each returned as a TextAsset. Unity returns an asset of the asked type from the
			// built resources.
			foreach (string extension in new[] { ".txt", ".json" })
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
				if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			}
			return null;
		}
	}

	/// <summary>Kept in PLAYERPREFS_DIR/playerprefs.json (default: the user's local data folder).</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> _values;

		static string FilePath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("PLAYERPREFS_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "marble-shooter");
				return Path.Combine(dir, "playerprefs.json");
			}
		}

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (_values == null)
					_values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
				return _values;
			}
		}

		internal static void Reload() { _values = null; }

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		}

		public static void SetInt(string key, int value) { Values[key] = JsonSerializer.SerializeToElement(value); }
		public static void SetString(string key, string value) { Values[key] = JsonSerializer.SerializeToElement(value); }

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}

	public static class Debug
	{
		/// <summary>
		/// This does nothing here. Unity clears the developer console.
		/// </summary>
		public static void ClearDeveloperConsole() {}
	}
}
