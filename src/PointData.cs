using UnityEngine;

/// <summary>
/// A helicopter waypoint; the helicopter waits delay seconds on reaching it.
/// </summary>
public class PointData : MonoBehaviour {

	public float delay;

	public Vector3 getPos(){
		return transform.position;
	}
}
