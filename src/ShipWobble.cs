/*
 * Holds wobble speed, amount and base speed values for a ship.
 */
using UnityEngine;

public class ShipWobble : MonoBehaviour {
	public float wobbleSpeed; 
	private float wobbleAmount = 15;
	float baseSpeed = 5f;
	
	void Awake () {
			
	}
	
	public void startWobble(){

	}
}
