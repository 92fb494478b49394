/*
 * Flies a helicopter through a looping list of waypoints and drives the opening sequence once it
 * arrives. onHeliReached gathers the PointData markers and starts the waypoint coroutine at speed
 * 90. After a delay that depends on the tutorial flag, it drops the speed to 20 and tells the HUD
 * to start spawning and show itself. onLevelComplete replaces the loop with a climbing straight
 * flight that speeds up until a 15-second timer sets shouldStop. circularMovement orbits origin at
 * a fixed height.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
public class MoveHeli : MonoBehaviour
{

	private float rad;
	private float angle = 270f;
	public float circleSpeed, radius, height;
	private float rotationAngle;
	private float mpX, mpZ;
	public GameObject origin;
	public float movementSpeed;
	/// <summary>
	/// Seconds heliReached waits before slowing down and starting the HUD. onHeliReached sets it to
	/// 10 when the tutorial flag is set and to 5 otherwise.
	/// </summary>
	private float reachWait = 10f;
	public GameObject movePointParent;
	public HudScript Hud;
	private List<PointData> pointList;
	public float rotationSpeed;
	private bool shouldStop;
	private void Awake()
	{
		
	}
	private void Update(){

	}

	public void ShowGun()
	{
		Hud.onStoreClosed();
	}
	private int counter;
	public void onHeliReached()
	{
		
		Constants.isIntro = false;
		// Points are gathered before startMovement, because pointMovementRoutine indexes pointList
		// from its first frame.
		savePoints();
		startMovement();
		if(PreferenceManager.getGameTutorialShowin())
		{
			reachWait = 10;
		}else{
			reachWait = 5f;
		}
		StartCoroutine("heliReached");
		StartCoroutine("totalUnitsShow");
		movementSpeed = 90;
	}
	IEnumerator heliReached()
	{
		yield return new WaitForSeconds(reachWait);
		movementSpeed = 20;
		Hud.startSpawning();
		Hud.showHud();
	}
	IEnumerator totalUnitsShow()
	{
		yield return new WaitForSeconds(11f);
		if(PreferenceManager.getLevelNumber() < 6 && PreferenceManager.getGameTutorialShowin())
		{
			Hud.showTotalUnitsDialogue();
		}
	}
	private void savePoints()
	{
		pointList = new List<PointData>();
		for(int i=0;i<movePointParent.transform.childCount;i++)
		{
			// Children are looked up by the names 1 to childCount, so pointList follows those
			// names rather than hierarchy order, and each number in that range must name a child
			// with a PointData.
			PointData pp = movePointParent.transform.Find("" + (i + 1)).GetComponent<PointData>();
			
			
			pointList.Add(pp);
		}
	}

	public void startMovement()
	{
		counter = 0;
		// Started by name so that StopCoroutine with the same string in stopMovement and
		// onLevelComplete can stop it.
		StartCoroutine("pointMovementRoutine");
	}

	public void stopMovement()
	{
		counter = 0;
		StopCoroutine("pointMovementRoutine");
	}

	IEnumerator circularMovement()
	{
		
		while(true)
		{
			yield return new WaitForEndOfFrame();
			// Converts degrees to radians. The starting angle of 270 puts the helicopter at cos 0
			// and sin -1, so with radius 100 it sits 100 units toward negative z from origin.
			rad = angle * (Mathf.PI / 180);
				
			mpX = origin.transform.position.x + (radius * Mathf.Cos (rad));				//The parametric equation for a circle in the X direction
			mpZ = origin.transform.position.z + (radius * Mathf.Sin (rad));				//The parametric equation for a circle in the Z direction
			Vector3 newPos = new Vector3(mpX, height, mpZ);
			gameObject.transform.position = newPos;
			angle = angle + (circleSpeed * Time.deltaTime);
			// The yaw comes from atan2 of the helicopter's own world z and x and is negated before
			// it is applied around Y.
			rotationAngle = Mathf.Atan2(transform.position.z, transform.position.x) * Mathf.Rad2Deg;
			transform.localEulerAngles = new Vector3 (0, -rotationAngle, 0);
			
			
		}
		
	}

	IEnumerator pointMovementRoutine()
	{
		while(true)
		{
			
			yield return new WaitForEndOfFrame();
			
			var targetPos = pointList[counter].getPos();
			
			
			Quaternion newRotation = Quaternion.LookRotation(targetPos - transform.position);
			// Zeroing the x and z parts of the look quaternion keeps the turn mostly around Y, so
			// the helicopter swings toward the target instead of pitching at it.
			newRotation.x = 0.0f;
			newRotation.z = 0;
			transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, Time.deltaTime *rotationSpeed);
			transform.position += transform.forward * movementSpeed * Time.deltaTime;
			// Within 100 units the point counts as reached. The loop then holds still for that
			// point's delay and moves to the next index, wrapping to 0 after the last point so the
			// route repeats.
			if(Vector3.Distance(transform.position ,targetPos) <= 100)
			{
				yield return new WaitForSeconds(pointList[counter].delay);
				counter++;
				if(counter == pointList.Count)
				{
					counter = 0;
				}
			}
			
		}
	}

	public void onLevelComplete()
	{
		StopCoroutine ("pointMovementRoutine");
		StartCoroutine ("straightCoroutine");
		StartCoroutine ("stopHeli");
	}
	IEnumerator stopHeli()
	{
			yield return new WaitForSeconds(15f);
			shouldStop = true;
	}


	float delay = 0;
	IEnumerator straightCoroutine()
	{
		// Climbs to local Y 200 over 15 seconds, the same span after which stopHeli ends the
		// forward loop below.
		LeanTween.moveLocalY(gameObject, 200, 15f);
		while(!shouldStop)
		{
			yield return new WaitForEndOfFrame();

			// Speed rises by 2 each frame until it reaches 150. Starting from 20, that takes 65
			// frames.
			if(movementSpeed < 150)
				{
						movementSpeed += 2;
		    }
			transform.position += transform.forward * movementSpeed * Time.deltaTime;
	}
	}
}
