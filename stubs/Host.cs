// Stand-in for the engine (UnityEngine), not the engine: the host's own entry and the frame loop.
// The host registers how each level is built, loads one, queues the visitor's mouse, runs frames
// and reads what each frame drew and printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Host settings: the folder http(s) URLs are read from, and the player preferences file.</summary>
		public static string webFolder = "web", prefsFile = "PlayerPrefs.txt";

		private const float timeStep = 0.02f;

		/// <summary>The last frame's record: GUI controls, lines (GL and debug), and all that was printed.</summary>
		public static readonly List<Drawn> drawn = new List<Drawn>();
		public static readonly List<string> lines = new List<string>(), log = new List<string>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
		internal static int pendingLevel = -1;
		internal static Vector2? click;
		internal static Vector2 mouse;
		internal static bool held;
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static List<MonoBehaviour> awaiting;
		private static int frame;

		/// <summary>Levels take indices in the order they are added.</summary>
		public static void AddLevel(string name, Action build) { levels.Add(new KeyValuePair<string, Action>(name, build)); }

		/// <summary>A click at that GUI point (from the top left) in the next frame; the mouse stays there.</summary>
		public static void Click(float x, float y) { click = mouse = new Vector2(x, y); }

		/// <summary>The next frame has mouse button 0 held and these mouse axes.</summary>
		public static void Drag(float dx, float dy)
		{
			held = true;
			axes["Mouse X"] = dx;
			axes["Mouse Y"] = dy;
		}

		public static void Wheel(float delta) { axes["Mouse ScrollWheel"] = delta; }

		/// <summary>Drops every object, level, coroutine and record, and starts the clock again.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) Object.Destroy(g);
			levels.Clear();
			coroutines.Clear();
			drawn.Clear();
			lines.Clear();
			log.Clear();
			axes.Clear();
			pendingLevel = -1;
			Application.loadedLevel = -1;
			Time.time = 0f;
			click = null;
			held = false;
			PlayerPrefs.Forget();
		}

		public static void Frame(int count = 1)
		{
			for (int n = 0; n < count; n++)
			{
				if (pendingLevel >= 0) Load();
				frame++;
				drawn.Clear();
				lines.Clear();
				foreach (MonoBehaviour b in Scripts().Where(b => b.enabled && !b.started))
				{
					b.started = true;
					Call(b, "Start");
				}
				foreach (MonoBehaviour b in Scripts()) if (b.enabled) Call(b, "Update");
				foreach (Coroutine c in coroutines.ToArray())
				{
					Coroutine waitingFor = c.routine.Current as Coroutine;
					if (c.frame < frame && !c.done && c.owner && (waitingFor == null || waitingFor.done)) Step(c);
				}
				coroutines.RemoveAll(c => c.done || !c.owner);
				foreach (MonoBehaviour b in Scripts()) if (b.enabled && b.GetComponent(typeof(Camera))) Call(b, "OnPostRender");
				foreach (MonoBehaviour b in Scripts())
				{
					if (!b.enabled) continue;
					GUI.Begin();
					Call(b, "OnGUI");
				}
				click = null;
				held = false;
				axes.Clear();
				Time.time += timeStep;
			}
		}

		private static MonoBehaviour[] Scripts() { return objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray(); }

		/// <summary>
		/// Destroys what DontDestroyOnLoad did not keep, builds the level, wakes its scripts and, but for
		/// the first level, sends OnLevelWasLoaded to every object.
		/// </summary>
		private static void Load()
		{
			int index = pendingLevel;
			bool first = Application.loadedLevel < 0;
			pendingLevel = -1;
			foreach (GameObject g in objects.ToArray()) if (!g.transform.parent && !g.kept) Object.Destroy(g);
			awaiting = new List<MonoBehaviour>();
			levels[index].Value();
			List<MonoBehaviour> built = awaiting;
			awaiting = null;
			foreach (MonoBehaviour b in built) Call(b, "Awake");
			Application.loadedLevel = index;
			if (!first) foreach (GameObject g in objects.ToArray()) g.SendMessage("OnLevelWasLoaded", index);
		}

		/// <summary>Scripts of a level being built wake once it is whole, as the engine sets their fields first.</summary>
		internal static void Awake(MonoBehaviour b)
		{
			if (awaiting != null) awaiting.Add(b);
			else Call(b, "Awake");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, frame = frame };
			Step(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		private static void Step(Coroutine c)
		{
			try { c.done = !c.routine.MoveNext(); }
			catch (Exception e)
			{
				c.done = true;
				LogException(e);
			}
		}

		/// <summary>Calls the script's method with the value, or with nothing; a returned IEnumerator runs as a coroutine.</summary>
		internal static void Call(MonoBehaviour b, string name, object value = null)
		{
			if (!b) return;
			foreach (MethodInfo m in b.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
			{
				ParameterInfo[] p = m.GetParameters();
				if (m.Name != name || p.Length > 1 || (p.Length == 1 && !p[0].ParameterType.IsInstanceOfType(value))) continue;
				try
				{
					IEnumerator routine = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, p.Length == 0 ? null : new[] { value }, null) as IEnumerator;
					if (routine != null) b.StartCoroutine(routine);
				}
				catch (Exception e) { LogException(e); }
				return;
			}
		}

		internal static void LogException(Exception e) { Print(e.GetType().Name + ": " + e.Message); }

		internal static void Print(string text)
		{
			log.Add(text);
			Console.WriteLine(text);
		}
	}
}
