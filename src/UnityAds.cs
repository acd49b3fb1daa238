/*
 * Starts Unity Ads on wake where the platform supports it, and draws a large white button that
 * shows an ad when clicked.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour 
{
	public GUIStyle labelStyle;

	void Awake() {
		if (Advertisement.isSupported) {
			Advertisement.allowPrecache = true;
			Advertisement.Initialize ("YOUR_GAME_ID", false);
		} else {
			Debug.Log("Platform not supported");
		}
	}

	void OnGUI() 
	{
		labelStyle = new GUIStyle("label");
		labelStyle.fontSize = 60;
		labelStyle.normal.textColor = Color.white;
		// The label only reflects readiness; a click calls Show whether or not an ad is ready.
		if (GUI.Button (new Rect(10,100,150,50), Advertisement.isReady() ? "Show Ad" : "Waiting...", labelStyle)) {
			var options = new ShowOptions{ pause = true, resultCallback = result => { Debug.Log (result.ToString()); } };
			Advertisement.Show (null, options);
		}
	}
}
