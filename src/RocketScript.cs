/*
 * Moves a rocket straight along its forward axis after fire is called, and keeps the damage for
 * getDamage to return.
 */
using UnityEngine;
using System.Collections;

public class RocketScript : MonoBehaviour {

	public float movementSpeed;
	private int damage;

	public void fire(int pDamage) {
		damage = pDamage;
		StartCoroutine (straightFire ());
	}

	public int getDamage(){
		return damage;
	}


	IEnumerator straightFire() {
		while (true) {
			yield return new WaitForEndOfFrame();
			// Scaling by deltaTime makes movementSpeed units per second; the loop never exits, so
			// the rocket keeps moving.
			transform.position += transform.forward * movementSpeed * Time.deltaTime;
		}
	}
}
