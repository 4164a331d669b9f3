// Stand-in for the Unity player loop (no Unity here): frames, messages by reflection, coroutines, Invoke, destroys; host API.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	// Host API (only the example program and the tests call it).
	public static class Engine
	{
		public const float FrameSeconds = 0.02f;
		public static System.Action<string> SceneBuilder;
		public static bool QuitRequested;
		public static readonly List<System.Exception> Exceptions = new List<System.Exception>(); // thrown by game code, logged

		internal sealed class Method { public MethodInfo Info; public int Arity; }
		internal sealed class Invocation { public MonoBehaviour owner; public string name; public double at; public float repeat; public bool done; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static bool objectsDirty;
		static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<(System.Type, string), Method> methods = new Dictionary<(System.Type, string), Method>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static bool inFrame, loadingScene;
		internal static string pendingScene;
		internal static LoadSceneMode pendingMode;

		public static void Step(float seconds)
		{
			int n = (int)System.Math.Ceiling(seconds / FrameSeconds - 1e-4);
			for (int i = 0; i < n; i++) Frame();
		}

		public static void Frame()
		{
			if (inFrame) return;
			inFrame = true;
			try
			{
				Time.BeginFrame();
				Input.BeginFrame();
				foreach (var b in Behaviours())
					if (!b.destroyed && !b.started && b._enabled && b.gameObject.Live) { b.started = true; Send(b, "Start", null); }
				// Exactly one FixedUpdate pass and one physics step per frame, unlike Unity, which
				// runs as many fixed steps as the elapsed time calls for, possibly none or
				// several.
				Pass("FixedUpdate");
				Guard(() => Physics2D.Simulate(Time.fixedDeltaTime), "Physics2D.Simulate");
				Pass("Update");
				RunCoroutines(false);
				RunInvokes();
				Pass("LateUpdate");
				RunCoroutines(true);
				RunDestroys();
				Input.EndFrame();
			}
			finally { inFrame = false; }
			if (pendingScene != null)
			{
				var s = pendingScene;
				pendingScene = null;
				SceneManager.LoadNow(s, pendingMode);
			}
		}

		// Sends OnApplicationPause(paused) to the live behaviours, as the phone does when the app goes to the background.
		public static void ApplicationPause(bool paused)
		{
			foreach (var b in Behaviours()) if (!b.destroyed && b.gameObject.Live) Send(b, "OnApplicationPause", paused);
		}

		internal static void Register(GameObject g) { objects.Add(g); }

		// The scene objects (and DontDestroyOnLoad ones) in creation order. Callers that may create or destroy take a copy.
		internal static List<GameObject> SceneObjects()
		{
			if (objectsDirty) { objects.RemoveAll(g => g.destroyed); objectsDirty = false; }
			return objects;
		}

		static List<MonoBehaviour> Behaviours()
		{
			var l = new List<MonoBehaviour>();
			foreach (var g in SceneObjects()) foreach (var c in g.components) if (c is MonoBehaviour b) l.Add(b);
			return l;
		}

		static void Pass(string message)
		{
			foreach (var b in Behaviours())
				if (!b.destroyed && b.started && b._enabled && b.gameObject.Live) Send(b, message, null);
		}

		static void Guard(System.Action a, string where)
		{
			try { a(); } catch (System.Exception e) { Report(e, where); }
		}

		internal static void Report(System.Exception e, string where)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Exceptions.Add(e);
			var lines = (e.StackTrace ?? "").Split('\n');   // shows the first frame of the game's code
			var trace = System.Array.Find(lines, l => !l.Contains(" UnityEngine.") && !l.Contains(" System.")) ?? lines[0];
			trace = trace.Trim();
			// Only the first stack frame outside UnityEngine and System is printed; Unity's
			// console keeps the whole trace.
			System.Console.Out.WriteLine("[error] " + where + ": " + e.GetType().Name + ": " + e.Message + (trace.Length > 0 ? " (" + trace + ")" : ""));
		}

		// ---- messages ----

		// The most-derived declaration of the method (public or private) with 0 or 1 parameter, cached per type.
		internal static Method FindMethod(System.Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var m)) return m;
			for (var k = type; m == null && k != null; k = k.BaseType)
				foreach (var mi in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length <= 1)
					{ m = new Method { Info = mi, Arity = mi.GetParameters().Length }; break; }
			return methods[(type, name)] = m;
		}

		// Calls the message if the behaviour has it; an IEnumerator result runs as a coroutine. False if there is no such method.
		internal static bool Send(MonoBehaviour b, string name, object arg)
		{
			var m = FindMethod(b.GetType(), name);
			if (m == null) return false;
			try
			{
				var r = m.Info.Invoke(b, m.Arity == 0 ? null : new[] { arg });
				if (r is IEnumerator e) StartCoroutine(b, e);
			}
			catch (System.Exception e) { Report(e, b.GetType().Name + "." + name); }
			return true;
		}

		// ---- activation ----

		internal static void Added(Component c)
		{
			if (c is MonoBehaviour b && c.gameObject.Live) Wake(b);
		}

		// Awake once, then OnEnable if still enabled and live.
		static void Wake(MonoBehaviour b)
		{
			if (!b.awoken) { b.awoken = true; Send(b, "Awake", null); }
			if (b._enabled && !b.enableCalled && !b.destroyed && b.gameObject.Live) { b.enableCalled = true; Send(b, "OnEnable", null); }
		}

		internal static void ActiveChanged(GameObject g, bool was)
		{
			bool now = g.Live;
			if (!was && now) Activate(g);
			else if (was && !now) Deactivate(g);
		}

		static void Activate(GameObject g)
		{
			foreach (var c in g.components.ToArray())
			{
				if (c is MonoBehaviour b && !b.destroyed && g.Live) Wake(b);
			}
			foreach (var t in g.transform.children.ToArray())
				if (t.gameObject.active && g.Live) Activate(t.gameObject);
		}

		static void Deactivate(GameObject g)
		{
			foreach (var c in g.components.ToArray())
			{
				if (!(c is MonoBehaviour b)) continue;
				b.StopAllCoroutines();
				if (b.enableCalled) { b.enableCalled = false; Send(b, "OnDisable", null); }
			}
			foreach (var t in g.transform.children.ToArray())
				if (t.gameObject.active) Deactivate(t.gameObject);
		}

		internal static void EnabledChanged(Behaviour c)
		{
			if (!(c is MonoBehaviour b) || !b.gameObject.Live || !b.awoken) return;
			if (b._enabled && !b.enableCalled) { b.enableCalled = true; Send(b, "OnEnable", null); }
			else if (!b._enabled && b.enableCalled) { b.enableCalled = false; Send(b, "OnDisable", null); }
		}

		// ---- destroy ----

		internal static void QueueDestroy(Object o, float t) { destroyQueue.Add(new KeyValuePair<Object, double>(o, Time.now + t)); }

		static void RunDestroys()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				var due = destroyQueue.FindAll(kv => kv.Value <= Time.now + 1e-6);
				if (due.Count == 0) return;
				destroyQueue.RemoveAll(kv => kv.Value <= Time.now + 1e-6);
				foreach (var kv in due) DestroyNow(kv.Key, true);
			}
		}

		internal static void DestroyNow(Object o, bool messages)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				var p = g.transform.parentT;
				KillTree(g, messages);
				if (p != null) p.children.Remove(g.transform);
			}
			else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
			else if (o is Component c) { KillComponent(c, messages); c.gameObject.components.Remove(c); }
			else o.destroyed = true;
		}

		static void KillTree(GameObject g, bool messages)
		{
			if (g.destroyed) return;
			foreach (var c in g.components.ToArray()) KillComponent(c, messages);
			foreach (var t in g.transform.children.ToArray()) KillTree(t.gameObject, messages);
			g.destroyed = true;
			objectsDirty = true;
		}

		static void KillComponent(Component c, bool messages)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour b)
			{
				if (messages && b.enableCalled) { b.enableCalled = false; Send(b, "OnDisable", null); }
				if (messages && b.awoken) Send(b, "OnDestroy", null);
				b.StopAllCoroutines();
				b.CancelInvoke();
			}
			c.destroyed = true;
		}

		// Scene change: destroys the roots not kept with DontDestroyOnLoad.
		internal static void DestroySceneObjects()
		{
			foreach (var g in SceneObjects().ToArray())
				if (!g.destroyed && g.transform.parentT == null && !g.dontDestroy) DestroyNow(g, true);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator e)
		{
			if (e == null) return null;
			if (!b.gameObject.Live)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = b };
			co.stack.Push(e);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		// Runs the coroutine to its next wait; a nested IEnumerator runs inside it.
		static void Advance(Coroutine co)
		{
			co.eof = false; co.wait = null; co.until = double.MinValue;
			while (co.stack.Count > 0 && !co.done)
			{
				var e = co.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (System.Exception ex) { Report(ex, co.owner.GetType().Name + " coroutine"); break; }
				if (!more) { co.stack.Pop(); continue; }
				co.frame = Time.frameCount + 1;
				switch (e.Current)
				{
					case IEnumerator n: co.stack.Push(n); continue;
					case WaitForSeconds w: co.until = Time.now + w.seconds; return;
					case WaitForEndOfFrame _: co.eof = true; return;
					case Coroutine c: co.wait = c; return;
					default: return;
				}
			}
			co.done = true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (var co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed) { co.done = true; continue; }
				if (endOfFrame != co.eof) continue;
				if (!endOfFrame && (Time.frameCount < co.frame || Time.now + 1e-6 < co.until || (co.wait != null && !co.wait.done))) continue;
				Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void RunInvokes()
		{
			foreach (var i in invokes.ToArray())
			{
				if (i.done) continue;
				if (i.owner.destroyed) { i.done = true; continue; }
				if (Time.now + 1e-6 < i.at) continue;
				if (i.repeat > 0) i.at += i.repeat; else i.done = true;
				if (!Send(i.owner, i.name, null)) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.name + " couldn't be called.");
			}
			invokes.RemoveAll(i => i.done);
		}
	}

	public static class Time
	{
		internal static double now, unscaledNow;
		public static float time { get { return (float)now; } }
		public static float unscaledTime { get { return (float)unscaledNow; } }
		/// <summary>
		/// Any value is accepted, unlike Unity, which reports an error for a timeScale below 0 or
		/// above 100.
		/// </summary>
		public static float timeScale { get; set; } = 1f;
		/// <summary>
		/// Every frame lasts exactly FrameSeconds of unscaled time, so at timeScale 0.5 deltaTime
		/// is 0.01; Unity measures deltaTime from the real length of each frame.
		/// </summary>
		public static float deltaTime { get { return Engine.FrameSeconds * timeScale; } }
		public static float unscaledDeltaTime { get { return Engine.FrameSeconds; } }
		// One fixed step per frame, of the frame's scaled length; the game's own setting is accepted and ignored.
		public static float fixedDeltaTime { get { return deltaTime; } set { } }
		public static int frameCount { get; private set; }

		internal static void BeginFrame() { frameCount++; now += deltaTime; unscaledNow += Engine.FrameSeconds; }
	}

	public static class Random
	{
		/// <summary>
		/// Fixed seed: each run yields the same sequence, while Unity seeds its generator
		/// differently on every launch.
		/// </summary>
		static readonly System.Random rng = new System.Random(12345);
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>
		/// NextDouble stays below 1, so max itself is never returned, unlike Unity's float Range,
		/// which includes max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}
}
