/*
 * Chases the player with a NavMeshAgent, switching the agent off while the Animator plays
 * "straight_fire" and back on during "terrorist_walk_01", and reports arrival within 2 units to
 * the SoldierAnimScript. Start needs an EnemySoldierScript whose model carries an Animator.
 */
using UnityEngine;
using System.Collections;

public class Zombie : MonoBehaviour {
	
	public NavMeshAgent navAgent;
	
	public SoldierAnimScript anim;
	
	public bool isReached = false;
	
	private int prevAnim = 0;
	public AnimatorStateInfo animInfo;
	private Animator animator;

	
	// Use this for initialization
	void Start () {
		animator = GetComponent<EnemySoldierScript>().model.GetComponent<Animator>();
		animInfo = animator.GetCurrentAnimatorStateInfo(0);
	}
	
	public void StartWalk(){
		navAgent.enabled = true;
		navAgent.destination = GameObject.FindGameObjectWithTag("Player").transform.position;
	}
	
	public void StopWalk(){
		navAgent.enabled = false;
	}

	// Update is called once per frame
	void Update () {			
		animInfo = animator.GetCurrentAnimatorStateInfo(0);

		// Once the player is dead, the agent is no longer toggled by the animation state.
		if(!GetComponent<EnemySoldierScript>().getPlayer().isPlayerDead()){
			if(animInfo.IsName("straight_fire")){
				navAgent.enabled = false;
			}else if(animInfo.IsName("terrorist_walk_01")){
				navAgent.enabled = true;
			}
		}
		
		if(navAgent.enabled){			
			navAgent.destination = GameObject.FindGameObjectWithTag("Player").transform.position;
			// isReached latches so that arrival fires only once; it clears only when the remaining
			// distance grows past 2 again.
			if(!isReached && navAgent.remainingDistance <= 2){
				OnDestinationReached();
				isReached = true;
				anim.set_isReached (isReached);
			}		
			
			if(isReached && navAgent.remainingDistance >2){
				isReached = false;
				anim.set_isReached (isReached);
			}
		}
	}
	
	private void OnDestinationReached(){
		
		Debug.LogError (" Reached ");
		anim.setAnimState(2);
		
	}
	
	
	public void OnHit(){
		StartCoroutine(HitAnimationWithRecover());
	}
	
	private IEnumerator HitAnimationWithRecover(){		
		
		// Remembers the current state before switching to state 4, so that state is restored after
		// 0.5 s.
		prevAnim = anim.LastState;
		
		anim.setAnimState(4);
		
		yield return new WaitForSeconds(0.5f);
		
		anim.setAnimState(prevAnim);		
	}
	
}
