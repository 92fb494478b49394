using UnityEngine;

/// <summary>
/// A soldier the player can sneak up on and strangle. Its arms (tagged "ZombiesArm") hurt the
/// player by fireDamage while it lives.
/// </summary>
public class EnemySoldierScript : EnemyScript {

	public float fireDamage;
	public GameObject strangling_position;
	public GameObject model;

	// The kill: the body stays in its death state but is no longer an "enemy" target. The last
	// kill wins the level.
	public void OnStrangling(){
		health = 0;
		Zombie zombie = GetComponent<Zombie>();
		zombie.StopWalk();
		zombie.anim.setAnimState(ANIMSTATES.SOLDIER.DEATH);
		gameObject.tag = "Untagged";
		Constants.total_kill++;
		Constants.UNITS_IN_SCENE--;
		LMC.g_enemiesKilled++;
		LMC.g_enemyUnitsRemaining--;
		if(LMC.g_enemyUnitsRemaining == 0){
			Methods.getHud().onLevelComplete();
		}
	}
}
