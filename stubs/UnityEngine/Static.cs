// Stand-in for the Unity 4 engine (not rebuilt here): time, input set by the host, the
// application and its levels, the screen, PlayerPrefs, Ping, the log and the immediate-mode GUI,
// whose boxes are recorded so that the host can print what each OnGUI drew.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;
		public static float time { get { return (float)now; } }
		public static float timeScale = 1f;
	}

	public enum KeyCode { None, Space, Asterisk, C, X, Z, Escape, LeftArrow, RightArrow }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public TouchPhase phase;
		public Vector2 position, deltaPosition;
	}

	/// <summary>The input of this frame, as the host sets it before each step.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static bool mouseHeld, mouseBefore, mouseDown, mouseUp;
		static Touch[] touchList = new Touch[0];

		public static Vector3 mousePosition;
		public static Touch[] touches { get { return touchList; } }
		public static int touchCount { get { return touchList.Length; } }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKey(string name) { return GetKey(name == "left" ? KeyCode.LeftArrow : name == "right" ? KeyCode.RightArrow : (KeyCode)Enum.Parse(typeof(KeyCode), name, true)); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		/// <summary>
		/// Only button 0 is tracked; any other button always reads false here, unlike Unity, which
		/// reports the right and middle buttons too.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		// The host's part.
		public static void SetKey(KeyCode key, bool isHeld) { if (isHeld) held.Add(key); else held.Remove(key); }
		public static void SetMouse(bool isHeld, Vector3 position) { mouseHeld = isHeld; mousePosition = position; }
		public static void SetTouches(params Touch[] current) { touchList = current; }

		internal static void NextFrame()
		{
			down.Clear(); up.Clear();
			down.UnionWith(held.Except(before));
			up.UnionWith(before.Except(held));
			before.Clear(); before.UnionWith(held);
			mouseDown = mouseHeld && !mouseBefore;
			mouseUp = !mouseHeld && mouseBefore;
			mouseBefore = mouseHeld;
		}
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void Quit() { Engine.Print("Quit"); Engine.quit = true; }
		public static void OpenURL(string url) { Engine.Print("OpenURL: " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
	}

	/// <summary>Kept in the file named by the setting GAME_PREFS (game-prefs.txt in the working
	/// folder by default): read at the start, written on each change.</summary>
	public static class PlayerPrefs
	{
		static readonly string path = Environment.GetEnvironmentVariable("GAME_PREFS") ?? "game-prefs.txt";
		static readonly SortedDictionary<string, int> values = Read();

		static SortedDictionary<string, int> Read()
		{
			var read = new SortedDictionary<string, int>(StringComparer.Ordinal);
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path)) {
					string[] pair = line.Split('=');
					if (pair.Length == 2) read[pair[0]] = int.Parse(pair[1]);
				}
			return read;
		}

		public static int GetInt(string key) { int v; values.TryGetValue(key, out v); return v; }

		public static void SetInt(string key, int value)
		{
			values[key] = value;
			// Rewrites the whole file on each call, whereas Unity keeps changes in memory until
			// PlayerPrefs.Save or quitting; GetInt on an absent key gives 0 in both.
			File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}

		public static IEnumerable<KeyValuePair<string, int>> All { get { return values; } }
	}

	/// <summary>Never contacts the address that it is given: it pings the host named by the
	/// setting GAME_PING_HOST, this machine by default, and is done once that answers.</summary>
	public sealed class Ping
	{
		public readonly string ip;
		public readonly bool isDone;
		public readonly int time = -1;

		public Ping(string address)
		{
			ip = address;
			try {
				// Blocks for up to a second while constructing, so isDone is final from the start,
				// unlike Unity's Ping, which runs in the background and becomes done later.
				var reply = new System.Net.NetworkInformation.Ping().Send(Environment.GetEnvironmentVariable("GAME_PING_HOST") ?? "127.0.0.1", 1000);
				isDone = reply.Status == System.Net.NetworkInformation.IPStatus.Success;
				if (isDone) time = (int)reply.RoundtripTime;
			} catch (System.Net.NetworkInformation.PingException) {
			}
		}
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextClipping { Overflow, Clip }

	public class RectOffset
	{
		public int left, right, top, bottom;
	}

	public class GUIStyleState
	{
		public Color textColor = Color.white;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public RectOffset margin = new RectOffset();
		public Font font;
		public int fontSize;
		public float fixedWidth;
		public TextAnchor alignment;
		public TextClipping clipping;
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1f, 1f, 1f));
	}

	public sealed class GUILayoutOption
	{
		internal GUILayoutOption() { }
	}

	/// <summary>Records what OnGUI lays out: a vertical group stacks its lines, a horizontal one
	/// joins the lines of its parts side by side, so columns of boxes print as rows.</summary>
	public static class GUILayout
	{
		sealed class Group
		{
			public bool horizontal;
			public readonly List<object> parts = new List<object>();
		}

		static Group top = new Group();
		static readonly Stack<Group> open = new Stack<Group>();

		static void Add(object part) { (open.Count > 0 ? open.Peek() : top).parts.Add(part); }
		static void Begin(bool horizontal) { var g = new Group { horizontal = horizontal }; Add(g); open.Push(g); }
		static void End() { if (open.Count > 0) open.Pop(); }

		/// <summary>
		/// Width and Height drop their values, and every Box ignores its options and all of its
		/// style but a text box's text colour, so no sizes are laid out.
		/// </summary>
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static void Box(string text, params GUILayoutOption[] options) { Add(text); }
		public static void Box(string text, GUIStyle style, params GUILayoutOption[] options) { Add(text + " {" + style.normal.textColor + "}"); }
		public static void Box(Texture image, params GUILayoutOption[] options) { Add(Describe(image)); }
		public static void Box(Texture image, GUIStyle style, params GUILayoutOption[] options) { Add(Describe(image)); }
		public static void BeginHorizontal(params GUILayoutOption[] options) { Begin(true); }
		public static void EndHorizontal() { End(); }
		public static void BeginVertical(params GUILayoutOption[] options) { Begin(false); }
		public static void EndVertical() { End(); }
		public static void EndScrollView() { End(); }

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			Begin(false);
			Add("scroll " + scrollPosition);
			// Returns the position it was given, since nothing scrolls here; Unity returns the
			// position changed by the user's scrolling.
			return scrollPosition;
		}

		static string Describe(Texture image)
		{
			Texture2D t = image as Texture2D;
			return image == null ? "[no picture]" : t != null ? "[picture " + t.width + "x" + t.height + "]" : "[" + image.name + "]";
		}

		internal static void Clear() { top = new Group(); open.Clear(); }

		internal static List<string> Lines() { return Lines(top); }

		static List<string> Lines(object part)
		{
			Group g = part as Group;
			if (g == null) return new List<string> { (string)part };
			List<List<string>> parts = g.parts.Select(Lines).Where(l => l.Count > 0).ToList();
			if (!g.horizontal) return parts.SelectMany(l => l).ToList();
			int rows = parts.Count == 0 ? 0 : parts.Max(l => l.Count);
			return Enumerable.Range(0, rows).Select(i => string.Join(" | ", parts.Select(l => i < l.Count ? l[i] : ""))).ToList();
		}
	}
}
