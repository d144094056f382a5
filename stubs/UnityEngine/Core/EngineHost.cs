// Stand-in for part of the Unity engine: the host, what the Unity player does for a game. It holds the scene,
// runs the frame loop and reads the input commands. Used by the starting program and the tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class EngineHost
	{
		public const float FrameTime = 1f / 30f;

		internal static readonly List<GameObject> objects = new List<GameObject>();          // the scene, in creation order
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>(); // in creation order
		static readonly List<Behaviour> pendingAwake = new List<Behaviour>();
		internal static readonly List<Animation> animations = new List<Animation>();
		static readonly List<GameObject> prefabs = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly List<(string name, bool additive, AsyncOperation op)> loads = new List<(string, bool, AsyncOperation)>();
		static int building;
		internal static TextWriter Out = Console.Out;

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Builds the scene now, as Unity loads build index 0 at launch.</summary>
		public static void LoadFirstScene(string name) { if (QueueLoad(name, false, null)) RunLoads(); }

		/// <summary>An asset: not in the scene, gets no messages, found by nothing; Object.Instantiate copies it in.</summary>
		public static GameObject CreatePrefab(string name)
		{
			var go = new GameObject(name, true);
			prefabs.Add(go);
			return go;
		}

		/// <summary>Runs the commands until the end of input, then sends OnApplicationQuit.</summary>
		public static void Run(TextReader input, TextWriter output)
		{
			string line;
			while ((line = input.ReadLine()) != null) Execute(line, output);
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.m_Awoken && !b.m_Destroyed && b.gameObject.activeInHierarchy) b.InvokeMessage("OnApplicationQuit");
			output.Flush();
		}

		/// <summary>click X Y | click TEXT | down [F] X Y | move [F] X Y [F X Y ...] | up [F] | key NAME | type TEXT | wait S | screen</summary>
		public static void Execute(string command, TextWriter output)
		{
			Out = output;
			string line = command.Trim();
			if (line.Length == 0) return;
			int space = line.IndexOf(' ');
			string verb = space < 0 ? line : line.Substring(0, space);
			string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
			string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			int finger = 0;
			float x = 0f, y = 0f, seconds;
			bool point = (args.Length == 2 || (args.Length == 3 && int.TryParse(args[0], out finger)))
				&& Number(args[args.Length - 2], out x) && Number(args[args.Length - 1], out y);
			KeyCode key;
			switch (verb)
			{
				case "click":
					Vector2 at = new Vector2(x, y);
					string text = rest.Length > 1 && rest[0] == '"' && rest[rest.Length - 1] == '"' ? rest.Substring(1, rest.Length - 2) : rest;
					if ((point && args.Length == 2) || (text.Length > 0 && GUIDispatch.TryFindControl(text, out at)))
					{
						Input.Down(0, at); Frames(1);
						Input.Up(0); Frames(1);
					}
					else output.WriteLine("no control \"" + text + "\" on screen");
					return;
				case "down": if (!point) break; Input.Down(finger, new Vector2(x, y)); Frames(1); return;
				case "move":
					// Several "F X Y" move their fingers in the same frame: a two-finger pinch or twist.
					if (args.Length >= 6 && args.Length % 3 == 0)
					{
						for (int i = 0; i < args.Length; i += 3)
							if (int.TryParse(args[i], out finger) && Number(args[i + 1], out x) && Number(args[i + 2], out y)) Input.Move(finger, new Vector2(x, y));
						Frames(1); return;
					}
					if (!point) break; Input.Move(finger, new Vector2(x, y)); Frames(1); return;
				case "up":
					if (args.Length > 1 || (args.Length == 1 && !int.TryParse(args[0], out finger))) break;
					Input.Up(finger); Frames(1); return;
				case "key":
					if (!Enum.TryParse(rest, true, out key) || !Enum.IsDefined(typeof(KeyCode), key)) { output.WriteLine("unknown key " + rest); return; }
					Input.Key(key); Frames(1); return;
				case "type": Input.Type(line.Substring(verb.Length).TrimStart(' ')); Frames(1); return;
				case "wait":
					if (args.Length != 1 || !Number(args[0], out seconds)) break;
					Frames((int)Math.Round(seconds / FrameTime)); return;
				case "screen":
					string screen = DescribeScreen();
					output.Write(screen);
					if (screen.Length > 0 && !screen.EndsWith("\n")) output.WriteLine();
					return;
			}
			output.WriteLine("unknown command: " + line);
		}

		static bool Number(string s, out float value) { return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value); }

		public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

		public static string DescribeScreen() { return GUIDispatch.DescribeLastFrame(); }

		/// <summary>Forgets every object, scene, the time, input, GUI state and the Random seed (for tests).</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) Object.DestroyNow(go);
			foreach (GameObject go in prefabs) Object.DestroyNow(go);
			objects.Clear(); behaviours.Clear(); pendingAwake.Clear(); animations.Clear(); prefabs.Clear(); scenes.Clear(); destroyQueue.Clear(); loads.Clear();
			building = 0;
			Coroutine.Reset();
			Input.Reset();
			Time.frameCount = 0;
			Screen.Reset();
			QualitySettings.level = 5;
			GUIDispatch.Reset();
			Random.Reseed(Random.DefaultSeed);
			Out = Console.Out;
		}

		// One frame: input, Awake, Start, Update, animation events, coroutines, GUI, end-of-frame coroutines, destroys, scene loads, time.
		static void Frame()
		{
			behaviours.RemoveAll(b => b.m_Destroyed || b.gameObject.isAsset);
			List<Event> events = Input.BeginFrame();
			AwakePending();
			for (int i = 0; i < behaviours.Count; i++)
			{
				MonoBehaviour b = behaviours[i];
				if (!b.m_Started && b.m_Awoken && b.m_Enabled && !b.m_Destroyed && b.gameObject.activeInHierarchy)
				{
					b.m_Started = true;
					b.InvokeMessage("Start");
				}
			}
			for (int i = 0; i < behaviours.Count; i++) if (behaviours[i].Running) behaviours[i].InvokeMessage("Update");
			animations.RemoveAll(a => a.m_Destroyed);
			foreach (Animation a in animations.ToArray()) a.SendEvents();
			Coroutine.Resume(false);
			var gui = new List<MonoBehaviour>();
			foreach (MonoBehaviour b in behaviours) if (b.Running && b.HasMessage("OnGUI")) gui.Add(b);
			GUIDispatch.RunFrame(gui, events, Input.guiMousePosition);
			Coroutine.Resume(true);
			foreach (var entry in destroyQueue.ToArray())
			{
				if (Time.now < entry.Value - 1E-6) continue;
				destroyQueue.Remove(entry);
				Object.DestroyNow(entry.Key);
			}
			RunLoads();
			Time.frameCount++;
		}

		internal static void QueueDestroy(Object obj, float delay) { destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.now + delay)); }

		internal static bool QueueLoad(string name, bool additive, AsyncOperation op)
		{
			if (name == null || !scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been registered.");
				return false;
			}
			loads.Add((name, additive, op));
			return true;
		}

		static void RunLoads()
		{
			var todo = loads.ToArray();
			loads.Clear();
			foreach (var load in todo)
			{
				if (!load.additive)
					foreach (GameObject go in objects.ToArray())
						if (go.transform.parent is null && !go.keepOnLoad) Object.DestroyNow(go);
				building++;
				try { scenes[load.name](); }
				catch (Exception e) { Console.Error.WriteLine(e); }
				finally { building--; }
				AwakePending();
				if (load.op != null) load.op.isDone = true;
			}
		}

		internal static void Register(Behaviour b)
		{
			if (b is MonoBehaviour mb) behaviours.Add(mb);
			pendingAwake.Add(b);
		}

		/// <summary>Awake for behaviours (scripts and engine components) whose GameObject is now active (never while a scene is being built).</summary>
		internal static void AwakePending()
		{
			if (building > 0) return;
			for (int i = 0; i < pendingAwake.Count;)
			{
				Behaviour b = pendingAwake[i];
				if (b.m_Destroyed || b.gameObject.isAsset) { pendingAwake.RemoveAt(i); continue; }
				if (!b.gameObject.activeInHierarchy) { i++; continue; }
				pendingAwake.RemoveAt(i);
				b.m_Awoken = true;
				b.OnAwake();
				i = 0;   // Awake may have added, activated or destroyed others
			}
		}
	}
}
