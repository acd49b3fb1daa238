/*
 * Controls the shark. It orbits the boat, leaps toward it on Jump, and lands back under scripted
 * control. Physics and the capsule collider are switched on only for a leap. A second contact that
 * lands on SeaFloor turns them off again. The first leap starts a clock that runs until reportMe
 * sets isWinning. The minutes and seconds are published through static fields for reportMe's win
 * message. The GUI also shows the PlayerPrefs record. Reload optionally shows an ad, saves a
 * better winning time, resets the shared flags and reloads scene 0. Rest zeroes the stored record.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class rotateMe : MonoBehaviour {
	public float shark_force = 10.0f;

	public Transform boatTransform;

	private float DesiredMoonDistance = 0.0f;
	public Transform target;
	public float RotationSpeed = 100;
	public float OrbitSpeed = 50;

	private float fireRate = 0.5f;
	private bool canJump = true;
	public Texture btnTexture;

	public float sharkGroundY = 0.0f;
	public int collidingEnterCounter = 0;
	public int collidingExitCounter = 0;

	private bool isAlreadyEnteredColl = false;
	private bool isExitedEnteredColl = false;

	private float nextFire = 0.0f; 

	private float buttonPressTime = 0.0f;
	/// <summary>
	/// Shared with reportMe, which clears it after playing the win sound; the clock runs only while
	/// it is set and no win is recorded.
	/// </summary>
	public static bool gameStarted = false;
	private float timeSince = 0.0f;
	public GUIStyle style;
	public GUIStyle labelStyle;

	private bool isPlayButton = false;

	private int secPassed = 0;
	private int minPassed = 0;
	private int hrPassed = 0;

	public static int secPassedStatic = 0;
	public static int minPassedStatic = 0;

	private int secPlayedRecord = 0; 
	private int minPlayedRecord = 0;

	public AudioClip splash;
	public AudioClip hitboat;


	void Awake(){
		// The collider stays off until the first leap, so no collisions register while the shark
		// orbits.
		GetComponent<CapsuleCollider> ().enabled = false;
		reportMe rtMe = boatTransform.gameObject.GetComponent<reportMe>(); 



	



	/*play ad */
		if (Advertisement.isSupported) {
			Advertisement.allowPrecache = true;
			Advertisement.Initialize ("YOUR_GAME_ID", false);
		} else {
			Debug.Log("Platform not supported");
		}
		


	}



	// Use this for initialization
	void Start () {

		 secPlayedRecord =  PlayerPrefs.GetInt("secPlayedRecord");
		minPlayedRecord =  PlayerPrefs.GetInt("minPlayedRecord");
	
	}


	void Update () {
	
		// Orbits the boat at 20 degrees per second about the world up axis, including mid-leap.
		transform.RotateAround (boatTransform.position, Vector3.up, 20 * Time.deltaTime);

		// A leap is allowed only near the surface (y at most 0.1) and before a win.
		if (transform.position.y > 0.1 || reportMe.isWinning) {
			canJump = false;
		}else{
			canJump = true;
		}


		// nextFire limits the keyboard path to one leap per fireRate (0.5 s); the on-screen button
		// has no such limit.
		if (Input.GetButtonUp ("Jump") && Time.time > nextFire && canJump) {
			nextFire = Time.time + fireRate;
			// Only the first leap starts the clock; later leaps leave buttonPressTime alone.
			if (!gameStarted) {
				buttonPressTime = Time.time;
				gameStarted = true;
			}
		

			
			Vector3 v = boatTransform.transform.position - transform.position;
			
			
			v = v.normalized;
			
			
			// Only the x part of the direction to the boat is used, plus a fixed upward push; z
			// gets no force. Example: with the boat straight along +x, v = (1, 0, 0) and the
			// default shark_force of 10 gives (10, 10, 0).
			GetComponent<Rigidbody>().AddForce(v.x*shark_force,shark_force,0.0f);
			
			// Physics must be on for the force to move the body, and the collider on so the
			// SeaFloor landing is seen.
			GetComponent<Rigidbody>().useGravity = true;
			GetComponent<Rigidbody>().isKinematic = false; 
			
			GetComponent<CapsuleCollider> ().enabled = true;

			if (isPlayButton) {
				Debug.Log ("play butrton Called");
			}
		}



	}

	void OnGUI() 
	{
		style = new GUIStyle ("button");
		style.fontSize = 50;

		
		if (GUI.Button (new Rect (Screen.width - 320, Screen.height - 120, 320, 120), "Jump", style)) {
			isPlayButton = true;
		
			if (canJump) {
			
				if (!gameStarted) {
					buttonPressTime = Time.time;
					gameStarted = true;
				}
				
				
				Vector3 v = boatTransform.transform.position - transform.position;
				
				
				v = v.normalized;


				GetComponent<Rigidbody>().AddForce(v.x*shark_force,shark_force,0.0f);

				GetComponent<Rigidbody>().useGravity = true;
				GetComponent<Rigidbody>().isKinematic = false; 
				

				GetComponent<CapsuleCollider> ().enabled = true;
			}



	

	

			
		}

		if (gameStarted && !reportMe.isWinning) {
			timeSince = Time.time - buttonPressTime;

			// Gives seconds within the current minute. Example: at 67.4 s with minPassed 1,
			// RoundToInt gives 67, so secPassed is 7. minPassed advances only when secPassed comes
			// out at exactly 60.
			secPassed = Mathf.RoundToInt(timeSince) -(minPassed * 60); 


			if (secPassed == 60) {
				minPassed++;
				secPassed = 0;
			}

		} else {
			// Only timeSince is reset; secPassed and minPassed keep their values, so the final
			// time stays on screen after a win.
			timeSince = 0;		
		}
		

		labelStyle = new GUIStyle ("label");
		labelStyle.fontSize = 50;
		labelStyle.normal.textColor = Color.white;

		// Pads single digit seconds with a zero, for example 1:07.
		if (secPassed < 10) {
		
			GUI.Label (new Rect (10, 10, 600, 100), "Elapsed time: " + minPassed + ":0" + secPassed, labelStyle);
		} else {
		
			GUI.Label (new Rect (10, 10, 600, 100), "Elapsed time: " + minPassed + ":" + secPassed, labelStyle);
		}

		// Re-read on every pass so that a saved or cleared record shows at once.
		secPlayedRecord =  PlayerPrefs.GetInt("secPlayedRecord");
		minPlayedRecord =  PlayerPrefs.GetInt("minPlayedRecord");

		if (secPlayedRecord < 10) {
			
			GUI.Label (new Rect (560, 10, 500, 100), "Record: " + minPlayedRecord + ":0" + secPlayedRecord, labelStyle);
		} else {
			
			GUI.Label (new Rect (560, 10, 500, 100), "Record: " + minPlayedRecord + ":" + secPlayedRecord, labelStyle);
		}

		// Published for reportMe, which compares them with the stored record when it shows the
		// win.
		secPassedStatic = secPassed;
		minPassedStatic = minPassed;


		if (GUI.Button (new Rect (0, Screen.height - 120, 320, 120), "Reload", style)) {

			// The ad is shown only if ready; the reload below goes ahead either way.
			if (Advertisement.isReady ()) {
				var options = new ShowOptions{ pause = true, resultCallback = result => { Debug.Log (result.ToString()); } };
				Advertisement.Show (null, options);
			}

			int secPassedNew = secPassedStatic;
			int minPassedNew = minPassedStatic;
			int totalSecPassed = secPassedNew +  (minPassedNew*60);  

			secPlayedRecord =  PlayerPrefs.GetInt("secPlayedRecord");
			minPlayedRecord =  PlayerPrefs.GetInt("minPlayedRecord");
			int totalSecPassedRecord = secPlayedRecord +  (minPlayedRecord*60);   


		

			// A stored 0 means no record yet. The time is saved only if the round was won, so a
			// mid-game Reload never stores one.
			if (totalSecPassed < totalSecPassedRecord || totalSecPassedRecord == 0) {

				if(reportMe.isWinning) { 
					PlayerPrefs.SetInt ("secPlayedRecord", secPassedNew);
					PlayerPrefs.SetInt ("minPlayedRecord", minPassedNew);
				}
			}


			// Both statics survive LoadLevel, so they are cleared before scene 0 is reloaded.
			reportMe.isWinning = false;

			gameStarted  = false;
			canJump = true;


			Application.LoadLevel (0);

		}

		if (GUI.Button (new Rect (Screen.width - 320, 1, 320, 120), "Rest", style)) {

			// Zeroes the record, which this class and reportMe both treat as no record.
			PlayerPrefs.SetInt("secPlayedRecord",0);
			PlayerPrefs.SetInt("minPlayedRecord",0);
		}	



	}



	void OnCollisionEnter(Collision col)
	{

		// Any contact arms isAlreadyEnteredColl. A SeaFloor contact while armed turns physics and
		// the collider off and disarms it, so a landing counts only from the second contact on.
		if (isAlreadyEnteredColl && col.gameObject.name == "SeaFloor") {



			
			GetComponent<CapsuleCollider> ().enabled = false;
			GetComponent<Rigidbody>().useGravity = false;
			GetComponent<Rigidbody>().isKinematic = true;
			isAlreadyEnteredColl = false;
		} else {
			isAlreadyEnteredColl = true;
		}
		transform.LookAt (boatTransform.position);   
	
	
	}

	void OnCollisionExit(Collision col)
	{
	
		// isExitedEnteredColl is never cleared, so after the first exit every later exit makes the
		// body non-kinematic.
		collidingExitCounter++;	

		if (isExitedEnteredColl) {
			GetComponent<Rigidbody>().isKinematic = false;
		} else {
			isExitedEnteredColl = true;
		}


		// Plays the hit sound when the shark separates from the boat.
		if (col.gameObject.name == "fishing_boat") {
			audio.PlayOneShot(hitboat);
		}
	}



}
