using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: dotnet run --project example -- SCENE [INPUT|- [SERVER_URL]]. Builds the scene, then runs the
/// typed commands from INPUT or standard input and prints the log and the screen.
/// </summary>
public static class Program {
	public static int Main(string[] args) {
		if(args.Length == 0) {
			Console.WriteLine("usage: SCENE [INPUT|- [SERVER_URL]]; scenes: WhackATree, TreeClimbing, Water, SportsScreen");
			return 2;
		}
		// The server URL is set before Play builds the scene, because SportsScreen copies
		// Scenes.ServerUrl into the PHP handler at build time.
		if(args.Length > 2) {
			Scenes.ServerUrl = args[2];
		}
		// A second argument of "-" keeps standard input, so a server URL can be given without an
		// input file.
		TextReader input = args.Length > 1 && args[1] != "-" ? File.OpenText(args[1]) : Console.In;
		return Play(args[0], input, Console.Out) ? 0 : 1;
	}

	public static bool Play(string scene, TextReader input, TextWriter output) {
		if(!Load(scene, output)) {
			return false;
		}
		Type(input, output);
		return true;
	}

	/// <summary>Runs the typed commands on the scene that is loaded.</summary>
	public static void Type(TextReader input, TextWriter output) {
		// Debug.Log output goes through Engine.Log, so pointing it at output places log lines
		// between the echoed commands.
		Engine.Log = output.WriteLine;
		string line;
		while(null != (line = input.ReadLine())) {
			line = line.Trim();
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines whose first word starts with # are neither echoed nor run.
			if(w.Length == 0 || w[0].StartsWith("#")) {
				continue;
			}
			output.WriteLine("> " + line);
			// rest is everything after the command word with its inner spaces kept, so "click
			// Start game" passes "Start game".
			string rest = line.Substring(w[0].Length).Trim();
			// A bad argument prints a notice and the next line still runs. For example, "run x"
			// throws FormatException, "run" alone throws IndexOutOfRangeException on w[1], and an
			// unknown key name throws ArgumentException. A send argument that won't convert throws
			// FormatException or InvalidCastException.
			try {
				Run(w, rest, output);
			} catch(Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is InvalidCastException) {
				output.WriteLine("Can't read that: " + line);
			}
		}
	}

	static bool Load(string scene, TextWriter output) {
		bool known = Scenes.Build(scene);
		output.WriteLine(known ? "Loaded level " + scene : "No scene " + scene);
		return known;
	}

	static void Run(string[] w, string rest, TextWriter output) {
		switch(w[0]) {
		case "run":
			// Any frame may ask for a level. Loading it goes through Scenes.Build, whose
			// Engine.Reset clears LevelToLoad, so the level loads once and the remaining frames of
			// N run in the new scene.
			for(int i = int.Parse(w[1]); i > 0; i--) {
				Engine.Frame();
				if(null != Engine.LevelToLoad) {
					Load(Engine.LevelToLoad, output);
				}
			}
			break;
		case "fps":
			// "fps 50" gives 0.02 seconds, which is one fixed step per frame at the default
			// fixedDeltaTime; "fps 25" gives two.
			Engine.FrameTime = 1f / float.Parse(w[1]);
			break;
		case "press":
		case "release":
			// Key names are matched ignoring case, so "press space" works.
			Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true), w[0] == "press");
			break;
		case "mouse":
			Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0f);
			break;
		case "down":
		case "up":
			// The button number indexes a three-entry array, so 3 or higher throws
			// IndexOutOfRangeException.
			Input.SetMouseButton(int.Parse(w[1]), w[0] == "down");
			break;
		case "click":
			Engine.Click(rest);
			break;
		case "show":
			GameObject obj = GameObject.Find(rest);
			output.WriteLine(null == obj ? "No object " + rest : rest + " at " + obj.transform.position + " scale " + obj.transform.localScale);
			break;
		case "screen":
			// The screen lines come from the last frame's OnGUI; line breaks inside a line are
			// flattened so the report stays on one line.
			output.WriteLine("[screen] " + string.Join(" | ", Engine.ScreenLines).Replace('\n', ' '));
			break;
		case "send":
			GameObject target = GameObject.Find(w[1]);
			if(null == target) {
				output.WriteLine("No object " + w[1]);
			} else {
				// Only the fourth word is passed on; if it is missing, null is passed.
				target.SendMessage(w[2], w.Length > 3 ? w[3] : null);
			}
			break;
		default:
			output.WriteLine("Commands: run N, fps N, press KEY, release KEY, mouse X Y, down B, up B, click TEXT, show NAME, screen, send NAME METHOD [ARG]");
			break;
		}
	}
}
