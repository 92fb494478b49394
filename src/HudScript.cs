using UnityEngine;

/// <summary>
/// The in-level HUD (tagged "Hud"). It also ends the level: a win when the last enemy dies, a
/// fail when the player does.
/// </summary>
public class HudScript : MonoBehaviour {

	public GameObject aim;
	public GameObject hudPanel;
	public GameObject totalUnitsDialogue;
	public TextMesh txtTotalUnits;
	public EnemySpawnManager spawnManager;
	public MoveHeli heli;
	public LevelCompleteFailScript levelCompleteFail;

	public void onStoreClosed(){
		aim.SetActive(true);
	}

	public void startSpawning(){
		spawnManager.startSpawning();
	}

	public void showHud(){
		hudPanel.SetActive(true);
	}

	public void showTotalUnitsDialogue(){
		txtTotalUnits.text = Constants.totalEnemies.ToString();
		totalUnitsDialogue.SetActive(true);
	}

	// Winning the newest level opens the next one.
	public void onLevelComplete(){
		if(Constants.CurrentLevel == PreferenceManager.getLevelNumber()){
			PreferenceManager.setLevelNumber(Constants.CurrentLevel + 1);
		}
		heli.onLevelComplete();
		levelCompleteFail.gameObject.SetActive(true);
	}

	public void onLevelFail(){
		levelCompleteFail.gameObject.SetActive(true);
	}
}
