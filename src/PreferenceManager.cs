/*
 * Static wrappers read and write named PlayerPrefs keys. Each getter returns a default when its
 * key is missing: 1 for the level number and 0 for every other key. Flags are stored as ints, with
 * 1 meaning true. The increment and decrement methods read the current value and write back the
 * sum or difference.
 */
using UnityEngine;

/// <summary>
/// Saved progress, currencies and flags, kept in PlayerPrefs.
/// </summary>
public class PreferenceManager {

	/// <summary>
	/// This is the highest unlocked level; HudScript raises it by one when the newest level is won.
	/// </summary>
	public static int getLevelNumber(){
		return PlayerPrefs.GetInt("LevelNumber", 1);
	}

	public static void setLevelNumber(int level){
		PlayerPrefs.SetInt("LevelNumber", level);
	}

	public static bool getGameTutorialShowin(){
		return PlayerPrefs.GetInt("GameTutorialShown", 0) == 1;
	}

	public static void setGameTutorialShown(){
		PlayerPrefs.SetInt("GameTutorialShown", 1);
	}

	/// <summary>
	/// This class only reads the key; it has no setter.
	/// </summary>
	public static bool HasRatedUs {
		get { return PlayerPrefs.GetInt("HasRatedUs", 0) == 1; }
	}

	public static int getXp(){
		return PlayerPrefs.GetInt("Xp", 0);
	}

	public static void setXp(int xp){
		PlayerPrefs.SetInt("Xp", xp);
	}

	public static int getXpLevel(){
		return PlayerPrefs.GetInt("XpLevel", 0);
	}

	public static void setXpLevel(int level){
		PlayerPrefs.SetInt("XpLevel", level);
	}

	public static int MissionTypeCounter {
		get { return PlayerPrefs.GetInt("MissionTypeCounter", 0); }
		set { PlayerPrefs.SetInt("MissionTypeCounter", value); }
	}

	public static int CurrentWeaponTryout {
		get { return PlayerPrefs.GetInt("CurrentWeaponTryout", 0); }
		set { PlayerPrefs.SetInt("CurrentWeaponTryout", value); }
	}

	public static void setSelectedGun(int gunId){
		PlayerPrefs.SetInt("SelectedGun", gunId);
	}

	public static int getPlayerCash(){
		return PlayerPrefs.GetInt("PlayerCash", 0);
	}

	public static void incrementPlayerCash(int cash){
		PlayerPrefs.SetInt("PlayerCash", getPlayerCash() + cash);
	}

	public static int getPlayerCoins(){
		return PlayerPrefs.GetInt("PlayerCoins", 0);
	}

	public static void incrementPlayerCoins(int coins){
		PlayerPrefs.SetInt("PlayerCoins", getPlayerCoins() + coins);
	}

	/// <summary>
	/// Nothing here keeps the total from going below zero.
	/// </summary>
	public static void decrementPlayerCoins(int coins){
		PlayerPrefs.SetInt("PlayerCoins", getPlayerCoins() - coins);
	}
}
