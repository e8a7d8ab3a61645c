using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh: static game state as at load, its own PlayerPrefs file, the host's scenes.
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// A separate temporary file for each test object, deleted in Dispose. It survives Restart,
	/// which is how saved prefs outlast a simulated relaunch.
	/// </summary>
	protected readonly string prefsFile = Path.GetTempFileName();

	// every static field of the game as it was when the game's types were first initialized
	static readonly List<(FieldInfo field, object value)> initialStatics = SnapshotStatics();

	static List<(FieldInfo, object)> SnapshotStatics()
	{
		List<(FieldInfo, object)> statics = new List<(FieldInfo, object)>();
		foreach (Type type in typeof(ScoreKeeper).Assembly.GetTypes())
		{
			// Open generic types cannot be initialized or read, and types whose names start with
			// "<" are skipped.
			if (type.IsGenericTypeDefinition || type.Name.StartsWith("<")) continue;
			// Static constructors run first, so the snapshot holds initialized values rather than
			// defaults.
			RuntimeHelpers.RunClassConstructor(type.TypeHandle);
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				// Constants cannot be assigned, so they are left out.
				if (field.IsLiteral) continue;
				object value = field.GetValue(null);
				// Arrays are kept as shallow copies, so later writes by the game do not change the
				// snapshot.
				statics.Add((field, value is Array array ? array.Clone() : value));
			}
		}
		return statics;
	}

	protected GameTest()
	{
		Restart();
	}

	// as if the game were quit and started again: only the PlayerPrefs file stays
	protected void Restart()
	{
		Engine.Reset();
		foreach ((FieldInfo field, object value) in initialStatics)
		{
			// An array of the same length is refilled in place. This resets it through every other
			// reference and works for readonly fields. Readonly fields that fail this check keep
			// their current value.
			if (value is Array initial && field.GetValue(null) is Array current && current.Length == initial.Length)
			{
				Array.Copy(initial, current, initial.Length);
			}
			else if (!field.IsInitOnly)
			{
				field.SetValue(null, value is Array array ? array.Clone() : value);
			}
		}
		// Runs after the statics are restored, so setup sees the load-time state.
		Game.Setup(prefsFile);
	}

	public void Dispose()
	{
		File.Delete(prefsFile);
		// Any exception the engine recorded fails the test here.
		Assert.Empty(Engine.exceptions);
	}

	protected void Load(string scene)
	{
		Engine.LoadScene(scene);
		Engine.Frame();
	}

	protected void Frames(int count)
	{
		for (int i = 0; i < count; i++) Engine.Frame();
	}

	// runs frames in real time, about 100 a second
	protected void RunFor(double seconds)
	{
		DateTime end = DateTime.Now.AddSeconds(seconds);
		while (DateTime.Now < end)
		{
			Engine.Frame();
			Thread.Sleep(10);
		}
	}

	// runs frames in real time until the condition holds (at most a few seconds)
	protected static void WaitFor(Func<bool> condition, double seconds = 4)
	{
		DateTime end = DateTime.Now.AddSeconds(seconds);
		// The condition is checked before any frame runs, so one that is already true returns at
		// once.
		while (!condition())
		{
			Assert.True(DateTime.Now < end, "timed out; drawn:\n" + Texts());
			Thread.Sleep(5);
			Engine.Frame();
		}
	}

	// runs frames until the buttons on screen have stopped moving (the RPG scene slides them in and out)
	protected static void Settle()
	{
		string last = null;
		WaitFor(() => {
			string buttons = string.Join("|", GUI.drawn.Where(r => r.kind == "Button").Select(r => r.text + r.rect.x + "," + r.rect.y));
			// At rest means at least one button, with the same captions and positions on two
			// readings in a row.
			bool resting = buttons != "" && buttons == last;
			last = buttons;
			return resting;
		});
	}

	// clicks a button once the buttons have come to rest
	protected static void Press(string caption)
	{
		Settle();
		Click(caption);
	}

	protected static bool Drawn(string text) { return GUI.drawn.Any(r => r.text.Contains(text)); }

	protected static string Texts() { return string.Join("\n", GUI.drawn.Select(r => r.text)); }

	protected static void Click(string text)
	{
		// An exact caption match wins over a partial one.
		GUIRecord found = GUI.drawn.FirstOrDefault(r => r.text == text) ?? GUI.drawn.FirstOrDefault(r => r.text.Contains(text));
		Assert.True(found != null, "nothing drawn shows " + text + "; drawn:\n" + Texts());
		// Clicks the centre: a rect at (10, 20) sized 100 × 40 is clicked at (60, 40).
		ClickAt(found.rect.x + found.rect.width / 2, found.rect.y + found.rect.height / 2);
	}

	protected static void ClickAt(float x, float y)
	{
		Engine.Click(x, y);
		Engine.Frame();
		Engine.Frame();
		Engine.Frame(); // draws what the click changed
	}

	protected static void Key(KeyCode key)
	{
		Input.PressKey(key);
		Engine.Frame();
	}

	// a field or method the game keeps to itself
	protected static object Get(object owner, string field)
	{
		// GetField returns null for an unknown name, so a misspelt field throws
		// NullReferenceException.
		return owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
	}

	protected static void Set(object owner, string field, object value)
	{
		owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(owner, value);
	}

	protected static void Call(object owner, string method, params object[] args)
	{
		owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
	}
}
