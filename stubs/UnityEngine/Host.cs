// Stand-in for the Unity engine: the host's side, with scenes, the frame loop, lifecycle, coroutines and timers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;

namespace UnityEngine
{
	public static class Host
	{
		class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public float due, repeat;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static List<Coroutine> routines = new List<Coroutine>();
		static List<Timer> timers = new List<Timer>();
		static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static List<AsyncOperation> loads = new List<AsyncOperation>();
		static List<Action> nextFrame = new List<Action>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static int building;
		static int frameCount;
		public static bool quit;
		public static readonly List<string> log = new List<string>(), errors = new List<string>();

		public static void RegisterScene(int index, Action builder) { scenes[index] = builder; }

		public static void LoadScene(int index) { Load(index); }

		public static void Build(Action builder)
		{
			building++;
			try { builder(); }
			finally { building--; }
			if (building == 0) Refresh(objects.FindAll(g => g.transform.parent == null).ToArray());
		}

		public static void SetPrefsFile(string path) { PlayerPrefs.Load(path); }

		public static void PressKey(KeyCode key)
		{
			keysDown.Add(key);
			Frame();
			keysDown.Clear();
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / 0.02f); i > 0 && !quit; i--) Frame();
		}

		public static void Frame()
		{
			// Every frame advances a fixed 0.02 seconds scaled by timeScale, and FixedUpdate below
			// runs exactly once per frame, whereas Unity's deltaTime follows real time and
			// FixedUpdate may run zero or several times in one frame.
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			frameCount++;
			List<Action> calls = nextFrame;
			nextFrame = new List<Action>();
			foreach (Action call in calls) Guard(call);
			foreach (AsyncOperation op in loads.ToArray())
			{
				if (--op.framesLeft > 0) { op.progress = Math.Min(0.9f, op.progress + 0.3f); continue; }
				loads.Remove(op);
				Load(op.level);
				op.progress = 1;
				op.isDone = true;
				// Only asynchronous loads broadcast OnLevelWasLoaded; LoadScene goes through Load
				// and sends nothing, unlike Unity, which sends the message after synchronous loads
				// too.
				Broadcast("OnLevelWasLoaded", op.level);
			}
			for (List<MonoBehaviour> pending; (pending = Live().FindAll(b => !b.started)).Count > 0;)
				foreach (MonoBehaviour b in pending)
					if (b.live && !b.started) { b.started = true; Call(b, "Start"); }
			Broadcast("FixedUpdate");
			Physics.UpdateTriggers();
			Broadcast("Update");
			timers.RemoveAll(t => t.owner.destroyed);
			var due = new List<KeyValuePair<float, object>>();
			foreach (Coroutine c in routines) due.Add(new KeyValuePair<float, object>(c.wakeTime, c));
			foreach (Timer t in timers)
				if (Time.time + 1e-4f >= t.due) due.Add(new KeyValuePair<float, object>(t.due, t));
			foreach (var entry in due.OrderBy(e => e.Key))
			{
				var t = entry.Value as Timer;
				if (t == null) { Resume((Coroutine)entry.Value); continue; }
				if (t.repeat < 0) timers.Remove(t); else t.due += Math.Max(t.repeat, 0.02f);
				Call(t.owner, t.method);
			}
			foreach (MonoBehaviour b in Live())
				if (b.live && b.GetComponent<Animator>() != null) Call(b, "OnAnimatorMove");
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.components.ToArray())
					if (c is NavMeshAgent) ((NavMeshAgent)c).Move();
			Broadcast("LateUpdate");
			foreach (var entry in doomed.ToArray())
				if (Time.time + 1e-4f >= entry.Value) { doomed.Remove(entry); DestroyNow(entry.Key); }
		}

		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) DestroyNow(g);
			scenes.Clear(); routines.Clear(); timers.Clear(); doomed.Clear(); loads.Clear(); nextFrame.Clear();
			keysDown.Clear(); log.Clear(); errors.Clear();
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			frameCount = 0;
			quit = false;
			Application.loadedLevel = 0;
			AudioListener.volume = 1;
			Screen.sleepTimeout = 0;
			Random.generator = new System.Random(1);
			PlayerPrefs.Load(null);
			Physics.touching.Clear();
			Advertisement.ready = true;
			Advertisement.result = ShowResult.Finished;
			AdsManager.shared = null;
			AppTrackerAndroid.Clear();
		}

		internal static void NextFrame(Action call) { nextFrame.Add(call); }

		internal static void LogException(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		static void Guard(Action call)
		{
			try { call(); }
			catch (Exception e) { LogException(e); }
		}

		/// <summary>
		/// Tears down and rebuilds the scene at once, inside the calling frame, whereas Unity
		/// finishes a LoadScene call on the next frame.
		/// </summary>
		static void Load(int level)
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.transform.parent == null && !g.keep) DestroyNow(g);
			Application.loadedLevel = level;
			Build(scenes[level]);
		}

		internal static AsyncOperation LoadAsync(int level, int frames)
		{
			var op = new AsyncOperation { level = level, framesLeft = frames };
			loads.Add(op);
			return op;
		}

		static List<MonoBehaviour> Live()
		{
			var found = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.components)
					if (c is MonoBehaviour && ((MonoBehaviour)c).live) found.Add((MonoBehaviour)c);
			return found;
		}

		static void Broadcast(string method, object value = null)
		{
			foreach (MonoBehaviour b in Live())
				if (b.live) Call(b, method, value);
		}

		internal static void Refresh(params GameObject[] roots)
		{
			if (building > 0) return;
			var found = new List<MonoBehaviour>();
			foreach (GameObject root in roots) Gather(root.transform, found);
			foreach (MonoBehaviour b in found)
				if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) { b.awoken = true; Call(b, "Awake"); }
			foreach (MonoBehaviour b in found)
			{
				if (b.destroyed) continue;
				if (!b.gameObject.activeInHierarchy) routines.RemoveAll(c => c.owner == b);
				bool on = b.awoken && b.enabled && b.gameObject.activeInHierarchy;
				if (on == b.live) continue;
				b.live = on;
				Call(b, on ? "OnEnable" : "OnDisable");
			}
		}

		static void Gather(Transform t, List<MonoBehaviour> found)
		{
			foreach (Component c in t.gameObject.components)
				if (c is MonoBehaviour) found.Add((MonoBehaviour)c);
			foreach (Transform child in t.children.ToArray()) Gather(child, found);
		}

		internal static MethodInfo Find(Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			return methods[(type, name)] = found;
		}

		internal static object[] Args(MethodInfo m, object value)
		{
			ParameterInfo[] parameters = m.GetParameters();
			if (parameters.Length == 0) return null;
			ParameterInfo p = parameters[0];
			if (value == null)
				value = p.HasDefaultValue ? p.DefaultValue : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null;
			else if (!p.ParameterType.IsInstanceOfType(value) && value is IConvertible)
				value = Convert.ChangeType(value, p.ParameterType);
			return new object[] { value };
		}

		internal static bool Call(MonoBehaviour b, string method, object value = null)
		{
			MethodInfo m = Find(b.GetType(), method);
			if (m == null) return false;
			try
			{
				var routine = m.Invoke(b, Args(m, value)) as IEnumerator;
				if (routine != null) StartCoroutine(b, routine);
			}
			catch (Exception e) { LogException(e); }
			return true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			routines.Add(c);
			Step(c);
			return c;
		}

		static void Resume(Coroutine c)
		{
			if (c.done) return;
			if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; routines.Remove(c); return; }
			if (frameCount < c.wakeFrame || Time.time + 1e-4f < c.wakeTime) return;
			if (c.waitingOn is Coroutine && !((Coroutine)c.waitingOn).done) return;
			if (c.waitingOn is AsyncOperation && !((AsyncOperation)c.waitingOn).isDone) return;
			Step(c);
		}

		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { LogException(e); more = false; }
			if (!more)
			{
				c.done = true;
				routines.Remove(c);
				foreach (Coroutine waiting in routines.ToArray())
					if (waiting.waitingOn == c) Resume(waiting);
				return;
			}
			c.waitingOn = c.routine.Current;
			// Anything yielded other than WaitForSeconds, a Coroutine or an AsyncOperation waits
			// exactly one frame and resumes after the next Update, so an end-of-frame wait resumes
			// a frame later than in Unity, which resumes it at the end of the same frame.
			c.wakeFrame = frameCount + 1;
			var wait = c.waitingOn as WaitForSeconds;
			c.wakeTime = wait != null ? Time.time + wait.seconds : 0;
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			timers.Add(new Timer { owner = owner, method = method, due = Time.time + time, repeat = repeat });
		}

		internal static void Destroy(Object obj, float t)
		{
			if ((object)obj != null) doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.destroyed) return;
			var go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				go.destroyed = true;
				go.transform.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
				return;
			}
			var component = obj as Component;
			if (component is Transform) return;
			if (component is MonoBehaviour)
			{
				var b = (MonoBehaviour)component;
				if (b.live) { b.live = false; Call(b, "OnDisable"); }
				routines.RemoveAll(c => c.owner == b);
			}
			obj.destroyed = true;
			if (component != null) component.gameObject.components.Remove(component);
		}

		internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			building++;
			try
			{
				var copy = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
				if (parent == null) copy.name += "(Clone)";
				copy.tag = source.tag;
				copy.layer = source.layer;
				copy.active = source.active;
				copy.transform.parent = parent;
				copy.transform.localPosition = source.transform.localPosition;
				copy.transform.localRotation = source.transform.localRotation;
				map[source] = copy;
				map[source.transform] = copy.transform;
				foreach (Component c in source.components)
				{
					if (c is Transform || c.destroyed) continue;
					var clone = (Component)c.Copy();
					clone.gameObject = copy;
					var b = clone as MonoBehaviour;
					if (b != null) b.awoken = b.live = b.started = false;
					copy.components.Add(clone);
					map[c] = clone;
				}
				foreach (Transform child in source.transform.children) Clone(child.gameObject, copy.transform, map);
				return copy;
			}
			finally { building--; }
		}

		internal static void Relink(Object clone, Dictionary<Object, Object> map)
		{
			for (Type t = clone.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(clone);
					Object mapped;
					if (value is Object && map.TryGetValue((Object)value, out mapped)) f.SetValue(clone, mapped);
					var array = value as Object[];
					if (array == null) continue;
					array = (Object[])array.Clone();
					for (int i = 0; i < array.Length; i++)
						if ((object)array[i] != null && map.TryGetValue(array[i], out mapped)) array[i] = mapped;
					f.SetValue(clone, array);
				}
		}
	}
}
