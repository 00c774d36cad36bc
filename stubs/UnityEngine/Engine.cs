// Stand-in for the Unity engine's player loop, with Time, Input, Screen, Application, PlayerPrefs and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// What the host drives: one frame at a time, scene unloads and level loads.
	/// </summary>
	public static class Engine
	{
		internal class Timer
		{
			internal MonoBehaviour owner;
			internal string name;
			internal float at;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Timer> invokes = new List<Timer>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static int frame;
		static bool loadPending;
		static object pendingLevel;

		public static Action<object> LevelLoader;

		public static IEnumerable<GameObject> Objects { get { return Live(); } }

		internal static GameObject[] Live()
		{
			objects.RemoveAll(g => g.destroyed);
			return objects.ToArray();
		}

		internal static void LoadLevel(object level)
		{
			loadPending = true;
			pendingLevel = level;
		}

		public static void Frame(float dt)
		{
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.BeginFrame();
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.awoken && !mb.started)
				{
					mb.started = true;
					IEnumerator routine = Call(mb, "Start", null, false) as IEnumerator;
					if (routine != null)
						Start(mb, routine, null);
				}
			// Physics advances once per frame by that frame's delta and FixedUpdate is never sent,
			// where Unity steps physics at a fixed 0.02 s rate.
			Physics.Step(Time.deltaTime);
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started)
					Call(mb, "Update", null, false);
			foreach (Timer t in invokes.Where(t => t.at <= Time.time).OrderBy(t => t.at).ToArray())
				if (invokes.Remove(t) && !t.owner.destroyed)
					Call(t.owner, t.name, null, false);
			foreach (Coroutine r in routines.ToArray())
				if (r.owner.destroyed)
					routines.Remove(r);
				else if (frame >= r.readyFrame && Time.time >= r.waitUntil && routines.Contains(r))
					Step(r);
			foreach (Behaviour b in Components<Behaviour>())
			{
				if (b is NavMeshAgent)
					((NavMeshAgent)b).Step(Time.deltaTime);
				else if (b is Animator)
					((Animator)b).Step();
				else if (b is Animation)
					((Animation)b).Step(Time.deltaTime);
			}
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started)
					Call(mb, "LateUpdate", null, false);
			foreach (KeyValuePair<Object, float> d in destroys.Where(d => d.Value <= Time.time).ToArray())
			{
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
			Input.EndFrame();
			if (loadPending)
			{
				loadPending = false;
				if (LevelLoader != null)
					LevelLoader(pendingLevel);
			}
		}

		internal static IEnumerable<T> Components<T>() where T : Component
		{
			return Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).Where(c => !(c is Behaviour b) || b.enabled).ToArray();
		}

		static IEnumerable<MonoBehaviour> Behaviours() { return Components<MonoBehaviour>(); }

		/// <summary>
		/// Destroys at once every object that DontDestroyOnLoad did not keep.
		/// </summary>
		public static void UnloadScene()
		{
			foreach (GameObject g in Live())
				if (g.transform.parent == null && !g.persistent)
					DestroyNow(g);
		}

		/// <summary>
		/// Destroys everything and starts time, input and the frame count afresh.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject g in Live())
				if (g.transform.parent == null)
					DestroyNow(g);
			invokes.Clear();
			routines.Clear();
			destroys.Clear();
			loadPending = false;
			frame = 0;
			Time.time = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.Reset();
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed)
				return;
			GameObject g = o as GameObject;
			if (g == null)
			{
				MonoBehaviour mb = o as MonoBehaviour;
				if (mb != null && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy)
					Call(mb, "OnDisable", null, false);
				if (mb != null && mb.awoken)
					Call(mb, "OnDestroy", null, false);
				o.destroyed = true;
				((Component)o).gameObject.components.Remove((Component)o);
				return;
			}
			if (g.activeInHierarchy)
				Activation(g, false);
			foreach (GameObject part in g.Tree().ToArray())
			{
				foreach (MonoBehaviour mb in part.components.OfType<MonoBehaviour>().Where(c => c.awoken).ToArray())
					Call(mb, "OnDestroy", null, false);
				part.destroyed = true;
				foreach (Component c in part.components)
					c.destroyed = true;
			}
			g.transform.AttachTo(null);
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake", null, false);
			}
			if (mb.enabled && !mb.destroyed)
				Call(mb, "OnEnable", null, false);
		}

		/// <summary>
		/// Runs Awake/OnEnable or OnDisable over the part of the hierarchy whose activity changed.
		/// </summary>
		internal static void Activation(GameObject g, bool on)
		{
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
			{
				if (on)
					Wake(mb);
				else
				{
					if (mb.awoken && mb.enabled)
						Call(mb, "OnDisable", null, false);
					routines.RemoveAll(r => r.owner == mb);
				}
			}
			foreach (Transform child in g.transform.children.ToArray())
				if (child.gameObject.activeSelf)
					Activation(child.gameObject, on);
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine r = new Coroutine { owner = owner, routine = routine, name = name };
			routines.Add(r);
			Step(r);
			return r;
		}

		static void Step(Coroutine r)
		{
			bool more;
			try
			{
				more = r.routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(r.owner, r.name ?? "coroutine", e);
				more = false;
			}
			if (!more)
			{
				routines.Remove(r);
				return;
			}
			// Only WaitForSeconds delays a coroutine; any other yielded value, a nested coroutine
			// included, resumes it on the next frame, whereas Unity waits for a yielded coroutine
			// to finish.
			WaitForSeconds wait = r.routine.Current as WaitForSeconds;
			r.waitUntil = wait == null ? 0f : Time.time + wait.seconds;
			r.readyFrame = frame + 1;
		}

		/// <summary>
		/// Calls a method by name at any access level, with the value when it takes one parameter.
		/// An exception is logged and the frame goes on, as in the engine.
		/// </summary>
		internal static object Call(MonoBehaviour mb, string name, object value, bool hasValue)
		{
			MethodInfo[] found = Find(mb.GetType(), name);
			MethodInfo m = (hasValue ? found.FirstOrDefault(f => f.GetParameters().Length == 1) : null)
				?? found.FirstOrDefault(f => f.GetParameters().Length == 0);
			if (m == null)
				return null;
			object[] args = new object[0];
			if (m.GetParameters().Length == 1)
			{
				Type p = m.GetParameters()[0].ParameterType;
				args = new object[] { value == null || p.IsInstanceOfType(value) ? value : Convert.ChangeType(value, p, CultureInfo.InvariantCulture) };
			}
			try
			{
				return m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Report(mb, name, e.InnerException);
				return null;
			}
		}

		static void Report(MonoBehaviour mb, string name, Exception e)
		{
			Console.WriteLine("Exception in {0}.{1}: {2}", mb.GetType().Name, name, e);
		}

		static MethodInfo[] Find(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1));
				methods[key] = found = list.ToArray();
			}
			return found;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<string> pressed = new HashSet<string>(), down = new HashSet<string>();
		static bool held, wasHeld, mouseDown, mouseUp;

		public static Vector3 mousePosition { get; private set; }

		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
		public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
		/// <summary>
		/// Only button 0 is modelled, so other mouse buttons always read as up, unlike Unity.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void Press(string buttonName) { pressed.Add(buttonName); }

		public static void SetMouse(float x, float y, bool? pressDown)
		{
			mousePosition = new Vector3(x, y, 0f);
			if (pressDown.HasValue)
				held = pressDown.Value;
		}

		internal static void BeginFrame()
		{
			down = pressed;
			pressed = new HashSet<string>();
			mouseDown = held && !wasHeld;
			mouseUp = !held && wasHeld;
			wasHeld = held;
		}

		internal static void EndFrame()
		{
			down.Clear();
			mouseDown = mouseUp = false;
		}

		internal static void Reset()
		{
			axes.Clear();
			pressed.Clear();
			EndFrame();
			held = wasHeld = false;
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is a fixed 1024 by 768, where Unity reports the real window size.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
		public static bool showCursor = true;
	}

	public static class Application
	{
		/// <summary>
		/// This is always 0, even after a LoadLevel, while Unity gives the index of the loaded
		/// scene.
		/// </summary>
		public static int loadedLevel { get { return 0; } }
		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>
	/// Kept in a text file so that they last between runs: PLAYERPREFS names it, else PlayerPrefs.txt here.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt"; } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(Path))
						foreach (string line in File.ReadAllLines(Path))
						{
							int i = line.IndexOf('=');
							if (i > 0)
								values[line.Substring(0, i)] = line.Substring(i + 1);
						}
				}
				return values;
			}
		}

		static void Set(string key, string value)
		{
			Values[key] = value;
			// Every set rewrites the whole file at once, where Unity writes PlayerPrefs out on
			// Save or on quitting.
			File.WriteAllLines(Path, values.Select(p => p.Key + "=" + p.Value));
		}

		/// <summary>
		/// Values are stored without a type, so an int key read with GetFloat gives its number,
		/// where Unity returns 0 for a key of another type.
		/// </summary>
		public static int GetInt(string key) { return int.TryParse(Values.GetValueOrDefault(key), out int v) ? v : 0; }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static float GetFloat(string key) { return float.TryParse(Values.GetValueOrDefault(key), NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0f; }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }

		public static void DeleteAll()
		{
			Values.Clear();
			File.WriteAllLines(Path, new string[0]);
		}
	}
}
