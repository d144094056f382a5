// Stand-in for part of the Unity engine: Application, Time, Screen, QualitySettings, Resources and Debug.
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Application
	{
		public static bool isEditor { get { return false; } }

		/// <summary>At the end of the frame: destroys every object not kept by DontDestroyOnLoad, then builds the scene.</summary>
		public static void LoadLevel(string name) { EngineHost.QueueLoad(name, false, null); }
		/// <summary>At the end of the frame, without destroying anything.</summary>
		public static void LoadLevelAdditive(string name) { EngineHost.QueueLoad(name, true, null); }
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			var op = new AsyncOperation();
			return EngineHost.QueueLoad(levelName, true, op) ? op : null;
		}

		public static void OpenURL(string url) { EngineHost.Out.WriteLine("OpenURL " + url); }

		/// <summary>The environment variable PERSISTENT_DATA_PATH when set, else a folder in the user's local data.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Myfarm2013");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>The language of the machine's UI culture (Unknown when the game does not map it).</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo culture = CultureInfo.CurrentUICulture;
				while (!culture.IsNeutralCulture && culture.Parent.Name != "") culture = culture.Parent;
				SystemLanguage language;
				return Enum.TryParse(culture.EnglishName.Split(' ', '(')[0], false, out language) ? language : SystemLanguage.Unknown;
			}
		}
	}

	/// <summary>Frames of a fixed step (EngineHost.FrameTime), so runs repeat exactly.</summary>
	public static class Time
	{
		internal static int frameCount;
		internal static double now { get { return frameCount * (double)EngineHost.FrameTime; } }

		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return EngineHost.FrameTime; } }
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public static class Screen
	{
		static int w = 1280, h = 800;

		public static int width { get { return w; } }
		public static int height { get { return h; } }
		/// <summary>As on a phone: the native resolution only.</summary>
		public static Resolution[] resolutions { get { return new[] { new Resolution { width = 1280, height = 800 } }; } }
		public static bool fullScreen { get; set; } = true;
		public static bool showCursor { get; set; } = true;

		public static void SetResolution(int width, int height, bool fullscreen) { w = width; h = height; fullScreen = fullscreen; }

		internal static void Reset() { w = 1280; h = 800; fullScreen = true; showCursor = true; }
	}

	public static class QualitySettings
	{
		internal static int level = 5;   // six levels, 0 (fastest) .. 5 (fantastic)
		public static void SetQualityLevel(int index) { level = Math.Max(0, Math.Min(5, index)); }
	}

	public static class Resources
	{
		/// <summary>Resources/&lt;path&gt;.txt beside the program as a TextAsset (the text keeps a byte order mark, as Unity), or null.</summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (!File.Exists(file)) return null;
			return new TextAsset(new UTF8Encoding(false).GetString(File.ReadAllBytes(file))) { name = Path.GetFileName(path) };
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	/// <summary>Writes to standard error.</summary>
	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message ?? "Null"); }
		public static void LogError(object message) { Console.Error.WriteLine(message ?? "Null"); }
	}
}
