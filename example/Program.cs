// The start: does the engine's part for the scripts in src/. It builds the scene as the engine would load it,
// runs the frames, and reads the player's input and physics' part as typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Holds every object of the level in the order added, which is also the order in which scripts get
/// each message. The frames counter is not reset by Load, so Time.time keeps rising across reloads.
/// </summary>
public class Scene {
	public List<GameObject> objects = new List<GameObject> ();
	private int frames = 0;

	public Scene () {
		Load ();
	}

	/// <summary>
	/// Rebuilds the level and sets the scripts' references and clips first. Only then does it send
	/// Awake to every object and afterwards Start to every object, so each script sees its
	/// references and every Awake runs before any Start.
	/// </summary>
	void Load () {
		objects.Clear ();
		GameObject boat = Add ("fishing_boat");
		boat.AddComponent<Rigidbody> ();
		boat.AddComponent<Collider> ();
		boat.AddComponent<AudioSource> ();
		boat.AddComponent<rockme> ().speed = 10;
		reportMe report = boat.AddComponent<reportMe> ();

		GameObject shark = Add ("shark");
		shark.transform.position = new Vector3 (5, 0, 0);
		Rigidbody body = shark.AddComponent<Rigidbody> ();
		body.useGravity = false;
		body.isKinematic = true;
		shark.AddComponent<CapsuleCollider> ();
		shark.AddComponent<AudioSource> ();
		rotateMe rotate = shark.AddComponent<rotateMe> ();

		Add ("SeaFloor").AddComponent<Collider> ();
		GameObject follower = Add ("boatCollider");
		follower.AddComponent<Collider> ();
		follower.AddComponent<BoatCollider> ().boat = boat.transform;
		Add ("ads").AddComponent<UnityAds> ();

		rotate.boatTransform = boat.transform;
		rotate.splash = Clip ("splash");
		rotate.hitboat = Clip ("hitboat");
		report.sharkTransform = shark.transform;
		report.winSound = Clip ("winSound");
		report.winRecordSound = Clip ("winRecordSound");
		report.rainSound = Clip ("rainSound");
		Call ("Awake");
		Call ("Start");
	}

	GameObject Add (string name) {
		GameObject added = new GameObject (name);
		objects.Add (added);
		return added;
	}

	// A blank placeholder that carries a name.
	static AudioClip Clip (string name) {
		return new AudioClip { name = name };
	}

	public GameObject Find (string name) {
		// Returns the first object with that name, or null after printing a note. Touch and move
		// do nothing for null.
		GameObject found = objects.Find (o => o.name == name);
		if (found == null) {
			Console.WriteLine ("no object named " + name);
		}
		return found;
	}

	void Call (string method, params object[] args) {
		foreach (GameObject o in objects) {
			Send (o, method, args);
		}
	}

	void Send (GameObject o, string method, params object[] args) {
		foreach (Component c in o.components) {
			if (c is MonoBehaviour) {
				// Looks up the method by name, public or not. A script without that method is
				// skipped, and components that are not scripts get no messages.
				c.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (c, args);
			}
		}
	}

	/// <summary>
	/// Runs one frame at a fixed 60 per second; the third frame, for example, sets Time.time to
	/// 0.05. The click and key last for this frame only, and drawn ends up holding just this
	/// frame's texts. A level asked for is loaded only after both Update and OnGUI have run.
	/// </summary>
	void Frame (string click, string key) {
		Time.deltaTime = 1f / 60;
		Time.time = ++frames / 60f;
		GUI.clicked = click;
		Input.buttonUp = key;
		GUI.drawn.Clear ();
		Call ("Update");
		Call ("OnGUI");
		GUI.clicked = null;
		Input.buttonUp = null;
		if (Application.levelToLoad >= 0) {
			Application.levelToLoad = -1;
			Load ();
		}
	}

	// Physics' part: a contact counts only while both objects have an enabled collider.
	void Touch (string method, GameObject a, GameObject b) {
		if (a != null && b != null && a.collider != null && a.collider.enabled && b.collider != null && b.collider.enabled) {
			Send (a, method, new Collision { gameObject = b });
			Send (b, method, new Collision { gameObject = a });
		}
	}

	static float Number (string text) {
		return float.Parse (text, CultureInfo.InvariantCulture);
	}

	public void Command (string line) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		// Takes everything after the command word, keeping inner spaces: "click Show Ad" gives
		// "Show Ad".
		string rest = line.Trim ().Substring (words[0].Length).Trim ();
		switch (words[0]) {
		case "wait":
			// Converts seconds to frames with rounding: wait 1.9 runs 114 frames, wait 0.02 runs
			// 1, and wait 0 runs none.
			for (int i = Mathf.RoundToInt (Number (words[1]) * 60); i > 0; i--) {
				Frame (null, null);
			}
			break;
		case "click":
			Frame (rest, null);
			break;
		case "key":
			Frame (null, rest);
			break;
		case "hit":
		case "leave":
			Touch (words[0] == "hit" ? "OnCollisionEnter" : "OnCollisionExit", Find (words[1]), Find (words[2]));
			break;
		case "turn":
		case "move":
			GameObject moved = Find (words[1]);
			// The numbers are parsed before the object is checked, so a bad number fails even when
			// the name is not found.
			Vector3 v = new Vector3 (Number (words[2]), Number (words[3]), Number (words[4]));
			if (moved != null && words[0] == "turn") {
				moved.transform.rotation = Quaternion.Euler (v.x, v.y, v.z);
			} else if (moved != null) {
				moved.transform.position = v;
			}
			break;
		default:
			Console.WriteLine ("unknown command: " + words[0]);
			return;
		}
		// The hit, leave, turn and move commands run no frame, so for them this shows the texts of
		// the last frame that ran.
		Console.WriteLine ("screen: " + string.Join (" | ", GUI.drawn));
	}

	static void Main () {
		Scene scene = new Scene ();
		for (string line; (line = Console.ReadLine ()) != null;) {
			try {
				scene.Command (line);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine ("cannot read: " + line);
			}
		}
	}
}
