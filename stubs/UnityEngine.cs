// Stand-in for the Unity engine, which hosts these scripts and is not rebuilt: a plain, headless
// UnityEngine with only the members that the project's files and the start call. It runs the frame as
// Unity does (Awake, Start, Update, coroutines, LateUpdate, OnGUI, deferred destroys), loads the scenes
// that the start registers, records the GUI of a frame as text, and keeps PlayerPrefs in a text file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) {
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject g = (GameObject)Instantiate(original);
			g.transform.position = position;
			return g;
		}

		// Clones a GameObject with its components, named NAME(Clone), and wakes the clone's components.
		public static Object Instantiate(Object original) {
			GameObject source = (GameObject)original;
			GameObject g = new GameObject(source.name+"(Clone)");
			g.active = source.active;
			foreach (Component c in source.components) {
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = g;
				k.started = false;
				g.components.Add(k);
			}
			g.components.ForEach(k => Engine.Call(k, "Awake"));
			return g;
		}

		public static void Destroy(Object o) { Engine.destroys.Add(o); }

		public static void DontDestroyOnLoad(Object o) {
			((o as Component)?.gameObject ?? (GameObject)o).kept = true;
		}

		public static T FindObjectOfType<T>() where T : Component {
			return Engine.Live().OfType<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true, kept, asset;
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.world.Add(this);
		}

		public void SetActive(bool value) { active = value; }

		public static GameObject Find(string name) {
			return Engine.world.FirstOrDefault(g => g.active && g.name == name);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			if (!asset) {
				Engine.Call(c, "Awake");
			}
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault(c => !c.destroyed);
		}

		public void SendMessage(string method) {
			if (!components.Any(c => Engine.Call(c, method))) {
				Console.WriteLine("SendMessage "+method+" has no receiver!");
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool started;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour {
		// Runs the routine to its first yield now, and the rest as its waits run out.
		public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }
	}

	public class Transform : Component {
		public Vector3 position, localPosition, eulerAngles;

		public void LookAt(Transform target) {
			Vector3 d = target.position-position;
			float yaw = Mathf.Atan2(d.x, d.z)*Mathf.Rad2Deg;
			float pitch = -Mathf.Atan2(d.y, (float)Math.Sqrt(d.x*d.x+d.z*d.z))*Mathf.Rad2Deg;
			eulerAngles = new Vector3(Mathf.Repeat(pitch, 360), Mathf.Repeat(yaw, 360), 0);
		}
	}

	public class Camera : Behaviour {
		public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
	}

	public class Texture2D : Object { }

	public class GUISkin : Object {
		public GUIStyle label = new GUIStyle(), button = new GUIStyle();
	}

	public class GUIStyle {
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUIStyleState {
		public Color textColor;
	}

	public enum TextAnchor { UpperCenter, MiddleCenter }

	public enum KeyCode { None, Escape }

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}

	public class SerializeField : Attribute { }

	public class HideInInspector : Attribute { }

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Screen {
		public static int width = 1280, height = 720, sleepTimeout;
	}

	public static class Time {
		public static float timeScale = 1, deltaTime, time, realtimeSinceStartup;
	}

	public struct Touch {
		public Vector2 position;
		public int tapCount;
	}

	public static class Input {
		public static Touch[] touches = new Touch[0];
		internal static KeyCode keyDown;
		public static bool GetKeyDown(KeyCode key) { return key == keyDown; }
	}

	public static class Application {
		public static int loadedLevel;
		public static bool quit;
		internal static int? pending;

		public static void LoadLevel(int index) { pending = index; }
		public static void LoadLevel(string name) { pending = Engine.scenes.FindIndex(s => s.Key == name); }
		public static void Quit() { Console.WriteLine("Application.Quit"); quit = true; }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL "+url); }
	}

	/// <summary>
	/// Assets by name: the prefabs that the start adds, and a blank placeholder of the type asked for
	/// any other name (missing art).
	/// </summary>
	public static class Resources {
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string name, Type type) {
			if (!assets.TryGetValue(name, out Object o)) {
				o = (Object)Activator.CreateInstance(type);
				o.name = name;
				assets[name] = o;
			}
			return o;
		}

		public static GameObject Add(string name, GameObject prefab) {
			Engine.world.Remove(prefab);
			prefab.asset = true;
			assets[name] = prefab;
			return prefab;
		}
	}

	/// <summary>
	/// Saved ints, one key=value a line in a text file that outlasts a restart.
	/// </summary>
	public static class PlayerPrefs {
		public static string file = "PlayerPrefs.txt";

		public static int GetInt(string key) {
			return Read().TryGetValue(key, out int v) ? v : 0;
		}

		public static void SetInt(string key, int value) {
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key+"="+p.Value));
		}

		static Dictionary<string, int> Read() {
			Dictionary<string, int> prefs = new Dictionary<string, int>();
			foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0]) {
				string[] kv = line.Split('=', 2);
				if (kv.Length == 2) {
					prefs[kv[0].Trim()] = int.Parse(kv[1]);
				}
			}
			return prefs;
		}
	}

	/// <summary>
	/// The immediate-mode GUI. Each frame's labels, buttons and textures are recorded as text lines;
	/// skin, enabled, color and depth are plain state, kept across controls and frames.
	/// </summary>
	public static class GUI {
		public static GUISkin skin;
		public static bool enabled = true;
		public static Color color = Color.white;
		public static int depth;
		public static List<string> frame = new List<string>();
		public static List<KeyValuePair<string, Rect>> buttons = new List<KeyValuePair<string, Rect>>();
		internal static Vector2? click;
		// What is drawn in front (depth below 0) this frame and the last covers the controls behind it.
		internal static List<Rect> front = new List<Rect>(), lastFront = new List<Rect>();

		public static void Label(Rect r, string text) { frame.Add("label "+Caption(text)); }

		public static void DrawTexture(Rect r, Texture2D image) {
			frame.Add("texture "+image?.name+" "+r);
			if (depth < 0) {
				front.Add(r);
			}
		}

		public static bool Button(Rect r, Texture2D image) { return Button(r, image?.name); }

		// Answers true once for a click inside the rectangle while enabled and not covered.
		public static bool Button(Rect r, string text) {
			buttons.Add(new KeyValuePair<string, Rect>(Caption(text), r));
			frame.Add("button \""+Caption(text)+"\" "+r+(enabled ? "" : " disabled"));
			Vector2 p = click ?? new Vector2(-1, -1);
			if (!enabled || !r.Contains(p) || front.Concat(lastFront).Any(f => f.Contains(p))) {
				return false;
			}
			click = null;
			return true;
		}

		static string Caption(string text) { return text?.Replace("\n", "\\n"); }
	}

	public static class Mathf {
		public const float Rad2Deg = 57.29578f;
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static float Repeat(float t, float length) { return t-(float)Math.Floor(t/length)*length; }
		public static float Lerp(float a, float b, float t) { return a+(b-a)*Math.Clamp(t, 0, 1); }

		public static float LerpAngle(float a, float b, float t) {
			float delta = Repeat(b-a, 360);
			return Lerp(a, a+(delta > 180 ? delta-360 : delta), t);
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0), forward = new Vector3(0, 0, 1);
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x+b.x, a.y+b.y, a.z+b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x-b.x, a.y-b.y, a.z-b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x*f, a.y*f, a.z*f); }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y*b.z-a.z*b.y, a.z*b.x-a.x*b.z, a.x*b.y-a.y*b.x); }
		public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static readonly Quaternion identity = new Quaternion { w = 1 };

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z) {
			return Axis(new Vector3(0, 1, 0), y)*Axis(new Vector3(1, 0, 0), x)*Axis(new Vector3(0, 0, 1), z);
		}

		static Quaternion Axis(Vector3 axis, float degrees) {
			float h = degrees/Mathf.Rad2Deg/2, s = (float)Math.Sin(h);
			return new Quaternion { x = axis.x*s, y = axis.y*s, z = axis.z*s, w = (float)Math.Cos(h) };
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion {
				x = a.w*b.x+a.x*b.w+a.y*b.z-a.z*b.y,
				y = a.w*b.y-a.x*b.z+a.y*b.w+a.z*b.x,
				z = a.w*b.z+a.x*b.y-a.y*b.x+a.z*b.w,
				w = a.w*b.w-a.x*b.x-a.y*b.y-a.z*b.z
			};
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v)*2;
			return v+t*q.w+Vector3.Cross(u, t);
		}
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x+width && p.y >= y && p.y < y+height; }
		public override string ToString() { return "("+x+", "+y+", "+width+", "+height+")"; }
	}

	public struct Color {
		public float r, g, b, a;
		public static readonly Color black = new Color(0, 0, 0, 1), white = new Color(1, 1, 1, 1);
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	/// <summary>
	/// The stand-in's own player loop, which the start drives: the world's objects, the registered
	/// scenes, running coroutines, and one frame at a time.
	/// </summary>
	public static class Engine {
		public const float frameTime = 0.02f;
		public static List<GameObject> world = new List<GameObject>();
		public static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static List<Object> destroys = new List<Object>();
		static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

		/// <summary>
		/// Drops every object, scene, asset and state, for a fresh start.
		/// </summary>
		public static void Reset() {
			world.ToList().ForEach(Remove);
			scenes.Clear();
			routines.Clear();
			destroys.Clear();
			Resources.assets.Clear();
			Application.pending = null;
			Application.quit = false;
			Time.timeScale = 1;
			Time.time = Time.realtimeSinceStartup = 0;
			Input.touches = new Touch[0];
			GUI.enabled = true;
			GUI.skin = null;
			GUI.depth = 0;
		}

		/// <summary>
		/// Runs one frame with the given click (GUI coordinates) and key down.
		/// </summary>
		public static void Frame(Vector2? click = null, KeyCode key = KeyCode.None) {
			Time.deltaTime = frameTime*Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += frameTime;
			Input.keyDown = key;
			List<Component> live = Live();
			foreach (Component c in live.Where(c => !c.started)) {
				c.started = true;
				Call(c, "Start");
			}
			Each(live, "Update");
			foreach (var r in routines.ToList()) {
				if (Time.time >= r.at && r.owner) {
					routines.Remove(r);
					Resume(r.owner, r.routine);
				}
			}
			Each(live, "LateUpdate");
			GUI.frame.Clear();
			GUI.buttons.Clear();
			GUI.lastFront = GUI.front;
			GUI.front = new List<Rect>();
			GUI.click = click;
			Each(live, "OnGUI");
			foreach (Object o in destroys) {
				if (o is GameObject g) {
					Remove(g);
				}
				else {
					o.destroyed = true;
					((Component)o).gameObject.components.Remove((Component)o);
				}
			}
			destroys.Clear();
			if (Application.pending is int index) {
				Application.pending = null;
				Load(index);
			}
		}

		// Replaces every object not kept across loads by the scene, then sends OnLevelWasLoaded.
		static void Load(int index) {
			world.Where(g => !g.kept).ToList().ForEach(Remove);
			Application.loadedLevel = index;
			scenes[index].Value();
			Live().ForEach(c => Call(c, "OnLevelWasLoaded", index));
		}

		static void Remove(GameObject g) {
			g.destroyed = true;
			g.components.ForEach(c => c.destroyed = true);
			world.Remove(g);
		}

		internal static List<Component> Live() {
			return world.Where(g => g.active).SelectMany(g => g.components).Where(c => !c.destroyed).ToList();
		}

		static void Each(List<Component> live, string method) {
			foreach (Component c in live.Where(c => c.started && c.gameObject.active && !c.destroyed)) {
				Call(c, method);
			}
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext()) {
				float wait = routine.Current is WaitForSeconds w ? w.seconds : 0.001f;
				routines.Add((owner, routine, Time.time+wait));
			}
		}

		// Calls the component's method of that name, as Unity calls its messages; false when it has none.
		internal static bool Call(Component c, string method, params object[] args) {
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic);
			if (m == null) {
				return false;
			}
			m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
			return true;
		}
	}
}
