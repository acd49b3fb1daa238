/*
 * Drives the scripts through the Scene's typed commands and checks the effects on transforms,
 * rigidbodies, stored values and printed lines. Each test gets a new instance, whose constructor
 * clears the stored values and the shark script's started flag before building the scene, because
 * those statics outlive any one scene. All console output goes into one writer. Run empties that
 * writer, runs the commands and returns only what they printed, so each check sees the sounds, ads
 * and screen lines of just those steps.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts keep state in statics, as the engine lets them, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests {
	StringWriter output = new StringWriter ();
	Scene scene;

	// A fresh start of the game: nothing stored, no round started.
	public GameTests () {
		PlayerPrefs.DeleteAll ();
		rotateMe.gameStarted = false;
		Console.SetOut (output);
		scene = new Scene ();
	}

	string Run (params string[] commands) {
		output.GetStringBuilder ().Clear ();
		foreach (string command in commands) {
			scene.Command (command);
		}
		return output.ToString ();
	}

	Rigidbody Body (string name) {
		return scene.Find (name).GetComponent<Rigidbody> ();
	}

	float BoatTilt () {
		return scene.Find ("fishing_boat").transform.rotation.eulerAngles.x;
	}

	static int Count (string text, string part) {
		// Splitting on part gives one more piece than the number of times part occurs. For
		// example, "a x b x" split on "x" gives 3 pieces, so 2 occurrences.
		return text.Split (part).Length - 1;
	}

	[Fact]
	public void BoatRocksAndAHitStopsTheRockingForMaxTime () {
		Run ("wait 1");
		float one = BoatTilt ();
		Run ("wait 1");
		float two = BoatTilt ();
		Run ("wait 1");
		Assert.True (0 < one && one < two && BoatTilt () < two);

		Run ("hit shark fishing_boat");
		Assert.True (Body ("fishing_boat").isKinematic);
		// A hit before Jump leaves the boat kinematic. After Jump, the same hit makes it movable
		// and stops its tilt.
		Run ("key Jump", "hit shark fishing_boat");
		float hit = BoatTilt ();
		Assert.False (Body ("fishing_boat").isKinematic);
		// The two waits are 114 and 12 frames, so the stop is checked just before and just after
		// about two seconds.
		Run ("wait 1.9");
		Assert.Equal (hit, BoatTilt ());
		Run ("wait 0.2");
		Assert.True (Body ("fishing_boat").isKinematic);
		Assert.NotEqual (hit, BoatTilt ());
	}

	[Fact]
	public void SharkCirclesJumpsAndFreezesOnItsSecondContactWithTheFloor () {
		Run ("wait 1");
		Vector3 p = scene.Find ("shark").transform.position;
		// After 60 frames the shark has gone 20 degrees (pi/9) around the origin on its radius of
		// 5, starting from (5, 0, 0).
		Assert.Equal (5 * Math.Cos (Math.PI / 9), p.x, 3);
		Assert.Equal (-5 * Math.Sin (Math.PI / 9), p.z, 3);

		Run ("key Jump");
		Rigidbody body = Body ("shark");
		Collider collider = scene.Find ("shark").collider;
		// At x = 5 cos 20°, which is about 4.698, the expected sideways push is about -9.397.
		Assert.Equal (-10 * scene.Find ("shark").transform.position.x / 5, body.force.x, 3);
		Assert.Equal (10, body.force.y);
		Assert.Equal (0, body.force.z);
		Assert.True (body.useGravity && !body.isKinematic && collider.enabled);

		Run ("hit shark SeaFloor");
		Assert.True (collider.enabled);
		// Leaving the boat between the two floor contacts plays the hit sound. The second floor
		// contact then freezes the shark and turns off its collider.
		Assert.Contains ("sound: hitboat", Run ("leave shark fishing_boat"));
		Run ("hit shark SeaFloor");
		Assert.True (!body.useGravity && body.isKinematic && !collider.enabled);
	}

	[Fact]
	public void JumpButtonOrKeyStartsTheClockBesideTheRecord () {
		PlayerPrefs.SetInt ("secPlayedRecord", 5);
		PlayerPrefs.SetInt ("minPlayedRecord", 2);
		string shown = Run ("click Jump");
		Assert.Contains ("Elapsed time: 0:00", shown);
		Assert.Contains ("Record: 2:05", shown);
		Assert.True (scene.Find ("shark").collider.enabled);
		// A wait of 60 is 3600 frames. Seconds always show as two digits, so 67 seconds reads
		// 1:07.
		Assert.Contains ("Elapsed time: 1:00", Run ("wait 60"));
		Assert.Contains ("Elapsed time: 1:07", Run ("wait 7"));
		// The reload happens at the end of its frame. The next Jump then starts the clock again
		// from zero.
		Assert.Contains ("Elapsed time: 0:07", Run ("click Reload", "key Jump", "wait 7"));
	}

	[Fact]
	public void CapsizedBoatWinsWithTheRecordSoundOnce () {
		// This reads output from before any Run, which holds what the constructor's Start printed.
		Assert.Contains ("sound: rainSound", output.ToString ());
		string shown = Run ("click Jump", "wait 1", "turn fishing_boat 0 0 180", "wait 1");
		Assert.Contains ("WINNER NEW RECORD!", shown);
		Assert.Equal (1, Count (shown, "sound: winRecordSound"));
	}

	[Fact]
	public void ReloadAfterAWinKeepsTheRecordAndRestClearsIt () {
		// The clock stands at 1:07 when the boat is turned over, so that time becomes the record
		// that the reload keeps.
		string shown = Run ("click Jump", "wait 67", "turn fishing_boat 90 0 0", "wait 0.1", "click Reload");
		Assert.Contains ("ad: ", shown);
		Assert.Contains ("sound: rainSound", shown);
		Assert.False (reportMe.isWinning || rotateMe.gameStarted);
		Assert.Contains ("Record: 1:07", Run ("wait 0.1"));
		Run ("click Rest");
		Assert.Equal (0, PlayerPrefs.GetInt ("secPlayedRecord") + PlayerPrefs.GetInt ("minPlayedRecord"));
	}

	[Fact]
	public void BoatColliderFollowsTheBoatAndLogsTheFloor () {
		scene.Find ("boatCollider").GetComponent<BoatCollider> ().deltaY = 2;
		// The expected height is the boat's y of 2 plus the deltaY of 2.
		Run ("move fishing_boat 1 2 3", "wait 0.1");
		Vector3 p = scene.Find ("boatCollider").transform.position;
		Assert.Equal ((1f, 4f, 3f), (p.x, p.y, p.z));
		Assert.Contains ("boat collider: boatCollider OnCollisionEnter with: SeaFloor", Run ("hit boatCollider SeaFloor"));
	}

	[Fact]
	public void AdButtonShowsAnAdAndLogsTheResult () {
		string shown = Run ("click Show Ad");
		Assert.Contains ("[Show Ad]", shown);
		Assert.Contains ("ad: ", shown);
		Assert.Contains ("Skipped", shown);
	}

	[Fact]
	public void WinWindowIsExclusiveAndReadsJustBelow360AsNearZero () {
		// The shark's hit stops the rocking, so the angles stay as turned.
		Run ("key Jump", "hit shark fishing_boat");
		foreach (string angles in new[] { "0 0 80", "0 0 100", "0 0 165" }) {
			// A wait of 0.02 is 1.2 frames, which rounds to one frame.
			Assert.DoesNotContain ("WINNER", Run ("turn fishing_boat " + angles, "wait 0.02"));
		}
		// With z at 180, an x of 355 comes back from eulerAngles as 355, that is, 5 below zero.
		Assert.Contains ("WINNER", Run ("turn fishing_boat 355 0 180", "wait 0.02"));
	}

	[Fact]
	public void KeyboardJumpWaitsHalfASecondAndNeedsTheWaterLineAndNoWin () {
		Rigidbody body = Body ("shark");
		// The second key comes 0.3 s after the first and adds no push. The third key, at 0.6 s,
		// adds one push.
		Run ("key Jump", "wait 0.3", "key Jump");
		Assert.Equal (10, body.force.y);
		Run ("wait 0.3", "key Jump");
		Assert.Equal (20, body.force.y);
		Run ("move shark 5 1 0", "wait 1", "key Jump");
		// A shark raised to y 1, or a boat turned over, keeps the push at 20.
		Run ("move shark 5 0 0", "turn fishing_boat 0 0 180", "wait 1", "key Jump");
		Assert.Equal (20, body.force.y);
	}

	[Fact]
	public void RecordStaysAfterReloadWithoutAWinOrAfterASlowerWin () {
		Run ("click Jump", "wait 2", "click Reload");
		Assert.Equal (0, PlayerPrefs.GetInt ("secPlayedRecord"));
		PlayerPrefs.SetInt ("secPlayedRecord", 1);
		// This win takes 2 s, which is slower than the stored 1 s, so the record stays at 1.
		string shown = Run ("click Jump", "wait 2", "turn fishing_boat 0 0 180", "wait 0.1", "click Reload");
		Assert.Contains ("WINNER!!!", shown);
		Assert.Contains ("sound: winSound", shown);
		Assert.Equal (1, PlayerPrefs.GetInt ("secPlayedRecord"));
	}
}
