/*
 * Runs the game from the command line: Main picks the first scene that Game.Setup registered, or
 * the one named in args, and loads it. A background thread queues each line of standard input
 * while the main loop runs frames through tick whenever no line is waiting. Each queued line goes
 * to run, and print follows only when run reports a command that worked. tick also prints by
 * itself when a frame changes the scene. print empties AudioSource.played, so each sound is listed
 * once.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

// The host example: starts the game at its first scene (or the one named), runs about 60 frames a second,
// takes one command a line from standard input and prints the screen after each, and when the scene changes.
public static class Program
{
	/// <summary>
	/// tick sleeps the rest of this after each frame: a frame taking 5 ms sleeps 11 ms, and one
	/// taking 16 ms or more does not sleep.
	/// </summary>
	const int FRAME_MS = 16;

	public static int Main(string[] args)
	{
		// Without the variable, the file is looked for relative to the working directory.
		string prefs = Environment.GetEnvironmentVariable("IC2_PLAYERPREFS") ?? "playerprefs.txt";
		string scene = Game.Setup(prefs);
		if (args.Length > 0)
		{
			scene = args[0];
			// A name that is not a registered scene is tried as a behaviour class and registered
			// under that name; if neither matches, the exit code is 2.
			if (!Engine.HasScene(scene))
			{
				Type type = Game.FindBehaviour(scene);
				if (type == null)
				{
					Console.Error.WriteLine("no scene or behaviour named " + scene);
					return 2;
				}
				Engine.RegisterScene(scene, type);
			}
		}
		Engine.LoadScene(scene);

		BlockingCollection<string> lines = new BlockingCollection<string>();
		// ReadLine blocks on its own thread so frames keep running; CompleteAdding at end of input
		// lets the main loop end once every queued line has been taken.
		new Thread(() => {
			string line;
			while ((line = Console.ReadLine()) != null) lines.Add(line);
			lines.CompleteAdding();
		}) { IsBackground = true }.Start();

		// One frame runs before the first print so the scene has drawn something to list.
		tick();
		print();
		while (!lines.IsCompleted)
		{
			if (lines.TryTake(out string line))
			{
				// run returns false for empty lines and bad commands, so nothing is printed for
				// them.
				if (run(line.Trim())) print();
			}
			else tick();
		}
		return 0;
	}

	// one frame in real time; a new scene is printed once it has drawn
	static void tick()
	{
		// If the frame switched scenes, one more tick runs the new scene's first frame before
		// printing; a scene that changes again on that frame repeats this.
		string before = Engine.sceneName;
		Stopwatch watch = Stopwatch.StartNew();
		Engine.Frame();
		int rest = FRAME_MS - (int)watch.ElapsedMilliseconds;
		if (rest > 0) Thread.Sleep(rest);
		if (Engine.sceneName != before)
		{
			tick();
			print();
		}
	}

	static bool run(string line)
	{
		// At most two parts: "axis Ouya DPad Up 1" gives "axis" and "Ouya DPad Up 1".
		string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return false;
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "click":
				string[] xy = arg.Split(' ');
				// Two numbers click at that point, as in "click 120 80"; anything else is looked
				// for as drawn text.
				if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x) && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
				{
					Engine.Click(x, y);
				}
				else
				{
					// An exact match wins over a substring; otherwise the first record in draw
					// order containing the text is used.
					GUIRecord found = GUI.drawn.Find(r => r.text == arg) ?? GUI.drawn.Find(r => r.text.Contains(arg));
					if (found == null)
					{
						Console.WriteLine("nothing drawn shows \"" + arg + "\"");
						return false;
					}
					// Clicks the centre: a rect at (100, 40) sized 80 x 20 is clicked at (140,
					// 50).
					Engine.Click(found.rect.x + found.rect.width / 2, found.rect.y + found.rect.height / 2);
				}
				tick();
				tick();
				tick(); // draws what the click changed
				return true;
			case "key":
				// Names must match KeyCode's case, so "key Space" works and "key space" does not.
				if (!Enum.TryParse(arg, out KeyCode key))
				{
					Console.WriteLine("no key named " + arg);
					return false;
				}
				Input.PressKey(key);
				tick();
				return true;
			case "axis":
			case "button":
				string[] nv = arg.Split(' ');
				// The last word is the value and the rest is the name, which may contain spaces;
				// for buttons any value but 0 means pressed.
				if (nv.Length < 2 || !float.TryParse(nv[nv.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
				{
					Console.WriteLine("usage: " + words[0] + " NAME VALUE");
					return false;
				}
				string name = string.Join(" ", nv, 0, nv.Length - 1);
				if (words[0] == "axis") Input.SetAxis(name, value); else Input.SetButton(name, value != 0);
				tick();
				return true;
			case "wait":
				if (!double.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds))
				{
					Console.WriteLine("usage: wait SECONDS");
					return false;
				}
				// Frames run until the time has passed; since each takes at least 16 ms, "wait
				// 0.1" runs about six, and 0 runs none but still prints.
				Stopwatch watch = Stopwatch.StartNew();
				while (watch.Elapsed.TotalSeconds < seconds) tick();
				return true;
			default:
				Console.WriteLine("commands: click TEXT | click X Y | key NAME | axis NAME VALUE | button NAME 1|0 | wait SECONDS");
				return false;
		}
	}

	static void print()
	{
		Console.WriteLine("== " + Engine.sceneName + " ==");
		if (AudioSource.played.Count > 0)
		{
			Console.WriteLine("sound   " + string.Join(", ", AudioSource.played));
			AudioSource.played.Clear();
		}
		// the scene's 3D objects that have been placed (sound players stay at the origin), by name
		List<string> shown = new List<string>();
		// Objects at x 0 and y 0 are left out; three remaining objects with the same name print as
		// that name followed by "x3".
		foreach (IGrouping<string, GameObject> g in Engine.ShownObjects().Where(o => o.transform.position.x != 0 || o.transform.position.y != 0).GroupBy(o => o.name))
		{
			shown.Add(g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key);
		}
		if (shown.Count > 0) Console.WriteLine("shown   " + string.Join(", ", shown));
		foreach (GUIRecord r in GUI.drawn)
		{
			// Each drawn record on one line: its kind padded to 8 characters, its rect to 22, and
			// line breaks in its text shown as " / ".
			Console.WriteLine(r.kind.PadRight(8) + r.rect.ToString().PadRight(22) + " " + r.text.Replace("\n", " / "));
		}
		Console.WriteLine();
	}
}
