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

	[Fact]
	public void FirstFrameShowsTimeAndRecordAtZero () {
		string shown = Run ("wait 0.02");
		Assert.Contains ("Elapsed time: 0:00", shown);
		Assert.Contains ("Record: 0:00", shown);
	}
}
