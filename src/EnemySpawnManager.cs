/*
 * Spawns a level's enemies over time from a fixed pool. startSpawning sets the LMC counts from the
 * level manager's total and starts a coroutine. The coroutine places one enemy, waits spawnDelay
 * seconds, and repeats until Constants.totalSpawn reaches that total or the game is over. Each
 * spawn takes the first unused point and the first inactive soldier.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Places the level's enemies (tagged "SpawnManager"): one every spawnDelay seconds, each taken
/// from the inactive pool and put on a free spawn point.
/// </summary>
public class EnemySpawnManager : MonoBehaviour {

	public SpawnPoint[] spawnPoints;
	public EnemySoldierScript[] enemyPool;
	public float spawnDelay = 2f;
	private AsLevelManager levelManager;

	/// <summary>
	/// This must run before the coroutine, which reads levelManager; HudScript.startSpawning calls
	/// it.
	/// </summary>
	public void startSpawning(){
		levelManager = new AsLevelManager();
		LMC.g_enemiesKilled = 0;
		LMC.g_enemyUnitsRemaining = levelManager.getTotalEnemies();
		StartCoroutine(spawnRoutine());
	}

	IEnumerator spawnRoutine(){
		while(Constants.totalSpawn < levelManager.getTotalEnemies() && !Constants.isGameOver){
			spawnEnemy(levelManager.generateEnemyId());
			yield return new WaitForSeconds(spawnDelay);
		}
	}

	void spawnEnemy(int id){
		SpawnPoint point = getFreeSpawnPoint();
		EnemySoldierScript enemy = getFreeEnemy();
		// The point stays marked as used; nothing in this class clears it.
		point.isUsed = true;
		enemy.transform.position = point.spawnPoint.position;
		enemy.health = levelManager.getEnemyHealth(id);
		enemy.gameObject.SetActive(true);
		enemy.GetComponent<Zombie>().StartWalk();
		// Both counters rise with each spawn; a strangle lowers only UNITS_IN_SCENE.
		Constants.UNITS_IN_SCENE++;
		Constants.totalSpawn++;
	}

	SpawnPoint getFreeSpawnPoint(){
		for(int i = 0; i < spawnPoints.Length; i++){
			// The first free point in array order wins; with none left this gives null.
			if(!spawnPoints[i].isUsed){
				return spawnPoints[i];
			}
		}
		return null;
	}

	EnemySoldierScript getFreeEnemy(){
		for(int i = 0; i < enemyPool.Length; i++){
			if(!enemyPool[i].gameObject.activeSelf){
				return enemyPool[i];
			}
		}
		return null;
	}
}
