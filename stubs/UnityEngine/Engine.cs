// Stands in for the Unity player loop: object registry, messages, coroutines, frames, time and the host's controls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static partial class Engine
	{
		/// <summary>
		/// One constant serves as both the frame length and the fixed step, so frames are always
		/// 1/60 s of unscaled time; Unity's frame time varies, and its fixed step defaults to 0.02
		/// s.
		/// </summary>
		public const float Step = 1f / 60f;
		internal static double time, unscaledTime, fixedTime;
		internal static bool inFixedStep;
		internal static int frameCount;
		internal static float timeScale = 1f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> comps = new List<Component>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<KeyCode, double> heldKeys = new Dictionary<KeyCode, double>();
		static LoopScheduler loop = new LoopScheduler();
		// the game loop's thread, where Firebase's main-thread continuations run
		internal static TaskScheduler MainThread => loop;

		enum Msg { Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationFocus, OnTriggerEnter2D, OnTriggerStay2D, OnTriggerExit2D }
		static readonly Dictionary<Type, MethodInfo[]> messageTable = new Dictionary<Type, MethodInfo[]>();

		internal static void Register(GameObject go)
		{
			if (!go.template) objects.Add(go);
			built?.Add(go);
		}
		internal static void Register(Component c) { if (!c.go.template) comps.Add(c); }

		static MethodInfo[] Messages(Type t)
		{
			if (messageTable.TryGetValue(t, out var table)) return table;
			var names = Enum.GetNames(typeof(Msg));
			table = new MethodInfo[names.Length];
			for (int i = 0; i < names.Length; i++)
				table[i] = FindMethod(t, names[i], i >= (int)Msg.OnApplicationFocus ? 1 : 0);
			return messageTable[t] = table;
		}

		internal static MethodInfo FindMethod(Type t, string name, int paramCount)
		{
			for (; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == paramCount) return m;
			return null;
		}

		static void Send(MonoBehaviour b, Msg msg, object arg = null)
		{
			var m = Messages(b.GetType())[(int)msg];
			if (m != null) Invoke(b, m, m.GetParameters().Length == 1 ? new[] { arg } : null);
		}

		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
		}

		public static void LogException(Exception e)
		{
			var frame = new StackTrace(e, false).GetFrames().FirstOrDefault()?.GetMethod();
			Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + (frame == null ? "" : "\n  at " + frame.DeclaringType?.FullName + "." + frame.Name + " ()"));
		}

		internal static void Activate(GameObject go)
		{
			if (building > 0 || go.template || go.destroyed) return;
			foreach (var b in Behaviours(go)) Refresh(b);
		}

		static List<MonoBehaviour> Behaviours(GameObject root)
		{
			var list = new List<MonoBehaviour>();
			void Walk(GameObject g)
			{
				foreach (var c in g.components) if (c is MonoBehaviour b && !b.destroyed) list.Add(b);
				foreach (var t in g.transform.children.ToArray()) Walk(t.gameObject);
			}
			Walk(root);
			return list;
		}

		internal static void Refresh(MonoBehaviour b)
		{
			if (building > 0 || b.destroyed || b.go == null || b.go.template) return;
			bool act = b.go.activeInHierarchy;
			if (act && !b.awoken) { b.awoken = true; Send(b, Msg.Awake); act = b.go.activeInHierarchy; }
			bool want = act && b.enabled && !b.destroyed;
			if (want && !b.onEnabled) { b.onEnabled = true; Send(b, Msg.OnEnable); }
			else if (!want && b.onEnabled) { b.onEnabled = false; Send(b, Msg.OnDisable); }
			if (!b.go.activeInHierarchy) StopCoroutines(b, null);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			if (routine == null) return null;
			var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			routines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (var c in routines)
				if (c.owner == (object)owner && (methodName == null || c.methodName == methodName)) c.done = true;
		}

		static void Advance(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e) { LogException(e); c.done = true; return; }
			object y = c.routine.Current;
			c.yieldFrame = frameCount;
			c.until = -1;
			// Only a Coroutine, WaitForSeconds and WaitForSecondsRealtime make a routine wait
			// here. Any other yielded value, an AsyncOperation or a nested IEnumerator among them,
			// resumes the routine on the next frame, whereas Unity waits for those to finish.
			c.waitFor = y as Coroutine;
			if (y is WaitForSeconds w) { c.until = time + w.seconds; c.realtime = false; }
			else if (y is WaitForSecondsRealtime r) { c.until = unscaledTime + r.time; c.realtime = true; }
		}

		static void RunCoroutines()
		{
			foreach (var c in routines.ToArray())
			{
				if (c.done) continue;
				if (Object.IsNull(c.owner) || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
				if (c.yieldFrame >= frameCount || (c.waitFor != null && !c.waitFor.done)) continue;
				if (c.until >= 0 && (c.realtime ? unscaledTime : time) + 1e-6 < c.until) continue;
				Advance(c);
			}
			routines.RemoveAll(c => c.done);
		}

		internal static void DestroyLater(Object o) { if (!Object.IsNull(o)) toDestroy.Add(o); }

		static void DestroyNow(Object o, bool messages)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				var bs = Behaviours(go);
				if (messages && !go.template)
				{
					foreach (var b in bs) if (b.onEnabled && !b.destroyed) { b.onEnabled = false; Send(b, Msg.OnDisable); }
					foreach (var b in bs) if (b.awoken && !b.destroyed) Send(b, Msg.OnDestroy);
				}
				if (go.destroyed) return;
				go.transform.Detach();
				void Mark(GameObject g)
				{
					g.destroyed = true;
					foreach (var c in g.components) c.destroyed = true;
					foreach (var t in g.transform.children) Mark(t.gameObject);
				}
				Mark(go);
			}
			else if (o is Component c && !(c is Transform))
			{
				if (messages && c is MonoBehaviour b)
				{
					if (b.onEnabled) { b.onEnabled = false; Send(b, Msg.OnDisable); }
					if (b.awoken) Send(b, Msg.OnDestroy);
				}
				c.destroyed = true;
				c.go.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void Sweep()
		{
			objects.RemoveAll(g => g.destroyed);
			comps.RemoveAll(c => c.destroyed);
		}

		static void RunDestroys()
		{
			while (toDestroy.Count > 0)
			{
				var list = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (var o in list) DestroyNow(o, true);
			}
			Sweep();
		}

		static IEnumerable<MonoBehaviour> Live() => comps.OfType<MonoBehaviour>().ToArray();

		static void Pass(Msg msg)
		{
			foreach (var b in Live())
			{
				if (b.destroyed || !b.onEnabled) continue;
				if (!b.started)
				{
					b.started = true;
					Send(b, Msg.Start);
					if (b.destroyed || !b.onEnabled) continue;
				}
				if (msg != Msg.Start) Send(b, msg);
			}
		}

		static void FrameBody()
		{
			frameCount++;
			unscaledTime += Step;
			time += Step * timeScale;
			loop.Pump();
			Pass(Msg.Start);
			// fixed steps follow scaled time as Unity's do: one a frame at full speed, hardly any while the game is slowed down
			for (inFixedStep = true; fixedTime + Step <= time + 1e-9; fixedTime += Step)
			{
				Pass(Msg.FixedUpdate);
				Triggers();
			}
			inFixedStep = false;
			Pass(Msg.Update);
			RunCoroutines();
			Pass(Msg.LateUpdate);
			RunDestroys();
			RunSceneLoad();
		}

		public static void Frame() => OnLoop(FrameBody);

		public static void Run(float seconds)
		{
			int n = (int)Math.Round(seconds / Step);
			for (int i = 0; i < n; i++) Frame();
		}

		public static void Focus(bool focus) => OnLoop(() =>
		{
			foreach (var b in Live()) if (!b.destroyed && b.onEnabled) Send(b, Msg.OnApplicationFocus, focus);
		});

		public static void HoldKey(KeyCode key, float seconds) => heldKeys[key] = unscaledTime + seconds;
		internal static bool KeyHeld(KeyCode key) => heldKeys.TryGetValue(key, out var until) && unscaledTime <= until + 1e-6;

		/// <summary>Every active GameObject, depth first from the roots in creation order.</summary>
		public static List<GameObject> ActiveObjects()
		{
			var list = new List<GameObject>();
			void Walk(GameObject g)
			{
				if (!g.activeInHierarchy) return;
				list.Add(g);
				foreach (var t in g.transform.children) Walk(t.gameObject);
			}
			foreach (var g in objects.ToArray()) if (!g.destroyed && g.transform.parent == null) Walk(g);
			return list;
		}

		public static string PathOf(GameObject go) => go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;

		internal static GameObject Find(string name)
		{
			if (name.Contains('/'))
			{
				var parts = name.Trim('/').Split('/');
				foreach (var root in objects.ToArray())
				{
					if (root.destroyed || root.transform.parent != null || root.name != parts[0]) continue;
					Transform t = root.transform;
					for (int i = 1; i < parts.Length && t != null; i++)
						t = t.children.FirstOrDefault(ch => ch.name == parts[i]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return objects.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
		}

		/// <summary>What an NGUI button does: invokes method on a MonoBehaviour of the active object (name or path A/B), or of its nearest parent, that has it;
		/// a disabled button, the named one or one passed, runs no click handler, though its object still gets the touch messages.</summary>
		public static object Call(string objectPathOrName, string method, params object[] args)
		{
			args = args ?? new object[0];
			var candidates = objectPathOrName.Contains('/')
				? new[] { Find(objectPathOrName) }.Where(g => g != null)
				: objects.Where(g => !g.destroyed && g.name == objectPathOrName && g.activeInHierarchy).ToArray();
			foreach (var go in candidates)
				for (var h = go.transform; h != null; h = h.parent)
				foreach (var b in h.gameObject.components.OfType<MonoBehaviour>().ToArray())
					for (var t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
						foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						{
							var ps = m.GetParameters();
							if (m.Name != method || m.IsGenericMethodDefinition || ps.Length < args.Length || ps.Skip(args.Length).Any(p => !p.IsOptional)) continue;
							var conv = ps.Select((p, i) => i < args.Length ? ConvertArg(args[i], p.ParameterType) : p.DefaultValue).ToArray();
							var off = touchMessages.Contains(method) ? null : args.OfType<GameObject>().Prepend(go).FirstOrDefault(g => g.GetComponent<UIButton>() is UIButton u && !u.enabled);
							if (off != null) { Console.WriteLine("button " + off.name + " is disabled"); return null; }
							return OnLoop(() =>
							{
								try { return m.Invoke(b, conv); }
								catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
							});
						}
			throw new InvalidOperationException("no active object '" + objectPathOrName + "' with a method '" + method + "'");
		}

		static readonly string[] touchMessages = { "OnPress", "OnClick", "OnDrag" };

		static object ConvertArg(object a, Type p)
		{
			if (a == null || p.IsInstanceOfType(a)) return a;
			if (a is GameObject g && typeof(Component).IsAssignableFrom(p)) return g.GetComponent(p);
			if (a is string s)
			{
				if (p.IsEnum) return Enum.Parse(p, s, true);
				if (p == typeof(GameObject)) return Find(s);
			}
			return Convert.ChangeType(a, p, CultureInfo.InvariantCulture);
		}

		/// <summary>Destroys every object, clears pending work and time; the scene and prefab tables stay.</summary>
		public static void Reset()
		{
			foreach (var g in objects.ToArray()) if (g.transform.parent == null) DestroyNow(g, false);
			objects.Clear();
			comps.Clear();
			routines.Clear();
			toDestroy.Clear();
			heldKeys.Clear();
			contacts.Clear();
			prefabCache.Clear();
			pendingScene = null;
			pendingOp = null;
			activeScene = "";
			building = templateDepth = 0;
			built = null;
			loop = new LoopScheduler();
			time = unscaledTime = fixedTime = 0;
			frameCount = 0;
			timeScale = 1f;
			PlayerPrefs.Reload();
		}

		static void OnLoop(Action a) => OnLoop<object>(() => { a(); return null; });
		static T OnLoop<T>(Func<T> f)
		{
			var task = new Task<T>(f);
			task.RunSynchronously(loop);
			if (task.IsFaulted) ExceptionDispatchInfo.Capture(task.Exception.InnerException).Throw();
			return task.Result;
		}

		sealed class LoopScheduler : TaskScheduler
		{
			readonly Queue<Task> queue = new Queue<Task>();
			protected override void QueueTask(Task task) { lock (queue) queue.Enqueue(task); }
			protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued) => TryExecuteTask(task);
			protected override IEnumerable<Task> GetScheduledTasks() { lock (queue) return queue.ToArray(); }
			public void Pump()
			{
				int n;
				lock (queue) n = queue.Count;
				for (int i = 0; i < n; i++)
				{
					Task t;
					lock (queue) t = queue.Dequeue();
					TryExecuteTask(t);
				}
			}
		}
	}

	public static class Time
	{
		/// <summary>
		/// Outside fixed steps this is always Step times timeScale, e.g. 1/120 s at timeScale 0.5;
		/// Unity's deltaTime measures each frame's real length.
		/// </summary>
		public static float deltaTime => Engine.inFixedStep ? Engine.Step : Engine.Step * Engine.timeScale;
		public static float unscaledDeltaTime => Engine.Step;
		public static float timeScale { get => Engine.timeScale; set => Engine.timeScale = value; }
	}
}
