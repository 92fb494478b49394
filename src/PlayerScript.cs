using UnityEngine;

/// <summary>
/// The player's health (tagged "Player"). At 0 the game is over and the level fails.
/// </summary>
public class PlayerScript : MonoBehaviour {

	public const float MAX_HEALTH = 100f;
	public PlayerControl2 controlScript;
	private float health = MAX_HEALTH;

	void Awake(){
		controlScript = GetComponent<PlayerControl2>();
	}

	public float getHealth(){
		return health;
	}

	public bool isPlayerDead(){
		return health <= 0;
	}

	public void setDamage(float damage, bool isHeadshot){
		if(isPlayerDead()){
			return;
		}
		health -= damage;
		Constants.isGotHit = true;
		if(isPlayerDead()){
			Constants.isGameOver = true;
			Methods.getHud().onLevelFail();
		}
	}
}
