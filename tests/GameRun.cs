using System;
using System.IO;
using System.Reflection;
using UnityEngine;

// The game keeps its managers in statics: the tests run one after the other.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game in this process as example/ does (its scene builders, its first scene) with a
/// save folder of its own, and drives it with the README's input commands.
/// </summary>
static class GameRun
{
	public static string SaveDir;

	/// <summary>A fresh launch: the engine and the game's singletons forgotten, then the first scene.</summary>
	public static void Start(string saveDir = null)
	{
		EngineHost.Reset();
		foreach (Type type in typeof(GameManager).Assembly.GetTypes())
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (field.FieldType == type && !field.IsInitOnly && !field.IsLiteral)
					field.SetValue(null, null);
		SaveDir = saveDir ?? Directory.CreateTempSubdirectory("farm-test").FullName;
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", SaveDir);
		Scenes.Register();
		EngineHost.LoadFirstScene(Scenes.First);
	}

	/// <summary>Runs the commands; returns what they printed.</summary>
	public static string Do(params string[] commands)
	{
		StringWriter output = new StringWriter();
		foreach (string command in commands)
			EngineHost.Execute(command, output);
		return output.ToString();
	}

	public static string Screen { get { return EngineHost.DescribeScreen(); } }

	public static Player Player { get { return GameManager.Instance.CurrentPlayer; } }

	/// <summary>First launch: the forced new-player window, a name typed on the keyboard, Create.</summary>
	public static void StartWithProfile(string name)
	{
		Start();
		Do("wait 15", "click TextBox", "type " + name, "key Return", "click Create", "wait 1");
	}

	/// <summary>A new profile's new farm, the intro tutorial skipped by its skip icon.</summary>
	public static void NewFarm(string name = "Ann")
	{
		StartWithProfile(name);
		NewGame();
		Do("click SkipTuto", "wait 1");
	}

	/// <summary>From the main menu: New game, the intro comic skipped by a tap, the farm once the start camera move is over.</summary>
	public static void NewGame()
	{
		Do("click New game", "wait 10", "click 640 400", "wait 20");
	}
}
