using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game on its own save folder: the example's scene, one frame (Setup.Start and
/// the main screen), and what it prints captured in Output.
/// </summary>
public abstract class GameTest : IDisposable
{
	private readonly string _prefsDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	private readonly TextWriter _console = Console.Out;
	private StringWriter _output = new StringWriter();

	protected GameTest()
	{
		Directory.CreateDirectory(_prefsDir);
		Environment.SetEnvironmentVariable("GAME_PREFS_DIR", _prefsDir);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Console.SetOut(_output);
		Start();
	}

	/// <summary>
	/// A start of the game over the save so far; with a language, the device's DeviceLanguages.
	/// </summary>
	protected void Start(string language = null)
	{
		Engine.Reset();
		Scene.Build();
		Engine.Frame();
		if (language != null)
		{
			Scene.Send("Setup", "DeviceLanguages", language);
		}
	}

	/// <summary>
	/// What the game printed since the last call.
	/// </summary>
	protected string Output()
	{
		string text = _output.ToString();
		_output = new StringWriter();
		Console.SetOut(_output);
		return text;
	}

	/// <summary>
	/// Writes a value into the save, as an earlier session would have; the next Start reads it.
	/// </summary>
	protected static void Saved(SaveData.SAVE_DATA key, string value)
	{
		Save.setData(key, value);
		Save.updateSaveData();
	}

	protected static GameData Data { get { return Singleton<GameData>.Instance; } }
	protected static UserData User { get { return Singleton<UserData>.Instance; } }
	protected static SaveData Save { get { return Singleton<SaveData>.Instance; } }
	protected static UISpriteMgr UI { get { return Scene.UIRoot; } }

	public void Dispose()
	{
		Engine.Reset();
		Console.SetOut(_console);
		Directory.Delete(_prefsDir, true);
	}
}
