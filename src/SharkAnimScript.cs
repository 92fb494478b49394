/*
 * OnEnable copies the four speed fields into the named clips of both Animation components once,
 * and playAnimation maps an AnimState to a clip and plays it on crocAnim.
 */
using UnityEngine;

public class SharkAnimScript : MonoBehaviour {
	
	public enum AnimState{
		SWIM,
		DEATH,
		ATTACK,
		NONE,
		IDLE
	}
	
	public float idleAnimSpeed;
	public float SwimAnimSpeed;
	public float DieAnimSpeed;
	public float AttackAnimSpeed;
	public Animation crocAnim;
	public Animation sharkAnim;
	protected AnimationClip animClip;
	protected AnimState currentState;
	protected bool isSpeedSet = false;
	

	void OnEnable(){
		
		// isSpeedSet stops later re-enables from reapplying the speeds; every clip name must exist
		// in both components, or the indexer returns null and the assignment throws.
		if(!isSpeedSet){
			isSpeedSet = true;
			crocAnim["Idle"].speed = idleAnimSpeed;
			crocAnim["Swim"].speed = SwimAnimSpeed;
			crocAnim["Die"].speed = DieAnimSpeed;
			crocAnim["Bite_Attack"].speed = AttackAnimSpeed;
			
			sharkAnim["Idle"].speed = idleAnimSpeed;
			sharkAnim["Swim"].speed = SwimAnimSpeed;
			sharkAnim["Die"].speed = DieAnimSpeed;
			sharkAnim["Bite_Attack"].speed = AttackAnimSpeed;
		}
		
	}

	public void stopAnimation(){
		crocAnim.Stop();
	}
	
	public void playAnimation(AnimState animName, bool isLooping){
		
		currentState = animName;
		switch(animName){
		
		case AnimState.IDLE:
			animClip = crocAnim.GetClip("Idle");
			break;
			
		case AnimState.SWIM:
			animClip = crocAnim.GetClip("Swim");
						
			break;
		
		
		case AnimState.ATTACK:
			animClip = crocAnim.GetClip("Bite_Attack");			
			
			break;
        
		case AnimState.DEATH:
			animClip = crocAnim.GetClip("Die");
			
			break;
			
		// NONE lands here: currentState is already set to NONE, but the playing clip is left
		// alone.
		default:
			return;
		}
		
		// Looping is only ever switched on; passing false leaves a clip that looped earlier still
		// looping.
		if(isLooping){
			animClip.wrapMode = WrapMode.Loop;
		}
		crocAnim.clip = animClip;
		
		crocAnim.Play();
	}
	
	public AnimState getCurrentAnim(){
		return currentState;
	}
}
