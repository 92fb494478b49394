// Stand-ins for the analytics, ads, achievements and store services: each call prints one line of what was asked.
using System;

public class GAManager {
	public const string GA_LevelScreen = "LevelScreen";
	public static GAManager Instance { get; } = new GAManager();
	public void LogDesignEvent(string eventName) => Console.WriteLine("GAManager.LogDesignEvent(" + eventName + ")");
}

public static class AdManager {
	public static void LoadMopubAd() => Console.WriteLine("AdManager.LoadMopubAd()");
	public static void ShowMopUbAd() => Console.WriteLine("AdManager.ShowMopUbAd()");
	public static void ShowPHContent(string placement) => Console.WriteLine("AdManager.ShowPHContent(" + placement + ")");
}

public static class PlayServicesManager {
	public static void UnlockAchievement(string achievementId) => Console.WriteLine("PlayServicesManager.UnlockAchievement(" + achievementId + ")");
}

public static class InAppHandler {
	public static void Purchase_RefillEnergy() => Console.WriteLine("InAppHandler.Purchase_RefillEnergy(): not paid, nothing granted");
}
