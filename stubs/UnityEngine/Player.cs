// Stand-in for Unity 4's player loop: life cycle, Invoke, coroutines, scenes, time, input and screen, driven by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		internal class Invocation { public MonoBehaviour target; public string method; public float due, repeat; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<KeyValuePair<string, bool>> loads = new List<KeyValuePair<string, bool>>();
		static List<Component> building;

		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static int exceptions;
		public static bool quit;

		public static void Reset()
		{
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear(); invokes.Clear(); coroutines.Clear(); destroys.Clear(); loads.Clear();
			exceptions = 0; quit = false; Time.time = 0; Time.deltaTime = 0;
			Input.mouseDown = Input.mouseHeld = Input.mouseUp = false; Input.keyDown = KeyCode.None;
		}

		public static void LoadScene(string name)
		{
			Debug.Log("[scene] " + name);
			building = new List<Component>();
			try { scenes[name](); }
			finally
			{
				List<Component> built = building;
				building = null;
				foreach (Component c in built) Awaken(c);
			}
		}

		internal static void Load(string name, bool additive) { loads.Add(new KeyValuePair<string, bool>(name, additive)); }

		public static void Frame(float dt)
		{
			Time.deltaTime = dt;
			Time.time += dt;
			foreach (MonoBehaviour b in Live())
			{
				if (b.started || !Runs(b)) continue;
				b.started = true;
				object r = Call(b, "Start");
				if (r is IEnumerator e) StartCoroutine(b, e);
			}
			foreach (MonoBehaviour b in Live()) if (b.started && Runs(b)) Call(b, "Update");
			foreach (Invocation i in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
			{
				if (!invokes.Contains(i)) continue;
				if (i.repeat >= 0) i.due += i.repeat; else invokes.Remove(i);
				if (i.target.destroyed) { invokes.Remove(i); continue; }
				Call(i.target, i.method);
			}
			foreach (Coroutine c in coroutines.ToList()) if (c.resumeAt <= Time.time && (c.waitFor == null || c.waitFor.done)) Step(c);
			coroutines.RemoveAll(c => c.done);
			foreach (MonoBehaviour b in Live()) if (b.started && Runs(b)) Call(b, "LateUpdate");
			foreach (var d in destroys.Where(d => d.Value <= Time.time).ToList()) { destroys.Remove(d); Remove(d.Key); }
			foreach (var l in loads.ToList())
			{
				loads.Remove(l);
				if (!l.Value) foreach (GameObject go in objects.ToList()) if (go.transform.parent == null && !go.kept) Remove(go);
				LoadScene(l.Key);
			}
			Input.mouseDown = Input.mouseUp = false;
			Input.keyDown = KeyCode.None;
		}

		static List<MonoBehaviour> Live() { return objects.ToList().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList(); }
		static bool Runs(Behaviour b) { return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy; }

		internal static void Awaken(GameObject go)
		{
			foreach (Component c in go.components.ToList()) Awaken(c);
			foreach (Transform child in go.transform.children.ToList()) Awaken(child.gameObject);
		}

		internal static void Awaken(Component c)
		{
			if (building != null) { building.Add(c); return; }
			if (c.awoken || c.destroyed || !c.gameObject.activeInHierarchy) return;
			c.awoken = true;
			Call(c, "Awake");
		}

		static object Call(Component target, string method)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m == null) return null;
			try { return m.Invoke(target, null); }
			catch (TargetInvocationException e) { Report(e.InnerException, target.GetType().Name + "." + method); }
			return null;
		}

		static void Report(Exception e, string where)
		{
			exceptions++;
			Console.WriteLine("[exception] " + e.GetType().Name + ": " + e.Message + " (" + where + ")\n" + e.StackTrace);
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { target = target, method = method, due = Time.time + time, repeat = repeat });
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
			c.waitFor = null;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Report(e, c.owner.GetType().Name + " coroutine"); more = false; }
			if (!more) { c.done = true; return; }
			object y = c.routine.Current;
			// A yield of null or of anything other than WaitForSeconds resumes on the next frame,
			// whereas Unity gives other yield instructions their own waits.
			c.resumeAt = Time.time + (y is WaitForSeconds w ? w.seconds : 0.0001f);
			if (y is IEnumerator e2) c.waitFor = StartCoroutine(c.owner, e2);
			if (y is Coroutine sub) c.waitFor = sub;
		}

		internal static void ScheduleDestroy(Object obj, float t) { destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		static void Remove(Object obj)
		{
			if (obj.destroyed) return;
			obj.destroyed = true;
			if (obj is Component c) { c.gameObject.components.Remove(c); return; }
			GameObject go = (GameObject)obj;
			foreach (Transform child in go.transform.children.ToList()) Remove(child.gameObject);
			foreach (Component comp in go.components) comp.destroyed = true;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			objects.Remove(go);
		}

		public static string PathOf(GameObject go)
		{
			string path = go.name;
			for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
			return path;
		}
	}

	public static class Application
	{
		public static string streamingAssetsPath;
		public static void LoadLevel(string name) { Player.Load(name, false); }
		public static void LoadLevelAdditive(string name) { Player.Load(name, true); }
		/// <summary>
		/// Sets the quit flag that ends Host.Run and saves prefs, but does not end the process,
		/// unlike Quit in a built Unity player.
		/// </summary>
		public static void Quit() { Debug.Log("[quit]"); PlayerPrefs.Save(); Player.quit = true; }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseHeld, mouseUp;
		public static KeyCode keyDown = KeyCode.None;
		/// <summary>
		/// Only the left button and a single key per frame are tracked; other buttons always read
		/// as not pressed, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKeyDown(KeyCode key) { return key == keyDown; }
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		/// <summary>
		/// Stored only; setting it has no effect here, unlike Unity.
		/// </summary>
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
