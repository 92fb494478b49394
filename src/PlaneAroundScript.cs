using UnityEngine;



public class PlaneAroundScript : MonoBehaviour {
		 
	public Transform center;

	private GameObject cube;
	public Vector3 axis = Vector3.up;            	  // around which axis should it orbit?
	public Vector3 desiredPosition;              	  // the relative location we're aiming to be at
	public float radius = 2.0f;                 	  // how far apart from the target should we be?
	public float radiusSpeed = 0.5f;            	  // how fast should we move away from or towards our desired radius?
	public float rotationSpeed = 80.0f;				  // how fast should rotate around the target

	// Use this for initialization
	void Start () {
	           
		cube = GameObject.FindWithTag("Cube");
		center = cube.transform;
		// Moves out to radius around the Cube-tagged object along its current direction. Starting
		// exactly at the centre leaves it there, since normalizing zero gives zero.
		transform.position = (transform.position - center.position).normalized * radius + center.position; 
	    radius =2.0f;
	    
	}

	void Update(){

		// Orbits at rotationSpeed degrees per second about axis through the centre.
		transform.RotateAround(center.position, axis, rotationSpeed * Time.deltaTime);
		
		Vector3 _newRotation = transform.localEulerAngles;
		transform.localEulerAngles = new Vector3(_newRotation.x, _newRotation.y + (rotationSpeed * Time.deltaTime) / 360.0f, _newRotation.z);
		
		// Closes the gap to radius at radiusSpeed per second, so radius changes ease in instead of
		// jumping.
		desiredPosition = (transform.position - center.position).normalized * radius + center.position;
		transform.position = Vector3.MoveTowards(transform.position, desiredPosition, Time.deltaTime * radiusSpeed);
	}
}
