// Starts the game as the host does, in a new data folder, and drives it with the host's commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	static string dataDir;

	// A new data folder, the tables, a seeded Random, the preload scene, then the 3 s wait into MainScene.
	// The tests share one process: the last test's data folder goes, and the statics a new start does not set are reset.
	public static void Start(int seed = 1, Action<string> prepare = null)
	{
		// A new folder for every start, which GAME_DATA points the game at.
		string dir = Path.Combine(Path.GetTempPath(), "ezm2-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_DATA", dir);
		// prepare runs after the folder exists and before any scene loads, so whatever it writes
		// is what the game reads on start.
		prepare?.Invoke(dir);
		if (dataDir != null) Directory.Delete(dataDir, true);
		dataDir = dir;
		Scenes.Register();
		Engine.Reset();
		Photon.Pun.PhotonNetwork.Disconnect();
		Global.bCreated = false;
		Global.bFarmingMode = false;
		Application.exitOnQuit = false;
		Application.isQuitting = false;
		// Seeded before the first scene, so every draw the game makes from here on repeats.
		UnityEngine.Random.InitState(seed);
		Engine.LoadFirstScene(Scenes.First);
		// 4 s is a second past the 3 s wait, so MainScene is already active on return.
		Wait(4f);
	}

	public static void Wait(float seconds) => Engine.Run(seconds);

	// "Object.Method" as the host's call command; a string "@Name" stands for the GameObject named Name.
	public static object Call(string target, params object[] args)
	{
		// The split falls at the last dot; a target without a dot gives -1 and Substring throws.
		int dot = target.LastIndexOf('.');
		// GameObject.Find returns null for a name with no active object, so null is what gets
		// passed then.
		args = args.Select(a => a is string s && s.StartsWith("@") ? GameObject.Find(s.Substring(1)) : a).ToArray();
		return Engine.Call(target.Substring(0, dot), target.Substring(dot + 1), args);
	}

	public static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

	// The text of the active label at that path (or name), as the host's screen command shows it.
	public static string Label(string path)
	{
		// The first active label matching by path or name wins.
		foreach (var go in Engine.ActiveObjects())
			if ((Engine.PathOf(go) == path || go.name == path) && go.GetComponent<UILabel>() != null)
				return go.GetComponent<UILabel>().text;
		return null;
	}

	/// <summary>
	/// GameObject.Find sees only active objects, so an inactive object counts as not there.
	/// </summary>
	public static bool Active(string name) => GameObject.Find(name) != null;

	// The texts of the notices on screen.
	public static string[] Notices() => Engine.ActiveObjects().Where(g => g.name == "txt_notice").Select(g => g.GetComponent<UILabel>().text).ToArray();

	// What the game prints, on standard output and in its log, while a runs.
	public static string Printed(Action a)
	{
		var w = new StringWriter();
		TextWriter oldOut = Console.Out, oldErr = Console.Error;
		Console.SetOut(w);
		Console.SetError(w);
		// The finally restores the console even when a throws, so later tests print normally.
		try { a(); }
		finally
		{
			Console.SetOut(oldOut);
			Console.SetError(oldErr);
		}
		return w.ToString();
	}

	// The save picks my champion and the AI's (0 Ezreal .. 6 Yasuo), then the battle button starts the fight.
	public static void SoloBattle(int me, int ai)
	{
		// Adds the champion to the save when it is not owned, so any of 0..6 can fight without
		// being bought.
		if (Global.pData.GetMySelectedChampion(me) == null)
			Global.pData.Champs.Add(new ChampionInfo(me));
		Global.pData.selected_champ = me;
		Global.MySelectedChampion = Global.pData.GetMySelectedChampion(me);
		Global.SetMyChampion();
		Global.pData.AI = Global.SetAI(ai, 1000);
		Call("UIManager.StartSoloGame");
		Wait(0.5f);
	}

	// One blow that kills player 0 (me) or 1 (the other side), then the result panel.
	public static void Kill(int player)
	{
		// More than the current HP, so one blow kills; 1 - player names the other side as the
		// attacker.
		GameEngine.Players[player].Damaged(GameEngine.Players[player].CurrentHP + 10000, 2, false, GameEngine.Players[1 - player]);
		Wait(1f);
	}
}
