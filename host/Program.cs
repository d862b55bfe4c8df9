// Does Unity's part: builds the first scene, runs frames and plays the commands read from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		// Registering first fills Engine.Scenes, where LoadFirstScene looks up "Preload".
		Scenes.Register();
		Engine.LoadFirstScene(Scenes.First);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			// Blank lines and lines starting with # are skipped.
			if (line.Length == 0 || line.StartsWith("#")) continue;
			try
			{
				// A failing command prints its exception and the loop carries on. "quit" or the
				// end of input ends it, and either way PlayerPrefs.Save then runs.
				if (!Execute(line)) break;
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
			}
			Console.Out.Flush();
		}
		PlayerPrefs.Save();
	}

	static bool Execute(string line)
	{
		var words = Split(line);
		string cmd = words[0];
		// Invariant culture makes "0.5" parse the same in any locale.
		float Seconds(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
		switch (cmd)
		{
			case "quit":
				return false;
			case "wait":
				Engine.Run(Seconds(1));
				break;
			case "key":
				// Key names ignore case, so "key space 1.5" holds Space for 1.5 seconds.
				Engine.HoldKey(Enum.Parse<KeyCode>(words[1], true), Seconds(2));
				break;
			case "focus":
				Engine.Focus(bool.Parse(words[1]));
				break;
			case "screen":
				Console.WriteLine("scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
				foreach (var go in Engine.ActiveObjects())
					foreach (var label in go.GetComponents<UILabel>())
						if (label.enabled) Console.WriteLine(Engine.PathOf(go) + ": " + label.text);
				break;
			case "call":
				// The last dot splits it, so "call UI.Root.Open" calls Open on "UI.Root". A
				// missing dot or a leading dot is rejected.
				int dot = words[1].LastIndexOf('.');
				if (dot <= 0) throw new ArgumentException("usage: call Object.Method [args]");
				// "@Name" arguments become the active object GameObject.Find returns. Any other
				// argument stays a string.
				var args = words.Skip(2).Select(a => a.StartsWith("@")
					? (object)(GameObject.Find(a.Substring(1)) ?? throw new ArgumentException("no active object " + a.Substring(1)))
					: a).ToArray();
				object result = Engine.Call(words[1].Substring(0, dot), words[1].Substring(dot + 1), args);
				if (result != null) Console.WriteLine("= " + result);
				break;
			default:
				throw new ArgumentException("unknown command " + cmd);
		}
		return true;
	}

	static List<string> Split(string line)
	{
		var words = new List<string>();
		// Quoted text stays one word and an unclosed quote runs to the end. "call Obj.Say "a b" c"
		// splits into call, Obj.Say, a b and c.
		for (int i = 0; i < line.Length;)
		{
			if (line[i] == ' ') { i++; continue; }
			if (line[i] == '"')
			{
				int end = line.IndexOf('"', i + 1);
				if (end < 0) end = line.Length;
				words.Add(line.Substring(i + 1, end - i - 1));
				i = end + 1;
			}
			else
			{
				int end = line.IndexOf(' ', i);
				if (end < 0) end = line.Length;
				words.Add(line.Substring(i, end - i));
				i = end;
			}
		}
		return words;
	}
}
