using System;
using UnityEngine;

/// <summary>The engine's part at launch: the scenes, the first one, then the input commands.</summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		EngineHost.LoadFirstScene(Scenes.First);
		EngineHost.Run(Console.In, Console.Out);
	}
}
