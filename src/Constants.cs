/*
 * Static fields hold game state that lives across scene loads: the current level, the scene to
 * load next, flags and counters for the level being played, and the rate-us and skip prices.
 * NewStoreScript calls reset() before each level is loaded. RecycleAllUnits deactivates every
 * object tagged "enemy" and sets the unit count back to zero.
 */
using UnityEngine;

/// <summary>
/// Game-wide state shared between scenes. reset() puts back what belongs to one level.
/// </summary>
public class Constants {

	public enum MissionType { NORMAL, Timed }
	public enum Android_Scene { MENU, LEVELSELECT, LOADING, LEVELFAILCOMPLETE }
	public enum Medals { GOLD, SILVER, BRONZE }

	public static int CurrentLevel = 1;
	public static string LevelToLoad;
	public static MissionType currentMissionType = MissionType.NORMAL;
	public static Android_Scene Current_Scene = Android_Scene.MENU;
	public static Android_Scene prevScene = Android_Scene.MENU;
	public static string EventStringGamePlay = "";
	public static string EventStringTutorial = "";
	public static bool LevelSwitchFromMenu;
	public static bool fromLevelComplete;

	public static bool isGameOver;
	public static bool isGameLost;
	public static bool isGotHit;
	public static bool isIntro = true;
	public static bool isZoom;
	public static bool isKillShot;
	public static bool IsAttackPressed;
	public static bool ATTACK_2;
	public static bool isWeaponTryOut;
	public static int PrevWeaponId;

	public static int total_kill;
	public static int totalEnemies;
	public static int totalSpawn;
	public static int UNITS_IN_SCENE;
	public static int HeadShots;
	public static int killBonus;
	public static int GAME_COUNT;

	public static int RATEUS_COUNTER;
	public static int SHOW_RATEUS_VALUE = 5;
	public static int TIME_PER_KILL = 10;
	public static int SkipBasePrice = 10;
	public static int SkipPrice;

	/// <summary>
	/// Not cleared here: CurrentLevel, totalEnemies, isGameLost, isGotHit, isWeaponTryOut and the
	/// game and rate-us counters. isIntro goes back to true.
	/// </summary>
	public static void reset(){
		isGameOver = false;
		total_kill = 0;
		totalSpawn = 0;
		UNITS_IN_SCENE = 0;
		HeadShots = 0;
		isKillShot = false;
		killBonus = 0;
		isIntro = true;
		IsAttackPressed = false;
		ATTACK_2 = false;
		isZoom = false;
	}

	public static void RecycleAllUnits(){
		// A strangled soldier is retagged "Untagged", so it is left alone here.
		GameObject[] units = GameObject.FindGameObjectsWithTag("enemy");
		for(int i = 0; i < units.Length; i++){
			units[i].SetActive(false);
		}
		UNITS_IN_SCENE = 0;
	}
}
