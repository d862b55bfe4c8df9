// Starts the game as the host does, in a new data folder, and drives it with the host's commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	// A new data folder, the tables, a seeded Random, the preload scene, then the 3 s wait into MainScene.
	public static void Start(int seed = 1, Action<string> prepare = null)
	{
		string dir = Path.Combine(Path.GetTempPath(), "ezm2-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_DATA", dir);
		prepare?.Invoke(dir);
		Scenes.Register();
		Engine.Reset();
		Global.bCreated = false;
		UnityEngine.Random.InitState(seed);
		Engine.LoadFirstScene(Scenes.First);
		Wait(4f);
	}

	public static void Wait(float seconds) => Engine.Run(seconds);

	// "Object.Method" as the host's call command; a string "@Name" stands for the GameObject named Name.
	public static object Call(string target, params object[] args)
	{
		int dot = target.LastIndexOf('.');
		args = args.Select(a => a is string s && s.StartsWith("@") ? GameObject.Find(s.Substring(1)) : a).ToArray();
		return Engine.Call(target.Substring(0, dot), target.Substring(dot + 1), args);
	}

	public static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

	// The text of the active label at that path (or name), as the host's screen command shows it.
	public static string Label(string path)
	{
		foreach (var go in Engine.ActiveObjects())
			if ((Engine.PathOf(go) == path || go.name == path) && go.GetComponent<UILabel>() != null)
				return go.GetComponent<UILabel>().text;
		return null;
	}

	public static bool Active(string name) => GameObject.Find(name) != null;
}
