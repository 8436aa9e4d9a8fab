// The host's part, as Unity's player would play it: registers the game's levels with the engine
// stand-in, starts the level named on the command line (Splash by default), and reads commands
// from standard input, one a line, until the input ends or the game quits. See README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Commands drive the game one frame at a time. `Frame` advances the engine and carries the single
/// simulated finger from one frame to the next. `Fold` collapses runs of identical output lines.
/// </summary>
static class Program
{
	/// <summary>
	/// The last line printed, and how many identical lines have come after it without being
	/// printed.
	/// </summary>
	static string lastLine;
	static int repeats;
	/// <summary>
	/// The one simulated touch, null while no finger is down.
	/// </summary>
	static Touch? finger;

	static int Main(string[] args)
	{
		// Engine output goes through `Fold` so that repeats collapse. The process exits with 1
		// when `Engine.ScriptThrew` is set, otherwise 0.
		Engine.Output = Fold;
		Engine.BuildLevel = Levels.Build;
		Engine.Start(args.Length > 0 ? args[0] : "Splash");
		string line;
		while (!Engine.HasQuit && (line = Console.ReadLine()) != null) {
			// A null separator array splits on whitespace, and `RemoveEmptyEntries` drops the
			// gaps, so a blank line gives no words and is skipped.
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length > 0) Run(words);
		}
		// Flushes a pending repeat count once the input ends.
		Fold(null);
		return Engine.ScriptThrew ? 1 : 0;
	}

	// Identical lines in a row fold into one with a count, as Unity's console can.
	static void Fold(string line)
	{
		// A null line never counts as a repeat, so `Fold(null)` only flushes. For example, "a",
		// "a", "a" and then "b" print "a", then "  (x3)", then "b".
		if (line == lastLine && line != null) { repeats++; return; }
		if (repeats > 0) Console.WriteLine("  (x" + (repeats + 1) + ")");
		if (line != null) Console.WriteLine(line);
		lastLine = line;
		repeats = 0;
	}

	static void Run(string[] words)
	{
		// Flushing first keeps one command's output from folding into the count of the output
		// before it.
		Fold(null);
		switch (words[0]) {
		case "wait":
			// Seconds become whole frames, rounded. If `FrameTime` were 0.02, "wait 0.5" would run
			// 25 frames. The loop stops early if the game quits.
			for (int n = (int)Math.Round(Number(words[1]) / Engine.FrameTime); n > 0 && !Engine.HasQuit; n--) Frame();
			break;
		case "click":
			// The button goes down on one frame and comes up on the next, both at the element's
			// centre.
			Vector3 centre = Centre(words[1]);
			Input.SetMouse(true, centre);
			Frame();
			Input.SetMouse(false, centre);
			Frame();
			break;
		// `press` and `release` only set the key's state; the next frame-running command sees it.
		// `key` holds it down for exactly one frame.
		case "press": Input.SetKey(Key(words[1]), true); break;
		case "release": Input.SetKey(Key(words[1]), false); break;
		case "key":
			Input.SetKey(Key(words[1]), true);
			Frame();
			Input.SetKey(Key(words[1]), false);
			break;
		case "touch":
			// `touch`, `drag dx dy` and `untouch` each run one frame. `drag` and `untouch` do
			// nothing without a finger down.
			finger = new Touch { phase = TouchPhase.Began, position = Centre(words[1]) };
			Frame();
			break;
		case "drag":
			if (finger == null) break;
			Vector2 delta = new Vector2(Number(words[1]), Number(words[2]));
			finger = new Touch { phase = TouchPhase.Moved, position = finger.Value.position + delta, deltaPosition = delta };
			Frame();
			break;
		case "untouch":
			if (finger == null) break;
			finger = new Touch { phase = TouchPhase.Ended, position = finger.Value.position };
			Frame();
			break;
		case "contact":
			// `contact <kind> <a> <b>`. Only the first missing name is reported.
			GameObject a = GameObject.Find(words[2]), b = GameObject.Find(words[3]);
			if (a == null || b == null) Console.WriteLine("no object named " + (a == null ? words[2] : words[3]));
			else Engine.Contact(words[1], a, b);
			break;
		case "screen": ShowScreen(); break;
		case "inspect": Inspect(words[1]); break;
		case "prefs":
			foreach (var pref in PlayerPrefs.All) Console.WriteLine("pref " + pref.Key + " = " + pref.Value);
			break;
		default: Console.WriteLine("unknown command " + words[0]); break;
		}
	}

	// One frame, with the finger's state of this frame; a finger that began or moved stays put after it.
	static void Frame()
	{
		// Touches are set before the step. Afterwards an ended finger is dropped, and any other
		// finger becomes Stationary at the same position with no delta. So Began, Moved and Ended
		// each last exactly one frame.
		Input.SetTouches(finger == null ? new Touch[0] : new[] { finger.Value });
		Engine.Step();
		if (finger == null) return;
		Touch t = finger.Value;
		if (t.phase == TouchPhase.Ended) finger = null;
		else finger = new Touch { phase = TouchPhase.Stationary, position = t.position };
	}

	/// <summary>
	/// The invariant culture reads "0.5" the same on any locale. Key names match `KeyCode` members,
	/// ignoring case.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }
	static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }

	// The centre of the GUI element of the object of that name, in screen pixels.
	static Vector3 Centre(string name)
	{
		GameObject o = GameObject.Find(name);
		GUIElement element = o == null ? null : (GUIElement)o.GetComponent<GUIElement>();
		// When no such element exists, the point (-1, -1) is still returned and the command goes
		// ahead with it.
		if (element == null) { Console.WriteLine("no GUI element named " + name); return new Vector3(-1f, -1f, 0f); }
		return element.centre;
	}

	static void ShowScreen()
	{
		// Shown texts and textures come first, then the engine's drawn list, then objects with
		// neither component. An object whose text or texture is hidden is not listed at all.
		Console.WriteLine("level " + Application.loadedLevelName);
		var others = new List<string>();
		foreach (GameObject o in Engine.Live()) {
			GUIText text = o.GetComponent<GUIText>();
			GUITexture texture = o.GetComponent<GUITexture>();
			if (text != null && text.shown) Console.WriteLine("text " + o.name + ": \"" + text.text + "\" " + text.color);
			else if (texture != null && texture.shown) Console.WriteLine("texture " + o.name + ": " + (texture.texture == null ? "none" : texture.texture.name) + " " + texture.color);
			else if (text == null && texture == null) others.Add(o.name);
		}
		foreach (string drawn in Engine.Drawn) Console.WriteLine("drawn " + drawn);
		// Same-named objects collapse into one line with a count, in the order their first one
		// appeared.
		foreach (var group in others.GroupBy(n => n)) Console.WriteLine("object " + group.Key + (group.Count() > 1 ? " x" + group.Count() : ""));
	}

	// What the inspector would show of an object's parts.
	static void Inspect(string name)
	{
		GameObject o = GameObject.Find(name);
		if (o == null) { Console.WriteLine("no object named " + name); return; }
		// Each component line appears only when the object has that component. The light's range
		// is printed with two decimals.
		Console.WriteLine("inspect " + name + " position " + o.transform.position + " forward " + o.transform.forward + " tag " + o.tag);
		if (o.rigidbody != null) Console.WriteLine("  rigidbody velocity " + o.rigidbody.velocity + " gravity " + o.rigidbody.useGravity);
		if (o.audio != null) Console.WriteLine("  audio " + (o.audio.clip == null ? "none" : o.audio.clip.name) + (o.audio.isPlaying ? " playing" : " stopped") + (o.audio.enabled ? "" : " disabled"));
		if (o.light != null) Console.WriteLine("  light " + (o.light.enabled ? "on " : "off ") + o.light.color + " range " + o.light.range.ToString("0.00", CultureInfo.InvariantCulture));
		Animator animator = o.GetComponent<Animator>();
		if (animator != null) Console.WriteLine("  animator MovementState " + animator.GetInteger("MovementState"));
		if (o.collider != null) Console.WriteLine("  collider " + (o.collider.enabled ? "on" : "off"));
	}
}
