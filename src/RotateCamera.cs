/*
 * Spins environmentCamera about its local y-axis at cameraRotSpeed degrees per second.
 */
using UnityEngine;

public class RotateCamera : MonoBehaviour {

	public Transform environmentCamera;
	public float cameraRotSpeed;

	void Start(){
		
	}

	void Update () {
		environmentCamera.Rotate (0f,cameraRotSpeed*Time.deltaTime,0f);
	}
}
