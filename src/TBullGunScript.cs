/*
 * Drives a weapon's effects: fire shows the muzzle object for 0.05 s and plays the attached
 * AudioSource and the "shot" clip, while reload plays the "reload" clip and its own sound.
 */
using UnityEngine;
using System.Collections;

public class TBullGunScript : MonoBehaviour {

	private const float MUZZLE_FLASH_TIME = .05f;

	public enum AnimSates{
		None,
		shot,
		reload		
	};

	public float fireRate; //seconds
	public float reloadTime; //seconds

	[Range(1,250)]
	public int clipSize; //shots

	[Range(1,50)]
	public float damage;

	public GameObject Muzzle = null;

	public AudioSource reloadSound;

	public void Activate(){
		this.gameObject.SetActive(true);
	} 

	public void Disable(){
		this.gameObject.SetActive(false);
	}

	public void fire(){
		animateMuzzle();
		Methods.playSound(this.audio);
		playAnimation(AnimSates.shot);
	}

	public void reload(){
		playAnimation(AnimSates.reload);
		Methods.playSound (reloadSound);
	}

	private void playAnimation(AnimSates state){
		// Clip names come from the enum's ToString, so the Animation clips must be named "shot"
		// and "reload"; rewinding first restarts a clip that is already mid-play.
		this.animation.Rewind(state.ToString());
		this.animation.Play(state.ToString());
	}

	private void animateMuzzle(){		

		if(Muzzle == null){
			return;
		}
		StartCoroutine("MuzzleRoutine");
	}

	private IEnumerator MuzzleRoutine(){
		Muzzle.SetActive(true);
		yield return new WaitForSeconds(MUZZLE_FLASH_TIME);			
		Muzzle.SetActive(false);	
	}

}
