/// <summary>
/// Experience: kills and headshots earn XP, and every XP_PER_LEVEL of it raises the XP level.
/// </summary>
public class STATCONSTANTS {

	public const int XP_PER_KILL = 10;
	public const int XP_PER_HEADSHOT = 5;
	public const int XP_PER_LEVEL = 100;

	// XP level at which each gun unlocks.
	public static int[] GunUnlockXp = new int[] {0, 2, 4, 6};

	public static void calculateAndSaveXp(int kills, int headshots){
		PreferenceManager.setXp(PreferenceManager.getXp() + kills*XP_PER_KILL + headshots*XP_PER_HEADSHOT);
	}

	// Raises the saved XP level by one once the XP reaches the next step, e.g. 100 XP for level 1.
	public static bool updateXpLevel(){
		int xpLevel = PreferenceManager.getXpLevel();
		if(PreferenceManager.getXp() < (xpLevel+1)*XP_PER_LEVEL){
			return false;
		}
		PreferenceManager.setXpLevel(xpLevel+1);
		return true;
	}
}
