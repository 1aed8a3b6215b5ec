// The base of the tests: each starts the program afresh, with its saved settings, progress and
// cloud snapshots in a folder of its own, and the scenes built as the host builds them.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string Folder = Path.Combine(Path.GetTempPath(), "marbles-" + Guid.NewGuid().ToString("N"));
	readonly StringWriter _output = new StringWriter();
	readonly TextWriter _console = Console.Out;

	protected GameTest()
	{
		Directory.CreateDirectory(Folder);
		Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", Folder);
		Environment.SetEnvironmentVariable("ANDROIDPLUGIN_DIR", Folder);
		Application.systemLanguage = SystemLanguage.English;
		Screen.dpi = 320;
		Restart();
		Scenes.Register();
		Console.SetOut(_output);
	}

	public void Dispose()
	{
		Console.SetOut(_console);
		Restart();
		Directory.Delete(Folder, true);
	}

	/// <summary>The program quits: only what was saved stays.</summary>
	protected static void Restart()
	{
		EngineHost.Reset();
		AndroidPlugin.Core.Reset();
	}

	/// <summary>Starts the program: the menu, after its panels have slid in.</summary>
	protected static void Start()
	{
		EngineHost.LoadScene("Menu");
		EngineHost.Run(1.5f);
	}

	/// <summary>Taps a visible button or toggle, then runs a second of frames.</summary>
	protected static void Click(string p_name)
	{
		Assert.Null(Program.Command("click", p_name));
	}

	protected static bool Shown(string p_name)
	{
		return GameObject.Find(p_name) != null;
	}

	/// <summary>What was printed since the last call.</summary>
	protected string Printed()
	{
		string text = _output.ToString();
		_output.GetStringBuilder().Clear();
		return text;
	}

	/// <summary>Starts the program and a classic level, as LEVEL_START does.</summary>
	protected static void PlayLevel(int p_level)
	{
		Start();
		Memory.Instance.SetLevel(p_level);
		LevelLoad.LoadGame();
		EngineHost.Run(0.5f);
	}
}
