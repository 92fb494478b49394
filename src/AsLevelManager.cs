using System.Linq;
using UnityEngine;
public class AsLevelManager  {

	int[] unitIds = new int[]{0, 1, 2, 3, 4, 5, 6};
	float[] baseHealthArray = new float[] {20,30,40,60,80,190,240, 160, 250};
	float[] healthOffsetArray = new float[] {0.2f,0.3f,0.3f,0.3f,0.4f,0.5f,0.6f, 0.6f, 0.2f};
	int[] unitUnlockLevelArray  = new int[]{1, 3, 5, 7, 9, 11, 13, 15, -1};
	int[] unitStartingCountArray = new int[]{3,2,1, 1, 1, 1, 1, 1};
	int[] unitIncrementCountArray = new int[] {2,3,3,3,3,3,-1, 7, -1};
	int[] unitMaxCountArray = new int[] {5, 5, 5, 5, 5, 5, -1, 5, 1};
	int[] individualEnemyCount = new int[1];
	
	private const int MINIMUM_ENEMIES = 15;
	private const int MAXIMUM_ENEMIES = 150;
	private const int TOTAL_ENEMIES = 1;
	private bool isBossLvl;
	private const int BOSS_SHOW_LEVEL = 5;
	private const float BOSS_BASE_HEALTH = 200f;
	private const float BOSS_HEALTH_STEP = 50f;
	private float currentBossHealth;
	private int currentLevel;
	
	//not constant, scale according to level
	private int totalEnemies;
	int[] enemySpawnId;
	public int spawnIdCounter;
	float[] currentHealthArray;
	bool lvlHasParatrooper = false;

	public AsLevelManager(int pLevel){
		currentLevel = pLevel;
		// calculateStrategy must run first: it fills the per-unit counts and totalEnemies, which
		// size the spawn list and fix its contents.
		calculateStrategy();
		shuffleEnemyList();
		calculateHealth();
		
	}
	
	public AsLevelManager(){  //use this instead
		
		currentLevel = PreferenceManager.getLevelNumber();
		
		calculateStrategy();
		shuffleEnemyList();
		calculateHealth();
		Constants.totalEnemies = totalEnemies;
	}
	
	// method that mixes the array up
	public void shuffleEnemyList(){
		// Every slot is filled, because totalEnemies is the sum of the same counts the loop below
		// walks.
		enemySpawnId = new int[totalEnemies]; //create new array with a total size
		
		int index = 0;
		
		for(int i = 0 ; i < TOTAL_ENEMIES;i++){
			for(int j = 0; j < individualEnemyCount[i];j++){
				enemySpawnId[index] = i; //set array enemySpawnId as i (number of enemy)
				index++;
			}
		}
		
		Methods.Shuffle(enemySpawnId);
	}
	
	//method that return the ID of the enemy, id = position in the list the enemy unique id is denoted in A_SharkHandler.GenerateEnemy
	public int generateEnemyId(){
		//reset the spawn counter for non-normal mission types
		if(Constants.currentMissionType!=Constants.MissionType.NORMAL) {
			if(spawnIdCounter == enemySpawnId.Length) {
				spawnIdCounter = 0;
				Debug.Log("reset spawn counter "+Constants.currentMissionType);
			}			
		}
		else {
			if(spawnIdCounter == enemySpawnId.Length) return 0;
		}
		
		// Post-increment hands out each shuffled id once. Normal missions get 0 once the list runs
		// out instead of reading past its end; other mission types restart the same shuffled
		// order.
		return enemySpawnId[spawnIdCounter++];
	}
	
	//method to check for the counter of spawn id reached the last element of list 
	//now this is used for level mission stuff
	public bool isLastShark() {
		return spawnIdCounter == enemySpawnId.Length;
	}

	public int getTotalEnemies(){
		return totalEnemies;
	}
	
	public float getEnemyHealth(int id){
		if(!PreferenceManager.getGameTutorialShowin()){
			return 30;
		}
		return currentHealthArray[id];
	}
	
	public int getEnemyCount(int id){
		int returnValue = individualEnemyCount[id];
		// Locked units keep a count of 0, so they also read as -1.
		return returnValue==0?-1:returnValue; // return a count of -1 for enemies that show up once per level
	}
	
	/// private methods
	
	/// calculating the spawn of enemy according to level
	private void calculateStrategy(){
		for(int i = 0; i < TOTAL_ENEMIES; i++){
			if(isEnemyUnlocked(i)){
				if(unitIncrementCountArray[i] == -1){ //is a denoted -1 value unit
					individualEnemyCount[i] = 1; //hard coded cause its possible that there wouldnt be 2 -1 value unit
				}else{
					// Integer division; e.g. level 7, unit 0: 3 + 7/2 = 6, then capped to 5.
					individualEnemyCount[i] = unitStartingCountArray[i]+ currentLevel/unitIncrementCountArray[i];
					if(individualEnemyCount[i] >= unitMaxCountArray[i]){
						individualEnemyCount[i] = unitMaxCountArray[i];
					}
				}
				totalEnemies += individualEnemyCount[i];
			}
		}
		if(currentLevel % 5 == 0){
			isBossLvl = true;
		}

	}
	
	///calculating the health power of enemy and boss
	private void calculateHealth(){
		currentHealthArray = new float[1];
		for(int i = 0; i < currentHealthArray.Length ; i++){
			// E.g. unit 0 at level 5: 2 * (20 + (5 - 1)/20 + 0.2) = 40.8.
			currentHealthArray[i] = 2f*(baseHealthArray[i]+ ((float)currentLevel - unitUnlockLevelArray[i])/baseHealthArray[i] + healthOffsetArray[i]);
		}
		if(isBossLvl){
			// E.g. level 10: 200 + (10 - 5) * 50 = 450.
			currentBossHealth = BOSS_BASE_HEALTH + (currentLevel - BOSS_SHOW_LEVEL)* BOSS_HEALTH_STEP;
		}
	}
	
	///checking whether enemy is unlocked
	bool isEnemyUnlocked(int enemyId){
		return currentLevel >= unitUnlockLevelArray[enemyId];
	}
	
	public bool IsBossLevel(){
		return false;
	}
	
	public int calculateStagebonus(float healthPercent){
		int total = 2;
		// healthPercent is on a 0–100 scale.
		if(healthPercent >= 70) total+=2;
		if(IsBossLevel()) total+=4;
		return total;
	}
	
	public int calculateStageCompletionCash(){
		// Five cash per kill, e.g. 12 kills give 60.
		int total = Constants.total_kill * 5;		
		return total;
	}
	
	public float getBossHealth(){
		return currentBossHealth;
	}
	
	public bool hasParatrooper(){
		Debug.Log("Paratroopers : "+lvlHasParatrooper);
		return lvlHasParatrooper;
	}
}
