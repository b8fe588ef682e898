using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the example's scene with its own PlayerPrefs folder and reads what the game
/// prints to standard error.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected readonly StringWriter log = new StringWriter();
	protected readonly string folder = Directory.CreateTempSubdirectory().FullName;

	protected SceneTest()
	{
		Console.SetError(log);
		Load();
	}

	// A start of the game: PlayerPrefs are read again from the folder.
	protected void Load()
	{
		PlayerPrefs.Folder = folder;
		Example.Build();
	}

	public void Dispose()
	{
		Console.SetError(new StreamWriter(Console.OpenStandardError()) { AutoFlush = true });
		Directory.Delete(folder, true);
	}

	protected static string Tap(Rect button)
	{
		return Example.Run(FormattableString.Invariant($"tap {button.x + button.width / 2} {button.y + button.height / 2}"));
	}

	// Starts a run from the menu and moves the truck off the road, where nothing reaches it.
	protected static Player StartRun()
	{
		Engine.Frame();
		Tap(GUIManager.Instance.GUI_MainMenu_Start);
		Example.Run("wait 0.1");
		Player.Instance.transform.position = new Vector3(100, 0, -6);
		return Player.Instance;
	}

	// Lets the fuel run out.
	protected static string EndRun()
	{
		Player.Instance.CheckTime = 0;
		return Example.Run("wait 1.2");
	}
}
