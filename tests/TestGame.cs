using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start does, with a save of its own, and reads where it is.
/// </summary>
public static class TestGame
{
	public static GameHost Start(string pFirstScene = "SceneBoot")
	{
		// Each start gets its own PlayerPrefs file in the temp folder, so no save carries over
		// between tests.
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"));
		// Store balances such as extra lives start again from nothing.
		Unibiller.Reset();
		return new GameHost(pFirstScene);
	}

	public static UDAppSession session
	{
		get { return UnityEngine.Object.FindObjectOfType<UDRunner>().applicationSession; }
	}

	public static string state
	{
		// Null before the session has entered any state.
		get { return session.currentState == null ? null : session.currentState.GetType().Name; }
	}

	/// <summary>
	/// What the game prints while the action runs.
	/// </summary>
	public static string Log(Action pAction)
	{
		TextWriter output = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			pAction();
		}
		finally
		{
			Console.SetOut(output);
		}
		return log.ToString();
	}

	/// <summary>
	/// Runs frames until the session is in the named state, or fails after the given time.
	/// </summary>
	public static void WaitFor(this GameHost pHost, string pState, float pSeconds = 10f)
	{
		// The state is checked before each frame, so one already reached costs no frame; on
		// timeout the assertion reports the state actually reached.
		for (float time = 0f; time < pSeconds; time += GameHost.FRAME_TIME)
		{
			if (state == pState)
			{
				return;
			}
			pHost.Frame();
		}
		Assert.Equal(pState, state);
	}

	public static void Play(this GameHost pHost, params string[] pCommands)
	{
		foreach (string command in pCommands)
		{
			pHost.Run(command);
		}
	}
}
