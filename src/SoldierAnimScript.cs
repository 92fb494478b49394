using UnityEngine;

/// <summary>
/// Drives the soldier model's Animator with the ANIMSTATES.SOLDIER numbers (4 for a hit).
/// </summary>
public class SoldierAnimScript : MonoBehaviour {

	public int LastState;
	private Animator animator;

	void Awake(){
		animator = GetComponent<Animator>();
	}

	public void setAnimState(int state){
		LastState = state;
		animator.SetInteger("State", state);
	}

	public void set_isReached(bool isReached){
		animator.SetBool("isReached", isReached);
	}
}
