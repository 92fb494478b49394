/*
 * Maps each AnimState to a legacy Animation clip named after an AvailableAnimations member and
 * cross-fades to it unless that clip is already playing, so calling this every frame does not
 * restart it. Idle, walking, running and standing blend over 0.3 s; attack, hit, death, falling
 * and crawling blend over 0.1 s.
 */
using UnityEngine;

public class ZombieAnimationHandler : MonoBehaviour {		
	
	private enum AvailableAnimations{
		idle,
		shamble,
		walk,
		fallToFace,
		beginToCrawl,
		crawl,
		standUp,
		fallBack,
		hit1,
		hit2,
		attack1,
		attack2,
		run,
		refpose,
		zombieRun		
	};
		
	
	public enum AnimState{
		Walk,
		Running,
		Attack,
		Hit,
		Die,
		Idle,
		Shamble,
		FallToFace,
		Crawl,
		Stand,				
		
	};
	
	public AnimState currAnim;
	private string prevState = "idle";
	
	
	public void playAnimation(AnimState anim){

		currAnim = anim;
		switch(anim){
		case AnimState.Idle:
			
			if(!animation.IsPlaying(AvailableAnimations.idle.ToString())){
				animation.CrossFade(AvailableAnimations.idle.ToString()	, 0.3f);		
			}
			
			break;
			
		case AnimState.Running:
			
			if(!animation.IsPlaying(AvailableAnimations.run.ToString())){
				animation.CrossFade(AvailableAnimations.run.ToString() , 0.3f);		
			}
			
			break;
			
		case AnimState.Shamble:
			
			if(!animation.IsPlaying(AvailableAnimations.shamble.ToString())){
				animation.CrossFade(AvailableAnimations.shamble.ToString()	, 0.3f);		
			}
			
			break;
			
		case AnimState.Walk:
			
			if(!animation.IsPlaying(AvailableAnimations.walk.ToString())){
				animation.CrossFade(AvailableAnimations.walk.ToString()	, 0.3f);		
			}
			
			break;
		case AnimState.Attack:

			// Integer Random.Range returns 0 to 99, so values 51 to 99 pick attack1 (49 in 100)
			// and values 0 to 50 pick attack2 (51 in 100).
			string _anim ="attack"+ (Random.Range(0,100) > 50 ? 1 : 2).ToString ();
			if(!animation.IsPlaying(_anim)){
				animation.CrossFade(_anim, 0.1f);						
			}
			
			break;
			
		case AnimState.Hit:
			
			// Starts hit1 when it is not playing; if hit1 is already playing, a repeat hit moves
			// to hit2 instead, and nothing changes while both are playing.
			if(!animation.IsPlaying(AvailableAnimations.hit1.ToString())){
				animation.CrossFade(AvailableAnimations.hit1.ToString()	, 0.1f);		
			}else {
				if(!animation.IsPlaying(AvailableAnimations.hit2.ToString())){
					animation.CrossFade(AvailableAnimations.hit2.ToString()	, 0.1f);		
				}
			}
			
			break;
		case AnimState.Die:
			
			if(!animation.IsPlaying(AvailableAnimations.fallBack.ToString())){
				animation.CrossFade(AvailableAnimations.fallBack.ToString()	, 0.1f);		
			}
			
			break;
			
		case AnimState.FallToFace:
			if(!animation.IsPlaying(AvailableAnimations.fallToFace.ToString())){
				animation.CrossFade(AvailableAnimations.fallToFace.ToString()	, 0.1f);		
			}
			break;
			
		case AnimState.Crawl:
			
			if(!animation.IsPlaying(AvailableAnimations.crawl.ToString())){
				animation.CrossFade(AvailableAnimations.crawl.ToString()	, 0.1f);		
			}
			break;
		case AnimState.Stand:
			
			if(!animation.IsPlaying(AvailableAnimations.standUp.ToString())){
				animation.CrossFade(AvailableAnimations.standUp.ToString()	, 0.3f);		
			}
			break;
		}
		
		
	}
	
	
	private void recoverHit(){
		// prevState is only ever set to "idle", and the log names the component's default clip,
		// which need not be the one now playing.
		animation.Play(prevState);
		Debug.Log("After Hit Animation is" + animation.clip.name);
	}
	
}
