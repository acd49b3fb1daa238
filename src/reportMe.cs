/*
 * Detects the win from this object's own tilt and draws the winning message. Each frame
 * calcRotation reads the Euler x and z angles and sets the static isWinning flag once the object
 * is tipped roughly 90, 180 or 270 degrees from level. Only Start and rotateMe's Reload button
 * clear that flag. While it is set, OnGUI compares the elapsed time that rotateMe publishes with
 * the record kept in PlayerPrefs, shows a new-record or plain win label, and plays the matching
 * sound once. rotateMe reads isWinning to stop jumping and to freeze its clock.
 */
using UnityEngine;

public class reportMe : MonoBehaviour {


	/// <summary>
	/// Static so rotateMe can read and reset it without a reference; once set it stays true across
	/// frames.
	/// </summary>
	public static bool isWinning = false;
	public GUIStyle style;
	private float timeSinceStarted;
	public Transform sharkTransform;

	public AudioClip winSound;
	public AudioClip winRecordSound;
	public AudioClip rainSound;

	void Awake(){
		 rotateMe rotme = sharkTransform.gameObject.GetComponent<rotateMe>();     
	}


	void Start () {
		// Start also clears isWinning, because a static keeps its value across a level reload.
		audio.PlayOneShot (rainSound);
		isWinning = false;
	}
	
	// Update is called once per frame
	void Update () {
			calcRotation();
	}

	/* check the verties posistion*/
	private void GetColliderVertexPositions (GameObject myObject) {
		Vector3[] vertices = new Vector3[8];
		
		Matrix4x4 localToWorld = myObject.transform.localToWorldMatrix;
		Quaternion rotation = myObject.transform.rotation;
		
		Vector3 extents = myObject.collider.bounds.extents;
		
		vertices[0] = localToWorld.MultiplyPoint3x4(extents);
		vertices[1] = localToWorld.MultiplyPoint3x4(new Vector3(-extents.x, extents.y, extents.z));
		vertices[2] = localToWorld.MultiplyPoint3x4(new Vector3( extents.x, extents.y,-extents.z));
		vertices[3] = localToWorld.MultiplyPoint3x4(new Vector3(-extents.x, extents.y,-extents.z));
		vertices[4] = localToWorld.MultiplyPoint3x4(new Vector3( extents.x,-extents.y, extents.z));
		vertices[5] = localToWorld.MultiplyPoint3x4(new Vector3(-extents.x,-extents.y, extents.z));
		vertices[6] = localToWorld.MultiplyPoint3x4(new Vector3( extents.x,-extents.y,-extents.z));
		vertices[7] = localToWorld.MultiplyPoint3x4(-extents);

		Debug.Log("vertices2] x: "+vertices[3].x+" y: "+vertices[3].y+" z: "+vertices[3].z);
	}




	#region experiment


	void OnCollisionEnterX(Collision collision){

		// Expresses the other body's position in this object's local space; the octant checks
		// below have empty bodies, so the method only logs.
		Vector3 relativePoint = transform.InverseTransformPoint(collision.transform.position);
		Debug.Log("relpos x: "+relativePoint.x+" y: "+relativePoint.y+" z: "+relativePoint.z);


		if (relativePoint.x < 0.0  && relativePoint.y < 0.0 && relativePoint.z > 0.0) {
		}

		if (relativePoint.x < 0.0  && relativePoint.y < 0.0 && relativePoint.z < 0.0) {
		}

		if (relativePoint.x < 0.0  && relativePoint.y > 0.0 && relativePoint.z > 0.0) {
		}

		if (relativePoint.x > 0.0  && relativePoint.y < 0.0 && relativePoint.z > 0.0) {
		}


	
		if (relativePoint.x < 0.0  && relativePoint.y > 0.0 && relativePoint.z > 0.0) {
		}
	}



	void OnCollisionEnterY(Collision collision){

		GameObject myObject = collision.gameObject;
		GameObject newObject = gameObject;
		// The ray starts at the other object's position and uses this object's position vector as
		// its direction; only the hit normal is read.
		Ray ray = new Ray (myObject.transform.position,newObject.transform.position);
		RaycastHit hitInfo;
		Physics.Raycast (ray, out hitInfo);
		
		Vector3 normal = hitInfo.normal;
	}


	#endregion

	void calcRotation() {
		
		
		// Euler angles come back in the range 0 to 360, so a tilt of -5 reads as 355;
		// checkBetweenTen reads it as -5.
		float x = transform.rotation.eulerAngles.x;
		float y = transform.rotation.eulerAngles.y;
		float z = transform.rotation.eulerAngles.z;

		// The near-level case does nothing, so being upright never sets or clears isWinning.
		if (checkBetweenTen(x,0.0f) && checkBetweenTen(z,0.0f)) {
		} 
		
		// Example: x = 3 and z = 185 match here, since 185 lies between 170 and 190.
		if (checkBetweenTen(x,0.0f) && checkBetweenTen(z,180.0f)) {
		
			isWinning = true;
		} 
		
		if (checkBetweenTen(x,0.0f) && checkBetweenTen(z,270.0f)) {
			
			isWinning = true;
		} 
		
		if (checkBetweenTen(x,0.0f) && checkBetweenTen(z,90.0f)) {
			isWinning = true;
		} 
		
		// Unity reports a pitch of -90 as 270, so this case covers the object pitched the opposite
		// way from the x = 90 case below.
		if (checkBetweenTen(x,270.0f) && checkBetweenTen(z,0.0f)) {
			
			isWinning = true;
		} 
		
		if ( checkBetweenTen(x,90.0f) && checkBetweenTen(z,0.0f)) {
			
			isWinning = true;
		} 
		
	}

	private bool checkBetweenTen(float toCheck, float criteria){
		
		// Both bounds are exclusive, so with criteria 90 the window is 80 to 100 and exactly 80 or
		// 100 fails. An angle above 350 counts as below 0, so 355 is near 0.
		if (toCheck > 350) toCheck -= 360;
		// Worked case: toCheck 355 with criteria 0 becomes -5, which lies between -10 and 10, so
		// the result is true. 345 is not shifted and fails.
		if (toCheck > criteria - 10 &&  toCheck < criteria + 10 ) {
			return true;
		}
			
		return false;
	}

	void OnGUI() 
	{
		if (isWinning) {
			
			// The style is rebuilt on every GUI pass, with only the font size changed from the
			// default label.
			style = new GUIStyle ("label");
			style.fontSize = 60;

/*play winning sound */



			int secPassedNew = rotateMe.secPassedStatic;
			int minPassedNew = rotateMe.minPassedStatic;
			int totalSecPassed = secPassedNew +  (minPassedNew*60);  

			// A missing key reads as 0, so a fresh install has a record of 0, which the check
			// below treats as no record yet.
			int secPlayedRecordNew = PlayerPrefs.GetInt("secPlayedRecord");
			int minPlayedRecordNew = PlayerPrefs.GetInt("minPlayedRecord");
			int totalSecPassedRecord = secPlayedRecordNew +  (minPlayedRecordNew*60);  

				// This only picks the label; rotateMe writes the new record when Reload is pressed
				// after a win.
				if (totalSecPassed < totalSecPassedRecord || totalSecPassedRecord == 0) {

				GUI.Label (new Rect (Screen.width/2 - 300, 200, 700, 200), "WINNER NEW RECORD!", style);
				// gameStarted gates the sound so it plays once, since OnGUI runs several times per
				// frame and the line after this if-else clears the flag.
				if (rotateMe.gameStarted)
					audio.PlayOneShot (winRecordSound);

			}else{
				GUI.Label (new Rect (Screen.width/2 - 180, 200, 400, 200), "WINNER!!!", style);
				if (rotateMe.gameStarted)
					audio.PlayOneShot (winSound);

			}

			rotateMe.gameStarted = false;

		}

	}



}
