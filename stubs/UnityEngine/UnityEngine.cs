// Stands in for the Unity engine, which does not run here: only what the scripts and the host
// example call, with the frame loop that calls the scripts. No rendering, no collision detection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString () => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion {
		N.Quaternion q;
		Quaternion (N.Quaternion q) { this.q = q; }
		public static Quaternion identity => new Quaternion(N.Quaternion.Identity);
		// Degrees from 0 to 360, applied in Unity's order: z, then x, then y.
		public Vector3 eulerAngles {
			get {
				return new Vector3(Degrees(MathF.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1))),
					Degrees(MathF.Atan2(2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y))),
					Degrees(MathF.Atan2(2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z))));
			}
			set {
				float r = MathF.PI / 180;
				q = N.Quaternion.CreateFromYawPitchRoll(value.y * r, value.x * r, value.z * r);
			}
		}
		static float Degrees (float radians) => (radians * 180 / MathF.PI + 360) % 360;
		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
		public static Vector3 operator * (Quaternion a, Vector3 v) {
			N.Vector3 r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), a.q);
			return new Vector3(r.X, r.Y, r.Z);
		}
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf {
		public static float Clamp (float value, float min, float max) => Math.Clamp(value, min, max);
		public static float Sin (float f) => MathF.Sin(f);
	}

	public static class Random {
		public static int Range (int min, int max) => System.Random.Shared.Next(min, max);
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Input {
		// Axis and button values that the host sets, standing in for the joysticks.
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		/// <summary>
		/// An axis that was never set reads as 0 here, where Unity throws for an axis that is not
		/// set up in its input settings.
		/// </summary>
		public static float GetAxis (string axisName) => axes.GetValueOrDefault(axisName);
		public static bool GetButton (string buttonName) => GetAxis(buttonName) != 0;
	}

	public static class Screen {
		/// <summary>
		/// These are fixed values here, while Unity reports the size of the player's window.
		/// </summary>
		public static int width = 800, height = 600;
	}

	public static class Application {
		/// <summary>
		/// Here this only raises the flag that the host loop and Example.Play check, while Unity
		/// ends the application.
		/// </summary>
		public static void Quit () { Engine.quit = true; }
	}

	public static class Debug {
		public static void Log (object message) { Console.Error.WriteLine(message); }
	}

	public static class GUI {
		// What the current frame drew, for the host to show.
		public static List<(Rect, string)> boxes = new List<(Rect, string)>();
		public static void Box (Rect position, string text) { boxes.Add((position, text)); }
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu (string menuName) { }
	}

	public record WaitForSeconds (float seconds);

	public record Collision (GameObject gameObject);

	public class Object {
		public virtual string name { get; set; }
		/// <summary>
		/// This only tests for null, while Unity's operator also gives false for an object that has
		/// been destroyed.
		/// </summary>
		public static implicit operator bool (Object o) => o is not null;
		// A running copy of a prefab GameObject, with its tag and components.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject g = (GameObject)original;
			GameObject copy = new GameObject(g.name + "(Clone)") { tag = g.tag };
			foreach (Component c in g.parts.Where(c => c is not Transform))
				copy.Add((Component)c.MemberwiseClone());
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
		public static void Destroy (Object obj, float t = 0) { Engine.dying.Add(((GameObject)obj, Time.time + t)); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public override string name => gameObject.name;
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.Get<Rigidbody>();
		public AudioSource audio => gameObject.Get<AudioSource>();
		public Component GetComponent (string type) => gameObject.GetComponent(type);
	}

	public class MonoBehaviour : Component {
		internal bool started;
		/// <summary>
		/// Every yield must be a WaitForSeconds: a yield of null throws here, while Unity resumes
		/// the routine on the next frame.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) { Engine.Resume(routine); }
	}

	public class GameObject : Object {
		public string tag;
		public Transform transform;
		internal List<Component> parts = new List<Component>();
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public Animation animation => Get<Animation>();
		internal T Get<T> () => parts.OfType<T>().FirstOrDefault();
		public Component GetComponent (string type) => parts.Find(c => c.GetType().Name == type);
		public T AddComponent<T> () where T : Component, new() => (T)Add(new T());
		internal Component Add (Component c) {
			c.gameObject = this;
			parts.Add(c);
			return c;
		}
		public static GameObject Find (string name) => Engine.objects.Find(g => g.name == name);
		/// <summary>
		/// A tag that no object holds gives null, as in Unity. A tag that is not defined also gives
		/// null here, where Unity throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) => Engine.objects.Find(g => g.tag == tag);
	}

	public class Transform : Component {
		public Vector3 position;
		internal Quaternion rotation = Quaternion.identity;
		public Vector3 localEulerAngles { get => rotation.eulerAngles; set => rotation.eulerAngles = value; }
		public void Rotate (float xAngle, float yAngle, float zAngle) {
			Quaternion q = Quaternion.identity;
			q.eulerAngles = new Vector3(xAngle, yAngle, zAngle);
			rotation *= q;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool freezeRotation;
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
	}

	public class AudioSource : Component {
		public void Play () { Debug.Log(name + " plays its sound"); }
	}

	public class Animation : Component {
		public void Play (string animation) { Debug.Log(name + " plays " + animation); }
	}

	// The engine's part, which the host calls: the scene, its frames and its collisions.
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static List<(GameObject, float)> dying = new List<(GameObject, float)>();
		static List<(IEnumerator, float)> waiting = new List<(IEnumerator, float)>();
		static int frames;

		public static void Load () {
			objects.Clear();
			dying.Clear();
			waiting.Clear();
			Input.axes.Clear();
			GUI.boxes.Clear();
			frames = 0;
			Time.time = 0;
			quit = false;
		}
		// A template outside the scene, which runs nothing until it is instantiated.
		public static GameObject Prefab (string name, string tag) {
			GameObject g = new GameObject(name) { tag = tag };
			objects.Remove(g);
			return g;
		}
		internal static void Resume (IEnumerator routine) {
			if (routine.MoveNext())
				waiting.Add((routine, Time.time + ((WaitForSeconds)routine.Current).seconds));
		}
		// Plays one frame of fixedDeltaTime.
		public static void Frame () {
			StartNew();
			Call("FixedUpdate");
			foreach (Rigidbody r in All<Rigidbody>())
				r.transform.position += r.velocity * Time.fixedDeltaTime;
			Call("Update");
			List<(IEnumerator, float)> due = waiting.FindAll(w => Time.time >= w.Item2);
			waiting.RemoveAll(due.Contains);
			foreach ((IEnumerator routine, float _) in due)
				Resume(routine);
			GUI.boxes.Clear();
			Call("OnGUI");
			objects.RemoveAll(g => dying.Exists(d => d.Item1 == g && Time.time >= d.Item2));
			dying.RemoveAll(d => Time.time >= d.Item2);
			Time.time = ++frames * Time.fixedDeltaTime;
		}
		// What the host's physics sends when obj runs into other.
		public static void Collide (GameObject obj, GameObject other) {
			StartNew();
			foreach (MonoBehaviour b in obj.parts.OfType<MonoBehaviour>().ToList())
				Send(b, "OnCollisionEnter", new Collision(other));
		}
		// Each script's Start runs once, before anything else is sent to it.
		static void StartNew () {
			foreach (MonoBehaviour b in All<MonoBehaviour>().Where(b => !b.started)) {
				b.started = true;
				Send(b, "Start");
			}
		}
		static List<T> All<T> () => objects.SelectMany(g => g.parts.OfType<T>()).ToList();
		static void Call (string method) {
			foreach (MonoBehaviour b in All<MonoBehaviour>().Where(b => b.started))
				Send(b, method);
		}
		static void Send (MonoBehaviour b, string method, params object[] args) {
			b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
		}
	}
}
