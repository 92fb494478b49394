/*
 * Flies a rocket along a tilted heading for about fireTime seconds, then points it once at the
 * target's position and flies straight on.
 */
using UnityEngine;
using System.Collections;

public class ShipRocketScript : MonoBehaviour {

	public float movementSpeed;
	private int damage;
	private Transform targetTransform;
	private float timer;
	private float fireTime = 3f;

	public void fire(int pDamage, Transform target) {
		damage = pDamage;
		targetTransform = target;
		// A negative x rotation pitches the forward axis upward, here by 60 degrees.
		transform.eulerAngles = new Vector3 (-60f, 0f, 0f);
		StartCoroutine (goUpCoroutine ());
	}

	public int getDamage(){
		return damage;
	}

	IEnumerator goUpCoroutine() {
		// Because of <=, the climb lasts until timer passes fireTime; at 60 fps that is about 181
		// frames.
		while (timer <= fireTime) {
			yield return new WaitForEndOfFrame ();
			transform.position += transform.forward * movementSpeed * Time.deltaTime;
			timer += Time.deltaTime;
		}
		timer = 0f;
		// The aim is taken only once, so later target movement is not followed.
		transform.LookAt (targetTransform.position);
		while (true) {
			yield return new WaitForEndOfFrame();
			transform.position += transform.forward * movementSpeed * Time.deltaTime;
		}
	}
}
