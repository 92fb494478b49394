/*
 * Drives a loaded level's results panel through two helpers. Win sets the kill counts and calls
 * the HUD's onLevelComplete, and Fail deals the player's full MAX_HEALTH as damage. The tests then
 * check payouts, saved progress, and what each button loads or shows. Printed captures the console
 * lines written by the ad and purchase calls.
 */
using UnityEngine;
using Xunit;

// The results screen that ends a level, and its buttons.
public class ResultsTests : GameTest {

	static LevelCompleteFailScript Win(int kills){
		Constants.total_kill = kills;
		LMC.g_enemiesKilled = kills;
		HudScript hud = Methods.getHud();
		hud.onLevelComplete();
		return hud.levelCompleteFail;
	}

	static LevelCompleteFailScript Fail(){
		HudScript hud = Methods.getHud();
		Find<PlayerScript>("Player").setDamage(PlayerScript.MAX_HEALTH, false);
		return hud.levelCompleteFail;
	}

	/// <summary>
	/// Three kills pay 15 cash and 1 coin. From 90 XP with the rate-us counter at 4, adding 3 times
	/// XP_PER_KILL is expected to reach a level step. That shows the level-up screen with level 2,
	/// raises energy from 40 to 100 and asks for a rating. The paused case expects the same payout
	/// with the game paused.
	/// </summary>
	[Theory]
	[InlineData(0, 0, false, false)]
	[InlineData(90, 4, true, false)]
	[InlineData(0, 0, false, true)]
	public void WinPaysOutSavesXpAndOnStepsLevelsUpAndAsksForARatingAlsoInPause(int xp, int rateUsCounter, bool stepReached, bool paused){
		PreferenceManager.setXp(xp);
		Constants.RATEUS_COUNTER = rateUsCounter;
		Load("lvl1");
		SetEnergy(40);
		if(paused) Methods.pauseGame();
		LevelCompleteFailScript results = null;
		// Run(5) is inside the capture, so output written during the five seconds after the win is
		// included.
		string printed = Printed(() => { results = Win(3); Run(5); });
		Assert.Equal(15, PreferenceManager.getPlayerCash());
		Assert.Equal(1, PreferenceManager.getPlayerCoins());
		Assert.Equal("15", results.CashText.text);
		Assert.Equal("1", results.CoinsText.text);
		Assert.Equal("15", Find<TextMesh>("CashText").text);
		Assert.True(results.WinText.activeSelf && results.btnContinue.activeSelf);
		Assert.False(results.FailText.activeSelf || results.btnRetry.activeSelf);
		Assert.Equal(xp + 3*STATCONSTANTS.XP_PER_KILL, PreferenceManager.getXp());
		Assert.Equal(stepReached, results.levelUpScreen.activeSelf);
		Assert.Equal(stepReached ? "2" : "", results.txtLevelCount.text);
		Assert.Equal(stepReached ? 100 : 40, Energy.GetInstance().CurrentEnergy);
		Assert.Equal(stepReached, results.rateUs.gameObject.activeSelf);
		Assert.True(results.WinAnimation.Playing);
		Assert.Contains("AdManager.ShowPHContent(level_complete)", printed);
	}

	[Fact]
	public void FailPricesTheSkipByLevelAndPaysNoCoins(){
		// On level 3 a fail is expected to set the skip price to 40 and leave coins and saved
		// level progress unchanged.
		Constants.CurrentLevel = 3;
		Load("lvl3");
		LevelCompleteFailScript results = Fail();
		Run(1);
		Assert.Equal(40, Constants.SkipPrice);
		Assert.True(results.FailText.activeSelf && results.btnRetry.activeSelf);
		Assert.False(results.WinText.activeSelf || results.btnContinue.activeSelf);
		Assert.Equal("0", results.CoinsText.text);
		Assert.Equal(0, PreferenceManager.getPlayerCoins());
		Assert.Equal(1, PreferenceManager.getLevelNumber());
	}

	/// <summary>
	/// Retry clears both pause and game over at once. With 100 energy it pays 20 and reloads lvl1
	/// through LoadingScene; with none it goes to Menus.
	/// </summary>
	[Theory]
	[InlineData(100, 80, "LoadingScene")]
	[InlineData(0, 0, "Menus")]
	public void RetryReplaysTheLevelForEnergyElseGoesHome(int energy, int energyLeft, string loaded){
		SetEnergy(energy);
		Load("lvl1");
		LevelCompleteFailScript results = Fail();
		Methods.pauseGame();
		results.OnRetry();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Constants.isGameOver);
		Run(1/30f);
		Assert.Equal(loaded, Application.loadedLevelName);
		Assert.Equal(energyLeft, Energy.GetInstance().CurrentEnergy);
		Run(1.1f);
		Assert.Equal(energy > 0 ? "lvl1" : "Menus", Application.loadedLevelName);
	}

	[Fact]
	public void HomeLoadsTheMenus(){
		Load("lvl1");
		// Home clears fromLevelComplete and loads Menus on the next frame.
		Win(3).OnHome();
		Assert.False(Constants.fromLevelComplete);
		Run(1/30f);
		Assert.Equal("Menus", Application.loadedLevelName);
	}

	[Fact]
	public void NextShowsTheLevelMapAndHidesTheResults(){
		Load("lvl1");
		LevelCompleteFailScript results = Win(3);
		results.OnNext();
		Assert.False(results.gameObject.activeSelf);
		Assert.True(results.LevelSelectionPanel.activeSelf);
	}

	/// <summary>
	/// Skipping level 3 costs 40 coins. Exactly 40 skips and leaves 0; 39 is one short, so the
	/// coins and the results panel stay as they were.
	/// </summary>
	[Theory]
	[InlineData(40, 0, true)]
	[InlineData(39, 39, false)]
	public void SkipLevelTakesItsPriceInCoins(int coins, int coinsLeft, bool skipped){
		Constants.CurrentLevel = 3;
		Load("lvl3");
		PreferenceManager.incrementPlayerCoins(coins);
		LevelCompleteFailScript results = Fail();
		results.OnSkipLevel();
		Assert.Equal(coinsLeft, PreferenceManager.getPlayerCoins());
		Assert.Equal(!skipped, results.gameObject.activeSelf);
		Assert.Equal(skipped, results.LevelSelectionPanel.activeSelf);
	}

	/// <summary>
	/// From level 1 the next level, lvl2, loads. From level 11 the next would be 12, so Menus loads
	/// instead.
	/// </summary>
	[Theory]
	[InlineData(1, "lvl2")]
	[InlineData(11, "Menus")]
	public void LevelSelectionPlaysTheNextLevelUntilTwelve(int level, string loaded){
		Constants.CurrentLevel = level;
		Load("lvl" + level);
		Win(3).onLevelSelection();
		Run(1.2f);
		Assert.Equal(loaded, Application.loadedLevelName);
	}
}
