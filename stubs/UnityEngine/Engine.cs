// Stand-in for the game engine, which no registry serves: only the members that the scripts and the start
// call. There is no renderer, sound device or physics world; the start (example/) does the engine's part.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x; this.y = y; this.z = z;
		}

		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 left { get { return new Vector3 (-1, 0, 0); } }

		public Vector3 normalized { get {
			float length = (float) Math.Sqrt (x * x + y * y + z * z);
			return length > 1e-5f ? this * (1 / length) : new Vector3 ();
		} }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x; this.y = y; this.z = z; this.w = w;
		}

		/// <summary>
		/// This is internal here, whereas Unity's AngleAxis is public.
		/// </summary>
		internal static Quaternion AngleAxis (float angle, Vector3 axis) {
			Vector3 n = axis.normalized * (float) Math.Sin (angle * Math.PI / 360);
			return new Quaternion (n.x, n.y, n.z, (float) Math.Cos (angle * Math.PI / 360));
		}

		// Turns about Z, then X, then Y, as the engine does.
		public static Quaternion Euler (float x, float y, float z) {
			return AngleAxis (y, Vector3.up) * AngleAxis (x, Vector3.right) * AngleAxis (z, new Vector3 (0, 0, 1));
		}

		// The angles of Euler, each in 0 to 360, x within 90 either side of 0.
		public Vector3 eulerAngles { get {
			double m12 = 2 * (y * z - w * x), ax = Math.Asin (Math.Clamp (-m12, -1, 1)), ay, az = 0;
			if (Math.Abs (m12) < 0.99999) {
				ay = Math.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				az = Math.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
			} else {
				ay = Math.Atan2 (-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
			}
			return new Vector3 (Degrees (ax), Degrees (ay), Degrees (az));
		} }

		static float Degrees (double radians) {
			return (float) ((radians * 180 / Math.PI + 360) % 360);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion (v.x, v.y, v.z, 0) * new Quaternion (-q.x, -q.y, -q.z, q.w);
			return new Vector3 (r.x, r.y, r.z);
		}
	}

	public struct Matrix4x4 {
		internal Quaternion rotation;
		internal Vector3 position;

		public Vector3 MultiplyPoint3x4 (Vector3 point) {
			return rotation * point + position;
		}
	}

	public class GameObject {
		public string name;
		public Transform transform;
		public List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
		}

		public Collider collider { get { return GetComponent<Collider> (); } }

		public T GetComponent<T> () where T : Component {
			return (T) components.Find (c => c is T);
		}

		/// <summary>
		/// No Awake runs here, whereas Unity runs a new script's Awake during AddComponent. The
		/// start sends Awake itself once the scene is built.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}
	}

	public class Component {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component {
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = new Quaternion (0, 0, 0, 1);

		public Matrix4x4 localToWorldMatrix { get { return new Matrix4x4 { rotation = rotation, position = position }; } }

		// Turns the object about its own axes.
		public void Rotate (Vector3 eulers) {
			rotation = rotation * Quaternion.Euler (eulers.x, eulers.y, eulers.z);
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle) {
			Quaternion turn = Quaternion.AngleAxis (angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		// Points the object's z axis at the point, keeping its top up.
		public void LookAt (Vector3 worldPosition) {
			Vector3 f = (worldPosition - position).normalized;
			rotation = Quaternion.Euler ((float) (-Math.Asin (f.y) * 180 / Math.PI), (float) (Math.Atan2 (f.x, f.z) * 180 / Math.PI), 0);
		}

		public Vector3 InverseTransformPoint (Vector3 position) {
			return new Quaternion (-rotation.x, -rotation.y, -rotation.z, rotation.w) * (position - this.position);
		}
	}

	// There is no physics world: AddForce only sums the pushes in force.
	public class Rigidbody : Component {
		public bool useGravity = true;
		public bool isKinematic;
		public Vector3 force;

		public void AddForce (float x, float y, float z) {
			force = force + new Vector3 (x, y, z);
		}
	}

	public struct Bounds {
		public Vector3 extents;
	}

	public class Collider : Component {
		public bool enabled = true;
		public Bounds bounds;
	}

	public class CapsuleCollider : Collider {
	}

	public class Collision {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
	}

	// There is no sound device: a clip plays by printing its name.
	public class AudioSource : Component {
		public void PlayOneShot (AudioClip clip) {
			Console.WriteLine ("sound: " + clip.name);
		}
	}

	public class AudioClip {
		public string name;
	}

	public class Texture {
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r; this.g = g; this.b = b; this.a = a;
		}

		public static Color white { get { return new Color (1, 1, 1, 1); } }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x; this.y = y; this.width = width; this.height = height;
		}
	}

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState ();

		public GUIStyle (string styleName) {
		}
	}

	// Nothing is drawn: the start reads the texts of this frame in drawn and sets the button clicked in it.
	public static class GUI {
		public static List<string> drawn = new List<string> ();
		public static string clicked;

		/// <summary>
		/// A button counts as clicked by its text alone, and position and style are ignored. Unity
		/// instead tests the click against the rectangle.
		/// </summary>
		public static bool Button (Rect position, string text, GUIStyle style) {
			drawn.Add ("[" + text + "]");
			return text == clicked;
		}

		public static void Label (Rect position, string text, GUIStyle style) {
			drawn.Add (text);
		}
	}

	public static class Screen {
		/// <summary>
		/// These sizes are fixed here, whereas in Unity they give the current size of the game
		/// window.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	// The start sets the button released in this frame.
	public static class Input {
		public static string buttonUp;

		public static bool GetButtonUp (string buttonName) {
			return buttonName == buttonUp;
		}
	}

	// The start moves time on each frame.
	public static class Time {
		public static float time;
		public static float deltaTime;
	}

	public static class Random {
		static System.Random source = new System.Random ();

		public static float Range (float min, float max) {
			// This never returns max, because NextDouble stays below 1, whereas Unity's float
			// Range can return max.
			return min + (float) source.NextDouble () * (max - min);
		}
	}

	public static class Mathf {
		public static int RoundToInt (float f) {
			return (int) Math.Round (f);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	// Kept for the run only.
	public static class PlayerPrefs {
		static Dictionary<string, int> values = new Dictionary<string, int> ();

		public static int GetInt (string key) {
			return values.TryGetValue (key, out int value) ? value : 0;
		}

		public static void SetInt (string key, int value) {
			values[key] = value;
		}

		public static void DeleteAll () {
			values.Clear ();
		}
	}

	// The start loads the level asked for at the end of the frame.
	public static class Application {
		public static int levelToLoad = -1;

		public static void LoadLevel (int index) {
			levelToLoad = index;
		}
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin; this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Vector3 normal;
	}

	// There is no physics world: a ray hits nothing.
	public static class Physics {
		public static bool Raycast (Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit ();
			return false;
		}
	}
}
