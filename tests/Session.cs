using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The example's game on a fresh save folder and fresh static state, driven with the host's
/// commands. By default the tutorial is saved as finished, so every part of the screen is there.
/// </summary>
public sealed class Session : IDisposable
{
	public readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "vampire-tests", Guid.NewGuid().ToString("N"));
	private readonly StringWriter output = new StringWriter();

	public Session(bool tutorialFinished = true, string scene = "Main")
	{
		Directory.CreateDirectory(SaveFolder);
		if (tutorialFinished)
		{
			File.WriteAllText(Path.Combine(SaveFolder, "Tutorial.json"), "{\"currentScreen\":99,\"isChangeResistant\":true}");
		}
		Start(scene);
	}

	/// <summary>
	/// A new start of the program on the same saves: the statics are fresh, as in a new process.
	/// </summary>
	public void Start(string scene = "Main")
	{
		Host.Stop();
		SingletonManager.ResetSingletons();
		ObservableBase.ResetObservables();
		EventWrapper.Reset();
		Program.RegisterScenes();
		Host.Start(scene, SaveFolder, output);
		Host.Frame();
	}

	/// <summary>
	/// A new start of the program in a new process: the example on the same saves, with the commands
	/// on its standard input; returns what it printed.
	/// </summary>
	public string Restart(params string[] commands)
	{
		Host.Stop();
		ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
		start.ArgumentList.Add(SaveFolder);
		using Process process = Process.Start(start);
		process.StandardInput.Write(string.Join("\n", commands) + "\n");
		process.StandardInput.Close();
		string printed = process.StandardOutput.ReadToEnd();
		process.WaitForExit();
		return printed;
	}

	/// <summary>
	/// Runs the commands and returns what they printed.
	/// </summary>
	public string Do(params string[] commands)
	{
		StringBuilder text = output.GetStringBuilder();
		int start = text.Length;
		foreach (string command in commands)
		{
			Host.Execute(command);
		}
		return text.ToString(start, text.Length - start);
	}

	public string Show(string path)
	{
		return Do("show " + path);
	}

	/// <summary>
	/// The text of the label at path.
	/// </summary>
	public string Text(string path)
	{
		return Host.Find(path).GetComponent<TMPro.TMP_Text>().text;
	}

	public bool Visible(string path)
	{
		return !Do("show " + path).StartsWith("error:");
	}

	public static T Find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	public static PlayerInventory Inventory => PlayerInventory.Instance;

	public static Generator Generator(string name)
	{
		return Array.Find(UnityEngine.Object.FindObjectsOfType<Generator>(), generator => generator.Name == name);
	}

	public void Dispose()
	{
		Host.Stop();
		Assert.Equal(0, Host.AssertFailures);
		Directory.Delete(SaveFolder, true);
	}
}
