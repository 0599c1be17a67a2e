using System;
using System.IO;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.game;
using UnityEngine;
using Xunit;

// The engine is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A test with its own PlayerPrefs file in the temp folder and an empty score board; at its end no exception
/// in the game's messages, and the file is gone.
/// </summary>
public abstract class PlayerTest : IDisposable
{
	protected readonly string prefs = Path.Combine(Path.GetTempPath(), "test-" + Guid.NewGuid() + ".txt");
	protected readonly ScoreBoardService board = new ScoreBoardService();

	protected PlayerTest()
	{
		ScoreBoardService.Reset();	// the board outlives the game's objects
	}

	/// <summary>A start past the first-run tutorial, on the main menu.</summary>
	protected void StartOnMainMenu()
	{
		Player.Start(prefs);
		Player.Run("tap SkipButton");
	}

	/// <summary>Keeps the score board's answer; a failed call fails the test.</summary>
	protected class Keep : App42CallBack
	{
		public Game game;
		public void OnSuccess(object response) { game = (Game)response; }
		public void OnException(Exception ex) { throw ex; }
	}

	public void Dispose()
	{
		Exception[] errors = Host.Errors.ToArray();
		Host.Reset(null);	// the world's last messages would write the file again
		File.Delete(prefs);
		Assert.Empty(errors);
	}
}
