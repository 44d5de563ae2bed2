// Stand-in for the Unity engine: the frame loop, scenes, timers, coroutines, physics contacts and
// cloning. The members marked "host" are not Unity's: the example and the tests play the engine's
// part through them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public static class Engine {
		internal class Timer { public MonoBehaviour owner; public string method; public double due; public float repeat; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public double due, realDue; public int frame; }

		public const float frameTime = 1 / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Timer> timers = new List<Timer>();
		internal static readonly List<(Object obj, double due)> doomed = new List<(Object, double)>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
		internal static double time, realtime, levelStart;
		internal static int activeScene = -1;
		static int frameCount;
		internal static bool building;
		static int? pendingScene;

		internal static IEnumerable<GameObject> active => objects.Where(go => go.inScene && go.activeInHierarchy).ToList();

		// host: the active objects of the scene, in the order they were made.
		public static IEnumerable<GameObject> sceneObjects => active;
		// host: the saved PlayerPrefs.
		public static IReadOnlyDictionary<string, int> prefs => PlayerPrefs.values;
		// host: registers the builder of a scene's objects for SceneManager.LoadScene.
		public static void AddScene(int index, Action build) { scenes[index] = build; }
		// host: a template for Instantiate, kept outside the scene.
		public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

		// host: a new device: nothing made, nothing saved, time at 0.
		public static void Reset() {
			foreach (GameObject go in objects.ToList()) go.destroyed = true;
			objects.Clear(); timers.Clear(); routines.Clear(); doomed.Clear(); contacts.Clear();
			PlayerPrefs.values.Clear();
			time = realtime = levelStart = 0;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			activeScene = -1;
			pendingScene = null;
			Input.SetMouse(false, 0, 0);
			Input.endFrame();
		}

		// host: destroys what no DontDestroyOnLoad keeps, then builds the scene and wakes it.
		public static void LoadScene(int index) {
			pendingScene = null;
			foreach (GameObject go in objects.Where(go => go.transform.parent == null && !go.kept).ToList()) destroy(go);
			activeScene = index;
			levelStart = time;
			building = true;
			try { scenes[index](); } finally { building = false; }
			foreach (GameObject go in objects.ToList())
				if (go.inScene && go.activeInHierarchy) foreach (Component c in go.components.ToList()) wake(c);
		}

		// host: runs frames for the given seconds of real time.
		public static void Run(float seconds) {
			for (int i = (int)Math.Round(seconds / frameTime); i > 0; i--) Frame();
		}

		// host: one frame of 1/60 s, scaled by Time.timeScale.
		public static void Frame() {
			frameCount++;
			Time.deltaTime = frameTime * Time.timeScale;
			time += Time.deltaTime;
			realtime += frameTime;
			start();
			if (Time.deltaTime > 0) physics();
			List<MonoBehaviour> scripts = active.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
			if (Input.GetMouseButtonDown(0))
				foreach (MonoBehaviour script in scripts.Where(s => s is IPointerDownHandler))
					((IPointerDownHandler)script).OnPointerDown(new PointerEventData { selectedObject = script.gameObject });
			start();
			foreach (MonoBehaviour script in scripts.Where(running)) send(script, "Update");
			foreach (Timer timer in timers.Where(t => t.due <= time).ToList()) {
				if (!timers.Contains(timer)) continue;
				if (timer.repeat > 0) timer.due += timer.repeat; else timers.Remove(timer);
				send(timer.owner, timer.method);
			}
			foreach (Routine routine in routines.ToList()) {
				routines.Remove(routine);
				if (!routine.owner.gameObject.activeInHierarchy) continue;
				if (routine.frame < frameCount && routine.due <= time && routine.realDue <= realtime) step(routine); else routines.Add(routine);
			}
			foreach (MonoBehaviour script in scripts.Where(running)) send(script, "LateUpdate");
			foreach (var doom in doomed.Where(d => d.due <= time).ToList()) {
				doomed.Remove(doom);
				if (doom.obj is GameObject go) destroy(go);
				else if (doom.obj is Component c) c.gameObject.components.Remove(c);
			}
			Input.endFrame();
			if (pendingScene.HasValue) LoadScene(pendingScene.Value);
		}

		// Start for each running script that has not started: before the physics step, and again
		// before Update for what the contacts made.
		static void start() {
			foreach (MonoBehaviour script in active.SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(running))
				if (!script.started) { script.started = true; send(script, "Start"); }
		}

		internal static void loadLater(int index) { pendingScene = index; }

		static bool running(MonoBehaviour script) => script.enabled && script.gameObject.inScene && script.gameObject.activeInHierarchy;

		static void destroy(GameObject go) {
			foreach (Transform child in go.transform.children.ToList()) destroy(child.gameObject);
			go.destroyed = true;
			objects.Remove(go);
			timers.RemoveAll(t => t.owner.gameObject == go);
			routines.RemoveAll(r => r.owner.gameObject == go);
			contacts.RemoveWhere(pair => pair.Item1.gameObject == go || pair.Item2.gameObject == go);
		}

		internal static void wake(Component component) {
			if (component is MonoBehaviour script && !script.awoken) { script.awoken = true; send(script, "Awake"); }
		}

		// Awake for each script that becomes active with the object, unless a scene is being built.
		internal static void wakeTree(GameObject go) {
			if (building || !go.inScene || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToList()) wake(c);
			foreach (Transform child in go.transform.children.ToList()) wakeTree(child.gameObject);
		}

		internal static void step(Routine routine) {
			if (!routine.body.MoveNext()) return;
			object wait = routine.body.Current;
			routine.due = time + (wait is WaitForSeconds w ? w.seconds : 0);
			routine.realDue = realtime + (wait is WaitForSecondsRealtime r ? r.seconds : 0);
			routine.frame = frameCount;
			routines.Add(routine);
		}

		// Messages are found by name on the script's class, private or public; an exception is logged and the game goes on.
		internal static void send(MonoBehaviour script, string message, params object[] args) {
			var key = (script.GetType(), message, args.Length);
			if (!messages.TryGetValue(key, out MethodInfo method)) {
				for (Type t = script.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
				messages[key] = method;
			}
			try {
				method?.Invoke(script, args);
			} catch (TargetInvocationException e) {
				Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + script.GetType().Name + "." + message);
			}
		}

		static Rigidbody2D bodyOf(Collider2D collider) {
			for (Transform t = collider.transform; t != null; t = t.parent) {
				Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
				if (body != null) return body;
			}
			return null;
		}

		static bool overlap(Collider2D a, Collider2D b) {
			Vector3 pa = a.transform.position, pb = b.transform.position;
			// Boxes are compared axis-aligned, by size around the transform's position only, with
			// no offset, rotation or scale, while Unity's BoxCollider2D takes all of these into
			// account.
			return Math.Abs(pa.x - pb.x) * 2 < a.size.x + b.size.x && Math.Abs(pa.y - pb.y) * 2 < a.size.y + b.size.y;
		}

		// Moves each body by its velocity, then sends enter, stay and exit messages for its colliders' contacts.
		static void physics() {
			List<GameObject> live = active.ToList();
			foreach (Rigidbody2D body in live.SelectMany(go => go.components.OfType<Rigidbody2D>()))
				body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
			var colliders = live.SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.enabled)
				.Select(c => (collider: c, body: bodyOf(c))).ToList();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					var (a, bodyA) = colliders[i];
					var (b, bodyB) = colliders[j];
					if ((bodyA != null || bodyB != null) && bodyA != bodyB && overlap(a, b)) now.Add((a, b));
				}
			var before = contacts;
			contacts = now;
			foreach (var (a, b) in now) {
				bool trigger = a.isTrigger || b.isTrigger;
				if (before.Contains((a, b))) {
					if (trigger) { deliver(a, "OnTriggerStay2D", b); deliver(b, "OnTriggerStay2D", a); }
				} else if (trigger) {
					deliver(a, "OnTriggerEnter2D", b); deliver(b, "OnTriggerEnter2D", a);
				} else {
					deliver(a, "OnCollisionEnter2D", new Collision2D { collider = b });
					deliver(b, "OnCollisionEnter2D", new Collision2D { collider = a });
				}
			}
			// Only trigger pairs get an exit message, and touching solid pairs get no stay
			// message, while Unity also sends OnCollisionStay2D and OnCollisionExit2D.
			foreach (var (a, b) in before.Where(pair => !now.Contains(pair)))
				if (a.isTrigger || b.isTrigger) { deliver(a, "OnTriggerExit2D", b); deliver(b, "OnTriggerExit2D", a); }
		}

		static void deliver(Collider2D to, string message, object other) {
			if (!to.gameObject.inScene || !to.gameObject.activeInHierarchy) return;
			foreach (MonoBehaviour script in to.gameObject.components.OfType<MonoBehaviour>().ToList()) send(script, message, other);
		}

		internal static GameObject cloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			var go = new GameObject(source.name) { tag = source.tag };
			if (!source.activeSelf) go.SetActive(false);
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components.Where(c => !(c is Transform))) {
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) cloneTree(child.gameObject, go.transform, map);
			return go;
		}

		// Copies a component's fields as Unity copies them on Instantiate, pointing references into the clone.
		internal static void copyFields(Object from, Object to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType) {
				if (t == typeof(Component) || t == typeof(MonoBehaviour)) continue;
				// Every instance field is copied, private or public, whether Unity would serialize
				// it or not, while Unity's Instantiate copies only serialized fields.
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = field.GetValue(from);
					if (value is Object o && map.TryGetValue(o, out Object inClone)) value = inClone;
					else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType())) {
						Array copy = (Array)array.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object item && map.TryGetValue(item, out Object itemInClone)) copy.SetValue(itemInClone, i);
						value = copy;
					}
					field.SetValue(to, value);
				}
			}
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time => (float)Engine.time;
		public static float timeSinceLevelLoad => (float)(Engine.time - Engine.levelStart);
		public static float timeScale { get; set; } = 1;
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
	}

	// Keeps ints by key in memory; a missing key reads 0.
	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in memory and are lost when the process ends, unlike Unity, which
		/// writes PlayerPrefs to persistent storage.
		/// </summary>
		internal static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();
		public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) { values[key] = value; }
		public static bool HasKey(string key) => values.ContainsKey(key);
	}

	public static class Screen {
		/// <summary>
		/// A fixed size, unlike Unity, whose Screen.width and Screen.height give the actual window
		/// or display size.
		/// </summary>
		public static int width => 1440;
		public static int height => 800;
	}

	// Orthographic: 2 x orthographicSize high, as wide as the screen's aspect.
	public class Camera : Behaviour {
		public float orthographicSize = 5;
		/// <summary>
		/// Takes the first active object tagged MainCamera without checking that its Camera is
		/// enabled, while Unity's Camera.main returns only an enabled camera.
		/// </summary>
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

		public Vector3 ViewportToWorldPoint(Vector3 position) {
			// Only the camera's position is used: its rotation is ignored and z is simply added,
			// while Unity maps the point through the camera's full transform and takes z as the
			// distance in front of it.
			Vector3 at = transform.position;
			float halfWidth = orthographicSize * Screen.width / Screen.height;
			return new Vector3(at.x + (position.x * 2 - 1) * halfWidth, at.y + (position.y * 2 - 1) * orthographicSize, at.z + position.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) =>
			ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
	}

	public enum KeyCode { None, Escape, T }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	// What the host sets: keys pressed this frame, the mouse button and its position, the touches.
	public static class Input {
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static bool held, pressed;
		public static Vector3 mousePosition { get; private set; }
		public static Touch[] touches { get; private set; } = new Touch[0];
		public static int touchCount => touches.Length;

		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		/// <summary>
		/// Only button 0 can ever read as held or pressed, unlike Unity, which also reports the
		/// right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonDown(int button) => button == 0 && pressed;
		public static Touch GetTouch(int index) => touches[index];

		// host: a key pressed in the next frame.
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		// host: holds the mouse button at a screen point, or lets it go.
		public static void SetMouse(bool down, float x, float y) {
			pressed = down && !held;
			held = down;
			mousePosition = new Vector3(x, y, 0);
		}
		// host: one touch in the next frame.
		public static void SetTouch(TouchPhase phase, float x, float y) {
			touches = new[] { new Touch { phase = phase, position = new Vector2(x, y) } };
		}

		internal static void endFrame() {
			keysDown.Clear();
			pressed = false;
			touches = new Touch[0];
		}
	}
}
