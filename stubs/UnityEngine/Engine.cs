// Stand-in for the Unity engine: the frame loop that runs the scripts (lifecycle, coroutines, destroys, scene
// loads), scenes, Application, Resources, Time, Input, Screen, Physics queries, PlayerPrefs and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal const float FrameTime = 0.02f;
		internal static readonly List<GameObject> live = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static int building, assetDepth;
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		static string pendingScene;
		static double fixedTime;

		/// Host only: raised at the start of each frame.
		public static event Action FrameStarted;

		/// Host only: destroys every object at once, forgets pending work, input and time; keeps registered scenes and prefabs.
		public static void Reset()
		{
			foreach (GameObject go in live)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			live.Clear(); behaviours.Clear(); coroutines.Clear(); doomed.Clear();
			pendingScene = null; building = assetDepth = 0; fixedTime = 0;
			SceneManager.active = "";
			Time.Reset(); Random.Reset(); Input.Clear(); Resources.Forget(); PlayerPrefs.Forget();
		}

		/// Host only: runs one frame of 0.02 s.
		public static void Step()
		{
			Time.Advance();
			Input.BeginFrame();
			try { if (FrameStarted != null) FrameStarted(); } catch (Exception e) { Debug.LogException(e); }
			foreach (MonoBehaviour b in behaviours.ToArray()) if (Runnable(b) && !b.started) Begin(b);
			fixedTime += Time.deltaTime;
			for (int n = 0; fixedTime >= Time.fixedDeltaTime - 1e-6 && n < 10; n++) { fixedTime -= Time.fixedDeltaTime; Pass(Call.FixedUpdate); }
			Pass(Call.Update);
			StepCoroutines();
			Pass(Call.LateUpdate);
			Pass(Call.OnGUI);
			for (int i = 0; i < doomed.Count; i++)
				if (doomed[i].Value <= Time.now + 1e-6) { Object o = doomed[i].Key; doomed.RemoveAt(i--); DestroyNow(o); }
			if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadNow(s); }
			Input.EndFrame();
		}

		/// Host only: runs frames for that much game time (at least one).
		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames; i++) Step();
		}

		/// Host only: loads a registered scene at once: the objects not kept go, the builder runs, then Awake.
		public static void LoadNow(string name)
		{
			string registered;
			Action build = SceneManager.Lookup(name, out registered);
			if (build == null) return;
			foreach (GameObject go in live.ToArray())
				if (!go.destroyed && (object)go.transform.parentT == null && !go.kept) DestroyNow(go);
			SceneManager.active = registered;
			Time.levelLoad = Time.now;
			building++;
			try { build(); } catch (Exception e) { Debug.LogException(e); } finally { building--; }
			foreach (GameObject go in live.ToArray()) if ((object)go.transform.parentT == null) Activate(go);
		}

		internal static void RequestLoad(string name)
		{
			string registered;
			if (SceneManager.Lookup(name, out registered) != null) pendingScene = registered;
		}

		// ---- lifecycle ----
		enum Call { Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnGUI, OnDisable, OnDestroy }
		static readonly Dictionary<Type, MethodInfo[]> lifecycle = new Dictionary<Type, MethodInfo[]>();

		static void Invoke(MonoBehaviour b, Call call)
		{
			MethodInfo[] methods;
			Type type = b.GetType();
			if (!lifecycle.TryGetValue(type, out methods))
			{
				methods = new MethodInfo[9];
				for (int i = 0; i < methods.Length; i++) methods[i] = FindMethod(type, ((Call)i).ToString(), 0);
				lifecycle[type] = methods;
			}
			if (methods[(int)call] != null) Invoke(b, methods[(int)call], null);
		}

		/// Calls a script's method; an exception is logged and the frame goes on; an IEnumerator result runs as a coroutine.
		internal static void Invoke(MonoBehaviour b, MethodInfo m, object[] args)
		{
			object result;
			try { result = m.Invoke(b, args); }
			catch (Exception e) { Debug.LogException(e); return; }
			if (result is IEnumerator) b.StartCoroutine((IEnumerator)result);
		}

		static bool Runnable(MonoBehaviour b) { return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy; }
		static void Begin(MonoBehaviour b) { b.started = true; Invoke(b, Call.Start); }

		static void Pass(Call call)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (!Runnable(b)) continue;
				if (!b.started)
				{
					if (call != Call.Update) continue;
					Begin(b);
					if (!Runnable(b)) continue;
				}
				Invoke(b, call);
			}
		}

		static void Wake(MonoBehaviour b)
		{
			if (b.destroyed) return;
			if (!b.awoken) { b.awoken = true; Invoke(b, Call.Awake); }
			if (b.enabled && !b.enabledState && !b.destroyed && b.gameObject.activeInHierarchy) { b.enabledState = true; Invoke(b, Call.OnEnable); }
		}

		internal static void Awaken(MonoBehaviour b)
		{
			GameObject go = b.gameObject;
			if (!go.isAsset && building == 0 && go.activeInHierarchy) Wake(b);
		}

		/// The object became active in the hierarchy: Awake (once) and OnEnable for its scripts and its children's.
		internal static void Activate(GameObject go)
		{
			if (go.isAsset || go.destroyed || building > 0 || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour) Wake((MonoBehaviour)c);
			if (!go.activeInHierarchy) return;
			foreach (Transform child in go.transform.children.ToArray()) Activate(child.gameObject);
		}

		/// The object became inactive: its scripts' coroutines stop and OnDisable runs.
		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				var b = c as MonoBehaviour;
				if ((object)b == null) continue;
				StopCoroutines(co => ReferenceEquals(co.owner, b));
				if (b.enabledState) { b.enabledState = false; Invoke(b, Call.OnDisable); }
			}
			foreach (Transform child in go.transform.children.ToArray()) Deactivate(child.gameObject);
		}

		internal static void EnabledChanged(Behaviour behaviour)
		{
			var b = behaviour as MonoBehaviour;
			if ((object)b == null || !b.awoken || b.destroyed) return;
			if (b.enabled && !b.enabledState && b.gameObject.activeInHierarchy) { b.enabledState = true; Invoke(b, Call.OnEnable); }
			else if (!b.enabled && b.enabledState) { b.enabledState = false; Invoke(b, Call.OnDisable); }
		}

		// ---- destroying ----
		internal static void ScheduleDestroy(Object o, float delay) { doomed.Add(new KeyValuePair<Object, double>(o, Time.now + delay)); }

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed || o is Transform) return;
			var go = o as GameObject;
			if ((object)go != null)
			{
				Transform p = go.transform.parentT;
				if ((object)p != null) p.children.Remove(go.transform);
				go.transform.parentT = null;
				Kill(go);
			}
			else if (o is Component)
			{
				var c = (Component)o;
				c.gameObject.components.Remove(c);
				KillComponent(c);
			}
			else o.destroyed = true;
		}

		static void Kill(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
			foreach (Component c in go.components.ToArray()) KillComponent(c);
			go.destroyed = true;
			live.Remove(go);
		}

		static void KillComponent(Component c)
		{
			var b = c as MonoBehaviour;
			if ((object)b != null)
			{
				StopCoroutines(co => ReferenceEquals(co.owner, b));
				if (b.enabledState) { b.enabledState = false; Invoke(b, Call.OnDisable); }
				if (b.awoken) Invoke(b, Call.OnDestroy);
				behaviours.Remove(b);
			}
			c.destroyed = true;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) return null;
			if (owner.destroyed || owner.gameObject.isAsset || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, method = method };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(Predicate<Coroutine> which)
		{
			foreach (Coroutine c in coroutines) if (which(c)) c.done = true;
		}

		static void StepCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				if (Time.frameCount < c.resumeFrame) continue;
				if (c.wait is WaitForSeconds && Time.now < c.resumeTime - 1e-5) continue;
				if (c.wait is Coroutine && !((Coroutine)c.wait).done) continue;
				Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// Runs the coroutine (and the enumerators it yields, nested) up to its next wait.
		static void Advance(Coroutine c)
		{
			while (c.stack.Count > 0 && !c.done)
			{
				IEnumerator e = c.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); break; }
				if (!more) { c.stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				c.wait = y;
				c.resumeFrame = Time.frameCount + 1;
				if (y is WaitForSeconds) c.resumeTime = Time.now + ((WaitForSeconds)y).seconds;
				return;
			}
			c.done = true;
		}

		// ---- reflection over scripts ----
		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			foreach (MethodInfo m in Methods(type, name)) if (m.GetParameters().Length == parameters) return m;
			return null;
		}

		static readonly Dictionary<KeyValuePair<Type, string>, List<MethodInfo>> methodCache = new Dictionary<KeyValuePair<Type, string>, List<MethodInfo>>();

		/// Instance methods of that name, any access, the most derived class first.
		static List<MethodInfo> Methods(Type type, string name)
		{
			var key = new KeyValuePair<Type, string>(type, name);
			List<MethodInfo> list;
			if (methodCache.TryGetValue(key, out list)) return list;
			list = new List<MethodInfo>();
			for (Type k = type; k != null && k != typeof(Object); k = k.BaseType)
				foreach (MethodInfo m in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
			methodCache[key] = list;
			return list;
		}

		/// The method a message reaches: with a value, one taking a parameter the value fits; without, one taking none.
		internal static MethodInfo PickReceiver(Type type, string name, object value, out object[] args)
		{
			args = null;
			foreach (MethodInfo m in Methods(type, name))
			{
				ParameterInfo[] ps = m.GetParameters();
				object converted;
				if (value == null && ps.Length == 0) return m;
				if (value != null && ps.Length == 1 && Fits(ps[0].ParameterType, value, out converted)) { args = new[] { converted }; return m; }
			}
			return null;
		}

		static bool Fits(Type p, object value, out object converted)
		{
			converted = value;
			if (p.IsInstanceOfType(value)) return true;
			if (value is int && p == typeof(float)) { converted = (float)(int)value; return true; }
			if ((value is int || value is float) && p == typeof(double)) { converted = Convert.ToDouble(value); return true; }
			return false;
		}
	}

	public static class Time
	{
		internal static double now, levelLoad;
		static float scale = 1f;

		public static float time { get { return (float)now; } }
		/// <summary>
		/// Every frame lasts 0.02 s of scaled time, so deltaTime is 0.02 × timeScale (0.01 at
		/// timeScale 0.5), not the measured frame length that Unity reports.
		/// </summary>
		public static float deltaTime { get { return Engine.FrameTime * scale; } }
		/// <summary>
		/// This value is fixed at 0.02 s with no setter, unlike Unity, where scripts can set
		/// Time.fixedDeltaTime.
		/// </summary>
		public static float fixedDeltaTime { get { return Engine.FrameTime; } }
		public static float timeSinceLevelLoad { get { return (float)(now - levelLoad); } }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
		public static int frameCount { get; private set; }

		internal static void Advance() { frameCount++; now += deltaTime; }
		internal static void Reset() { now = levelLoad = 0; scale = 1f; frameCount = 0; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Delete,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl, Menu, Mouse0, Mouse1
	}

	/// What the player does in a frame; the host sets it for the next frame only.
	public static class Input
	{
		static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
		static readonly List<Touch> nextTouches = new List<Touch>(), touches = new List<Touch>();

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= touches.Count) throw new ArgumentException("Index out of bounds.");
			return touches[index];
		}

		/// Host only: the key goes down in the next frame.
		public static void SetKeyDown(KeyCode key) { nextKeys.Add(key); }
		/// Host only: a touch begins at that screen point in the next frame.
		public static void SetTouch(Vector2 screenPoint)
		{
			// Each touch lasts one frame and is always in the Began phase. Unity would report the
			// same finger in later frames as Moved, Stationary or Ended.
			nextTouches.Add(new Touch { fingerId = nextTouches.Count, position = screenPoint, phase = TouchPhase.Began });
		}

		internal static void BeginFrame()
		{
			keys.UnionWith(nextKeys); nextKeys.Clear();
			touches.AddRange(nextTouches); nextTouches.Clear();
		}
		internal static void EndFrame() { keys.Clear(); touches.Clear(); }
		internal static void Clear() { EndFrame(); nextKeys.Clear(); nextTouches.Clear(); }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is always 1280 × 720, whereas Unity reports the real screen or window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return (object)collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, maxDistance);
		}

		/// The nearest active collider (a box around its object) that the ray enters within maxDistance;
		/// a collider holding the origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
		{
			hitInfo = default(RaycastHit);
			double len = Math.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
			if (len < 1e-9) return false;
			double[] o = { origin.x, origin.y, origin.z }, d = { direction.x / len, direction.y / len, direction.z / len };
			double best = maxDistance;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled) continue;
				Vector3 p = c.transform.position, s = c.size;
				// The box ignores the object's rotation and scale, unlike Unity's box collider,
				// which turns and scales with its transform.
				double[] lo = { p.x - Math.Abs(s.x) / 2, p.y - Math.Abs(s.y) / 2, p.z - Math.Abs(s.z) / 2 };
				double[] hi = { p.x + Math.Abs(s.x) / 2, p.y + Math.Abs(s.y) / 2, p.z + Math.Abs(s.z) / 2 };
				double enter = double.NegativeInfinity, exit = double.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					if (Math.Abs(d[i]) < 1e-12)
					{
						if (o[i] < lo[i] || o[i] > hi[i]) { enter = double.PositiveInfinity; break; }
						continue;
					}
					double t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter < 0 || enter > exit || enter > best) continue;
				best = enter;
				hitInfo.collider = c;
				hitInfo.distance = (float)enter;
				hitInfo.point = new Vector3((float)(o[0] + d[0] * enter), (float)(o[1] + d[1] * enter), (float)(o[2] + d[2] * enter));
			}
			return (object)hitInfo.collider != null;
		}
	}

	public static class Application
	{
		static string dataPath = Path.Combine(Path.GetTempPath(), "game-data");

		/// Where saved values are kept (the setter is host only).
		public static string persistentDataPath { get { return dataPath; } set { dataPath = value; } }
		public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
		/// <summary>
		/// The URL is only logged. Unity opens it in the device's browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		/// <summary>
		/// Quitting is only logged and the frame loop goes on, whereas Unity closes the player.
		/// </summary>
		public static void Quit() { Debug.Log("Quit"); }
	}

	/// The prefabs the host registers by name; each is built once, as an asset, when first loaded.
	public static class Resources
	{
		static readonly Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> built = new Dictionary<string, GameObject>();

		/// Host only: registers a prefab builder; the objects it creates are assets, never found nor updated.
		public static void Register(string name, Func<GameObject> build) { builders[name] = build; built.Remove(name); }

		public static Object Load(string path)
		{
			GameObject prefab;
			if (built.TryGetValue(path, out prefab)) return prefab;
			Func<GameObject> build;
			if (!builders.TryGetValue(path, out build)) return null;
			Engine.assetDepth++;
			try { prefab = build(); } catch (Exception e) { Debug.LogException(e); } finally { Engine.assetDepth--; }
			built[path] = prefab;
			return prefab;
		}
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }

		internal static void Forget() { built.Clear(); }
	}

	/// Saved values, kept in "playerprefs.txt" under Application.persistentDataPath.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null && loadedFrom == FilePath) return values;
				loadedFrom = FilePath;
				values = new Dictionary<string, object>();
				if (File.Exists(loadedFrom))
					foreach (string line in File.ReadAllLines(loadedFrom))
					{
						string[] f = line.Split('\t');
						if (f.Length != 3) continue;
						string key = Unescape(f[1]), v = Unescape(f[2]);
						if (f[0] == "i") values[key] = int.Parse(v, CultureInfo.InvariantCulture); else values[key] = v;
					}
				return values;
			}
		}

		static void Write()
		{
			var text = new StringBuilder();
			foreach (var kv in Values)
				text.Append(kv.Value is int ? "i" : "s").Append('\t').Append(Escape(kv.Key)).Append('\t')
					.Append(Escape(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))).Append('\n');
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, text.ToString());
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char n = s[++i];
				b.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
			}
			return b.ToString();
		}

		public static int GetInt(string key, int defaultValue = 0) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		/// <summary>
		/// Every set or delete rewrites the whole file at once. Unity keeps changes in memory until
		/// PlayerPrefs.Save or quitting.
		/// </summary>
		public static void SetInt(string key, int value) { Values[key] = value; Write(); }
		public static string GetString(string key, string defaultValue = "") { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; Write(); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Write(); }

		internal static void Forget() { values = null; }
	}

	public static class Debug
	{
		/// Host only: where every log line goes.
		public static Action<string> Output = line => Console.Out.WriteLine(line);

		public static void Log(object message) { Output(Text(message)); }
		public static void LogWarning(object message) { Output("Warning: " + Text(message)); }
		public static void LogError(object message) { Output("Error: " + Text(message)); }
		public static void LogException(Exception exception)
		{
			while (exception is TargetInvocationException && exception.InnerException != null) exception = exception.InnerException;
			Output("Exception: " + exception.GetType().Name + ": " + exception.Message);
		}
		/// An editor gizmo: there is no editor view here, so nothing is drawn.
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal string sceneName;
		public string name { get { return sceneName ?? ""; } }
	}

	public static class SceneManager
	{
		static readonly Dictionary<string, KeyValuePair<string, Action>> scenes =
			new Dictionary<string, KeyValuePair<string, Action>>(StringComparer.OrdinalIgnoreCase);
		internal static string active = "";

		/// Host only: registers the builder of a scene's objects.
		public static void Register(string name, Action build) { scenes[name] = new KeyValuePair<string, Action>(name, build); }

		/// Loads at the end of the frame; names match ignoring case.
		public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }
		public static Scene GetActiveScene() { return new Scene { sceneName = active }; }

		internal static Action Lookup(string name, out string registered)
		{
			KeyValuePair<string, Action> entry;
			if (name != null && scenes.TryGetValue(name, out entry)) { registered = entry.Key; return entry.Value; }
			registered = null;
			Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			return null;
		}
	}
}
