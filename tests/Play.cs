using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the engine's part for the tests, on the example's scene 0.</summary>
static class Play
{
	public static Scene0 Fresh(Action before = null)
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		before?.Invoke();
		MainMenu.currentLevel = 1;
		Application.levelCount = 2;
		Application.levelLoader = level => { if (level == 0) Scene0.Build(); };
		var s = Scene0.Build();
		s.menu.skip(false);
		Engine.Frame(0.1f);
		return s;
	}

	/// <summary>From the start menu through the level select into a level.</summary>
	public static Scene0 Level(int level, Action before = null)
	{
		var s = Fresh(before);
		Scene0.Click(s.playButton);
		Scene0.Click(level == 1 ? s.level1Button : s.level2Button);
		Scene0.Run(0.2f);
		return s;
	}

	public static void Touch(params Vector3[] points) =>
		Input.touches = Array.ConvertAll(points, p => new Touch { position = p });

	/// <summary>Drives the vehicle at a velocity for a time, then stops it.</summary>
	public static void Drive(Scene0 s, float speed, float seconds)
	{
		s.body.velocity = new Vector3(0, 0, speed);
		Scene0.Run(seconds);
		s.body.velocity = Vector3.zero;
	}

	public static GameObject Obstacle(string tag, Vector3 position)
	{
		var go = new GameObject(tag) { tag = tag };
		go.transform.position = position;
		go.AddComponent<Collider>();
		return go;
	}

	/// <summary>What an action logs, to standard output and error.</summary>
	public static string Log(Action action)
	{
		TextWriter output = Console.Out, error = Console.Error, log = new StringWriter();
		Console.SetOut(log);
		Console.SetError(log);
		try { action(); } finally { Console.SetOut(output); Console.SetError(error); }
		return log.ToString();
	}
}
