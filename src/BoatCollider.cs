/*
 * Each frame this object is moved to the boat's position plus the fixed offset deltaX, deltaY,
 * deltaZ. It logs a message when it first touches the object named SeaFloor.
 */
using UnityEngine;

public class BoatCollider : MonoBehaviour {

	public Transform boat = null;
	public float deltaX = 0.0f;
	public float deltaY = 0.0f;
	public float deltaZ = 0.0f;


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = boat.transform.position + new Vector3 (deltaX, deltaY, deltaZ);
	}

	void OnCollisionEnter(Collision col)
	{

		if (col.gameObject.name == "SeaFloor") {
			Debug.Log ("boat collider: " + (transform.gameObject).name + " OnCollisionEnter with: " + col.gameObject.name);
		}
	}

	void OnCollisionExit(Collision col)
	{
	}
}
