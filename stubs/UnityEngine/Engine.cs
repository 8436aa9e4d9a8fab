// Stand-in for the Unity 4 engine (not rebuilt here): the frame loop, levels and contacts. The
// host (the example program, or a test) names the builder of the levels, starts one, sets the
// input and steps frames of 0.02 s; everything that the engine would print goes to Output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f, FixedStep = 0.02f;

		/// <summary>Builds the level of that name (the game's own code).</summary>
		public static Action<string> BuildLevel;
		public static Action<string> Output = Console.WriteLine;
		public static bool ScriptThrew { get; private set; }
		public static bool HasQuit { get { return quit; } }
		/// <summary>What OnGUI drew in the last frame, a line a row.</summary>
		public static List<string> Drawn { get; private set; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static string pendingLevel;
		internal static bool quit;

		sealed class Invocation { public MonoBehaviour behaviour; public string method; public double due; public float rate; }
		sealed class Routine { public MonoBehaviour behaviour; public Stack<IEnumerator> stack; public double due; public int frame; }

		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		static List<Action> later = new List<Action>();
		static List<MonoBehaviour> toAwake;
		static double fixedTime;
		static int frame;

		static Engine() { Drawn = new List<string>(); }

		public static void Print(string line) { Output(line); }

		/// <summary>Runs the action at the start of the next frame.</summary>
		public static void Later(Action action) { later.Add(action); }

		/// <summary>A prefab: an object that is not in the level, which Instantiate copies.</summary>
		public static GameObject Prefab(string name)
		{
			var o = new GameObject(name);
			o.isPrefab = true;
			return o;
		}

		/// <summary>The objects in the level.</summary>
		public static IEnumerable<GameObject> Live() { return objects.Where(o => o.inLevel).ToList(); }

		public static void Start(string level) { Load(level); }

		/// <summary>Delivers On{message} between the two objects on the next frame, to both, each with the other.</summary>
		public static void Contact(string message, GameObject a, GameObject b)
		{
			Later(() => { Deliver(message, a, b); Deliver(message, b, a); });
		}

		static void Deliver(string message, GameObject to, GameObject other)
		{
			if (!to.inLevel || !other.inLevel) return;
			object arg = message.StartsWith("Collision") ? new Collision(other) : message.StartsWith("Trigger") ? (object)other.collider : other;
			foreach (MonoBehaviour b in to.components.OfType<MonoBehaviour>().ToList())
				if (!b.destroyed && to.inLevel) Send(b, "On" + message, arg);
		}

		/// <summary>One frame of 0.02 s.</summary>
		public static void Step()
		{
			double dt = FrameTime * Time.timeScale;
			Time.now += dt;
			frame++;
			Input.NextFrame();
			List<Action> due = later;
			later = new List<Action>();
			foreach (Action a in due) {
				try {
					a();
				} catch (Exception e) {
					Error(e.TargetSite == null ? "callback" : e.TargetSite.DeclaringType.Name + "." + e.TargetSite.Name, e);
				}
			}
			Starts();
			while (fixedTime + FixedStep <= Time.now + 1e-9) {
				fixedTime += FixedStep;
				Each("FixedUpdate");
			}
			Starts();
			Each("Update");
			RunInvocations();
			RunRoutines();
			GUILayout.Clear();
			// OnGUI is called once a frame here, whereas Unity calls it for each GUI event, so at
			// least a layout pass and a repaint pass each frame.
			Each("OnGUI");
			Drawn = GUILayout.Lines();
			EndOfFrame();
			if (pendingLevel != null) Load(pendingLevel);
		}

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.awoken && b.gameObject.inLevel; }

		static void Starts()
		{
			foreach (MonoBehaviour b in behaviours.ToList())
				if (Runs(b) && !b.started) {
					b.started = true;
					IEnumerator routine = Send(b, "Start") as IEnumerator;
					if (routine != null) AddCoroutine(b, routine);
				}
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour b in behaviours.ToList())
				if (Runs(b) && b.started) Send(b, method);
		}

		static void Load(string level)
		{
			pendingLevel = null;
			foreach (GameObject o in objects.ToList())
				if (!Root(o).kept) Kill(o);
			doomed.RemoveAll(d => d.Key.destroyed);
			Application.loadedLevelName = level;
			Print("Loaded level " + level);
			toAwake = new List<MonoBehaviour>();
			int first = objects.Count;
			BuildLevel(level);
			List<MonoBehaviour> built = toAwake;
			toAwake = null;
			foreach (MonoBehaviour b in built) Awake(b);
			PlayOnAwake(objects.Skip(first).Where(o => o.inLevel).SelectMany(o => o.components));
			EndOfFrame();
		}

		// A sound with a clip that plays on awake starts when its object comes into the level.
		static void PlayOnAwake(IEnumerable<Object> parts)
		{
			foreach (AudioSource source in parts.OfType<AudioSource>().ToList())
				if (source.playOnAwake && source.clip != null) source.Play();
		}

		// Objects destroyed now (or while the level loaded) go before the next frame.
		static void EndOfFrame()
		{
			foreach (var d in doomed.Where(d => d.Value <= Time.now + 1e-9).ToList()) {
				doomed.Remove(d);
				Kill(d.Key);
			}
		}

		internal static GameObject Root(Object o)
		{
			GameObject g = o is Component ? ((Component)o).gameObject : (GameObject)o;
			while (g.transform.parent != null) g = g.transform.parent.gameObject;
			return g;
		}

		internal static void Added(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return;
			behaviours.Add(b);
			if (!c.gameObject.inLevel) return;
			if (toAwake != null) toAwake.Add(b);
			else Awake(b);
		}

		static void Awake(MonoBehaviour b)
		{
			if (b.awoken || b.destroyed) return;
			b.awoken = true;
			Send(b, "Awake");
		}

		internal static void DestroyLater(Object obj, float delay) { doomed.Add(new KeyValuePair<Object, double>(obj, Time.now + delay)); }

		static void Kill(Object obj)
		{
			if (obj.destroyed) return;
			obj.destroyed = true;
			Component c = obj as Component;
			if (c != null) {
				c.gameObject.components.Remove(c);
				behaviours.Remove(c as MonoBehaviour);
				return;
			}
			GameObject g = (GameObject)obj;
			objects.Remove(g);
			foreach (Component part in g.components) {
				part.destroyed = true;
				behaviours.Remove(part as MonoBehaviour);
			}
			foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
		}

		/// <summary>Copies a GameObject with its children and its components' field values; references
		/// inside the copied tree point at the copy.</summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			copy.transform.parent = null;
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = position.HasValue ? rotation : source.transform.rotation;
			foreach (var b in map.Values.OfType<MonoBehaviour>().ToList()) Added(b);
			PlayOnAwake(map.Values);
			return original is Component ? map[original] : copy;
		}

		static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag };
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Skip(1)) {
				Component made = (Component)Activator.CreateInstance(c.GetType(), true);
				made.gameObject = copy;
				copy.components.Add(made);
				map[c] = made;
			}
			foreach (Transform child in source.transform.children) Copy(child.gameObject, map).transform.parent = copy.transform;
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			// Unity copies only serialized fields: public ones or those marked SerializeField, of
			// serializable types, with plain classes and lists deep-copied. Here each public field
			// of a script's own classes is copied whatever its attributes, and object values other
			// than mapped Objects are shared by reference. Private fields of those classes keep
			// what the constructor gave them.
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.DeclaringType == typeof(MonoBehaviour) || (f.DeclaringType.Assembly != typeof(Engine).Assembly && !f.IsPublic)) continue;
					if (f.DeclaringType == typeof(Transform) && f.Name == "children") continue;
					object value = f.GetValue(from);
					Object o = value as Object;
					if (o != null && map.ContainsKey(o)) value = map[o];
					f.SetValue(to, value);
				}
		}

		/// <summary>Calls the method of that name on the behaviour's class or its bases, private or not,
		/// with the arguments that it takes; an exception is printed, as Unity does, and the frame goes on.</summary>
		internal static object Send(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = Find(b.GetType(), name, args.Length);
			if (m == null) return null;
			try {
				return m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Error(b.GetType().Name + "." + name, e.InnerException);
				return null;
			}
		}

		static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();

		static MethodInfo Find(Type type, string name, int argCount)
		{
			var key = Tuple.Create(type, name, argCount);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && (m.GetParameters().Length == argCount || m.GetParameters().Length == 0));
			return methods[key] = found;
		}

		static void Error(string where, Exception e)
		{
			ScriptThrew = true;
			Print("Error: " + e.GetType().Name + " in " + where + ": " + e.Message);
		}

		internal static void AddInvoke(MonoBehaviour b, string method, float time, float rate)
		{
			invocations.Add(new Invocation { behaviour = b, method = method, due = Time.now + time, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour b, string method)
		{
			invocations.RemoveAll(i => i.behaviour == (object)b && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour b, string method)
		{
			return invocations.Exists(i => i.behaviour == (object)b && i.method == method);
		}

		// A repeating invoke catches up on the calls that fell due within the frame.
		static void RunInvocations()
		{
			foreach (Invocation i in invocations.ToList()) {
				if (i.behaviour.destroyed) invocations.Remove(i);
				for (int n = 0; n < 100 && invocations.Contains(i) && Runs(i.behaviour) && i.due <= Time.now + 1e-9; n++) {
					if (i.rate < 0f) invocations.Remove(i);
					else i.due += Math.Max(i.rate, 1e-4);
					Send(i.behaviour, i.method);
				}
			}
		}

		internal static void AddCoroutine(MonoBehaviour b, IEnumerator routine)
		{
			if (routine == null) return;
			var r = new Routine { behaviour = b, stack = new Stack<IEnumerator>() };
			r.stack.Push(routine);
			routines.Add(r);
			Advance(r);
		}

		static void RunRoutines()
		{
			foreach (Routine r in routines.ToList()) {
				if (r.behaviour.destroyed) routines.Remove(r);
				else if (Runs(r.behaviour) && r.frame < frame && r.due <= Time.now + 1e-9) Advance(r);
			}
		}

		static void Advance(Routine r)
		{
			while (r.stack.Count > 0) {
				IEnumerator e = r.stack.Peek();
				bool more;
				try {
					more = e.MoveNext();
				} catch (Exception ex) {
					Error(r.behaviour.GetType().Name + ".coroutine", ex);
					more = false;
				}
				if (!more) { r.stack.Pop(); continue; }
				WaitForSeconds wait = e.Current as WaitForSeconds;
				if (e.Current is IEnumerator) { r.stack.Push((IEnumerator)e.Current); continue; }
				// Any yielded value other than WaitForSeconds or an enumerator, such as null or
				// the result of StartCoroutine, resumes on the next frame; Unity waits for a
				// yielded coroutine to finish.
				r.due = wait != null ? Time.now + wait.seconds : Time.now;
				r.frame = frame;
				return;
			}
			routines.Remove(r);
		}
	}
}
