using System;
using UnityEngine;

/// <summary>
/// Starts the game with the scene "Loading" and plays the commands read from standard input; the
/// save folder can be given as the first argument.
/// </summary>
public static class Program
{
	public static void RegisterScenes()
	{
		Host.RegisterScene("Loading", LoadingScene.Build);
		Host.RegisterScene("Main", MainScene.Build);
	}

	public static void Main(string[] args)
	{
		RegisterScenes();
		Host.Start("Loading", args.Length > 0 ? args[0] : "saves", Console.Out);
		Host.Run(Console.In);
	}
}
