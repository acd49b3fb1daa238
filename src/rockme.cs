/*
 * Rocks the boat back and forth at a random rate, and hands it to physics for a while after the
 * shark hits it. rockTheBoat turns about the right axis for maxTime seconds, then back for
 * maxTime, then resets both timers. A collision with the object named shark makes the body
 * non-kinematic and pauses the rocking until maxTime has passed, after which the body is set
 * kinematic again.
 */
using UnityEngine;

public class rockme : MonoBehaviour {

	public float speed = 100;
	public float maxTime = 2.0f;
	private float turnRightTime = 0;
	private float turnLeftTime = 0;

	private float turnBackTime = 0;
	private float turnForwardTime = 0;

	public float shark_force = 10.0f;
	private bool isSharkCollision = false;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		rockTheBoat ();
	}

	void rockTheBoat1(){
		
		transform.Rotate (Vector3.right * speed); 	
	}

	void rockTheBoat(){

		// A new rate is drawn every frame, so the swing speed jitters between 0 and speed degrees
		// per second.
		float randomSpeed = Random.Range (0, speed);
	
		turnBackTime += Time.deltaTime;
		turnRightTime += Time.deltaTime;
		if (isSharkCollision && turnRightTime < maxTime ) {
				return;
		} else {
		
			isSharkCollision = false;
			// This runs on every frame without a shark pause, so the body stays kinematic while it
			// rocks.
			GetComponent<Rigidbody>().isKinematic = true;
		}
			if (turnRightTime < maxTime) {
					transform.Rotate (Vector3.right * Time.deltaTime * randomSpeed);
			} else {
				turnLeftTime += Time.deltaTime;
				
				if (turnLeftTime < maxTime) {
					transform.Rotate (Vector3.left * Time.deltaTime * randomSpeed);
				} else {
					turnRightTime = 0;
					turnLeftTime = 0;
				}				
			}
	}


	#region experiment


	/* check the verties posistion*/
	private void GetColliderVertexPositions (GameObject myObject) {
		Vector3[] vertices = new Vector3[8];
		
		Matrix4x4 localToWorld = myObject.transform.localToWorldMatrix;
		
		Vector3 extents = myObject.GetComponent<Collider>().bounds.extents;
		
		vertices[0] = localToWorld.MultiplyPoint3x4(extents);
		vertices[1] = localToWorld.MultiplyPoint3x4(new Vector3(-extents.x, extents.y, extents.z));
	}

	#endregion

	void OnCollisionEnter(Collision col)
	{
				if (col.gameObject.name == "shark") {

			isSharkCollision = true;
						// Resetting turnRightTime makes the pause last a full maxTime from this
						// hit.
						turnRightTime = 0;
			GetComponent<Rigidbody>().isKinematic = false;
				}
	}
}
