// Stand-in for the Unity engine: only the members that src/ calls, and the engine's part that the
// start and the tests drive (engine.frame), with no rendering, physics or sound.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

#pragma warning disable 660, 661
	public class Object {

		public string name;
		internal bool destroyed;
		internal static List<Object> doomed = new List<Object>();

		// Carried out at the end of the frame, as the engine does.
		public static void Destroy(Object obj){
			doomed.Add(obj);
		}

		internal virtual bool gone(){
			return destroyed;
		}

		// A destroyed object equals null.
		public static bool operator ==(Object a, Object b){
			bool x = (object)a == null || a.gone();
			bool y = (object)b == null || b.gone();
			if(x || y) return x && y;
			return (object)a == (object)b;
		}
		public static bool operator !=(Object a, Object b){
			return !(a == b);
		}
	}
#pragma warning restore 660, 661

	public class GameObject : Object {

		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();

		public Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		// A destroyed parent equals null, so parents are tested as plain references.
		public bool activeInHierarchy {
			get { return activeSelf && ((object)transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal override bool gone(){
			return destroyed || ((object)transform.parent != null && transform.parent.gameObject.gone());
		}

		public void SetActive(bool value){
			activeSelf = value;
		}

		public T GetComponent<T>() where T : Component {
			foreach(Component c in components)
				if(c is T t) return t;
			return null;
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		// Finds only objects that are not destroyed and are active in the hierarchy.
		public static GameObject Find(string name){
			foreach(GameObject g in all)
				if(g.name == name && g != null && g.activeInHierarchy) return g;
			return null;
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		internal override bool gone(){
			return destroyed || gameObject.gone();
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {

		private bool started;
		private MethodInfo update;

		// Start and Update are private in the scripts, so they are found by reflection, once.
		internal void run(){
			if(!started){
				started = true;
				update = find("Update");
				find("Start")?.Invoke(this, null);
			}
			update?.Invoke(this, null);
		}

		private MethodInfo find(string method){
			return GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Transform parent;
	}

	public class Renderer : Component {
		public Material material;
		// No copies are made here, so the shared material is the one set.
		public Material sharedMaterial { get { return material; } }
	}

	public class Material : Object {
		public Color color;
	}

	public class GUIText : Component {
		public string text = "";
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f){
			this.r = r; this.g = g; this.b = b; this.a = a;
		}

		public static Color operator *(Color c, float f){
			return new Color(c.r * f, c.g * f, c.b * f, c.a * f);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y){
			this.x = x; this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x; this.y = y; this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b){
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
	}

	public enum KeyCode { None, Return, Space }

	public static class Random {
		private static System.Random r = new System.Random();

		// The maximum is excluded, as in the engine's int overload.
		public static int Range(int min, int max){
			return r.Next(min, max);
		}
	}

	public static class Input {
		internal static KeyCode down;

		public static bool anyKeyDown { get { return down != KeyCode.None; } }

		public static bool GetKeyDown(KeyCode key){
			return key == down;
		}
	}

	public static class Time {
		public static float time { get; internal set; }
	}

	public static class Screen {
		public static int width { get; internal set; }
		public static int height { get; internal set; }

		public static void SetResolution(int width, int height, bool fullscreen){
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	public static class Application {
		public static bool has_quit { get; internal set; }

		public static void Quit(){
			has_quit = true;
		}
	}

	/// <summary>
	/// The engine's part: one frame step, and a fresh start for a new scene.
	/// </summary>
	public static class engine {

		// The key is down in this frame only; each behaviour whose object is active gets Start
		// once, then Update; the frame's Destroys are carried out at its end.
		public static void frame(float time, KeyCode key){
			Time.time = time;
			Input.down = key;
			foreach(GameObject g in GameObject.all.ToArray())
				foreach(Component c in g.components.ToArray())
					if(c is MonoBehaviour m && g != null && g.activeInHierarchy) m.run();
			foreach(Object o in Object.doomed)
				o.destroyed = true;
			Object.doomed.Clear();
		}

		public static void reset(){
			GameObject.all.Clear();
			Object.doomed.Clear();
			Time.time = 0f;
			Input.down = KeyCode.None;
			Screen.width = Screen.height = 0;
			AudioListener.volume = 1f;
			Application.has_quit = false;
		}
	}
}
