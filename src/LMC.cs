/// <summary>
/// Kill counts of the level being played.
/// </summary>
public class LMC {
	public static int g_enemiesKilled;
	public static int g_enemyUnitsRemaining;
}
