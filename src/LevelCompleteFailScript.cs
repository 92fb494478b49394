/*
 * Runs the end-of-level screen for both a won and a failed level, starting when the object is
 * enabled. OnEnable hides the gameplay controls and HUD, stops enemy audio, and awards XP. It then
 * fills in the stats and calls setValues, which pays out cash and coins, logs analytics and picks
 * the win or fail buttons. animateStats starts a chain of LeanTween completion callbacks that
 * pulse the stat counters, then the reward icons, and ends by showing an ad. The retry, home,
 * level-select, next and skip handlers reset shared Constants state before loading a scene or
 * handing control back to the level map.
 */
using UnityEngine;
using System.Collections;
using System;

public class LevelCompleteFailScript : MonoBehaviour {
	public RateUsScript rateUs;
	bool IslevelFail=true;
	public float tweenTime = 0.5f;
	public float CountsAnimDuration = 0.2f;
	public float ObjectsAnimDuration = 0.2f;
	
	public HudScript hud;
	public PlayerScript player;
	
	public AudioSource failSound;
	public AudioSource completeSound;
	
	
	private AsLevelManager levelManager;
	
	private EnemySpawnManager spawnManager;
	
	public TextMesh CashText;
	public TextMesh CoinsText;
	public TextMesh PlayerHealthText;
	
	public GameObject WinText;
	public GameObject FailText;
	public GameObject btnRetry;
	public GameObject btnContinue;
	public GameObject btnSkipLevel;
	
	private int Cash = 200;
	private int Coins = 3;
	private int PlayerHealth = 100;
	
	private int EnemyScore = 20;
	private int TankScore = 3;
	private int HelicopterScore = 2;
	
	private Constants.Medals MEDAL;
	
	/// <summary>
	/// Index into DestroyText and DestroySections that animDone advances by one per call. OnEnable
	/// resets it to 0 so each showing reveals from the first entry; calls beyond the arrays' length
	/// would throw.
	/// </summary>
	int counter = 0;
	
	public tk2dCamera CameraLevelWinFail;
	public GameObject medalParent;
	public GameObject LevelSelectionPanel;

	public GameObject OtherRoot;
	public GameObject[] DestroySections;
	public GameObject[] DestroyText;
	public tk2dSpriteAnimator WinAnimation;
	public GameObject MissionCount;
	public GameObject HeadshotCount;
	public GameObject ScoreCount;
	public GameObject CoinImage;
	public GameObject CashImage;
	public GameObject CoinValueText;
	public GameObject CashValueText;
	public GameObject StatsPanel;
	public GameObject RewardsPanel;

	public TextMesh txtLevel;
	public TextMesh txtHeadshots;
	public TextMesh txtScore;
	public GameObject VictoryText;

	public GameObject levelUpScreen;
	public TextMesh txtLevelCount;
	TopBarScript bar;
	bool isLevelUp;
	
	/// <summary>
	/// Raised by OnNext and OnSkipLevel only when it has subscribers, after both set the scene to
	/// level select.
	/// </summary>
	public static event Action OnContinuePressed;
	public CNJoystick controller1;
	public CNJoystick controller2;
	public GameObject fireButton;
	public GameObject PlayerCam;
	
	public TextMesh SkipPrice;
	void Start(){

	}
	void OnEnable() {

		// Appends the training marker on every enable while on level 1, so a repeated showing adds
		// it to the event string again.
		if(Constants.CurrentLevel == 1){
			Constants.EventStringTutorial += ":TrainingComplete";
			GAManager.Instance.LogDesignEvent(Constants.EventStringTutorial);
			PreferenceManager.setGameTutorialShown();
		}

		levelManager = new AsLevelManager ();

		if (Constants.isZoom) {
			player.controlScript.ToggleZoom();
		} 

		if(Constants.currentMissionType == Constants.MissionType.Timed){
			Constants.RecycleAllUnits();
		}

		// Spins the player camera on Y toward 300 degrees over 5 seconds, repeated 10 times,
		// behind the result panel.
		LeanTween.rotateY(PlayerCam,300,5).setLoopCount(10);
		controller1.gameObject.SetActive(false);
		controller2.gameObject.SetActive(false);
		fireButton.SetActive(false);
		hud.aim.SetActive(false);
		Constants.fromLevelComplete = true;
		hud.gameObject.SetActive(false);
		Constants.Current_Scene = Constants.Android_Scene.LEVELFAILCOMPLETE;
		stopAllEnemySounds();

		// The counter is reset before the animation chain starts, so animDone always begins at the
		// first section.
		counter =  0;
		animateStats ();

		#region Check Location Tag
		checkUntouchable ();
		#endregion

		// XP is credited from the kill count first, so updateXpLevel can report whether this
		// credit crossed a level threshold.
		STATCONSTANTS.calculateAndSaveXp(LMC.g_enemiesKilled,0);
		isLevelUp = STATCONSTANTS.updateXpLevel();
		checkUnlockedGuns();

		// bar is looked up here because setValues and the level-up branch both use it; moving this
		// below setValues would leave it null.
		bar = GameObject.Find("TopBar").GetComponent<TopBarScript>();
		bar.updateBars();
		txtLevel.text = (PreferenceManager.getLevelNumber()-1).ToString();
		// getScore reads Constants.totalEnemies, which is zeroed a few lines later, so the score
		// must be computed before that reset.
		txtScore.text = getScore().ToString();
		txtHeadshots.text = Constants.HeadShots.ToString();

		Constants.totalEnemies = 0;
		Constants.totalSpawn = 0;
		Constants.HeadShots=0;
		Constants.isKillShot=false;

		setValues ();
		Debug.Log ("Has rated us: " + PreferenceManager.HasRatedUs);
		if(!PreferenceManager.HasRatedUs)
		{
			Constants.RATEUS_COUNTER++;
			// The prompt appears when the counter is a multiple of SHOW_RATEUS_VALUE; with a value
			// of 3 it shows on the 3rd, 6th, 9th ending, and so on.
			if (Constants.RATEUS_COUNTER %  Constants.SHOW_RATEUS_VALUE == 0)
			{
				rateUs.gameObject.SetActive(true);
			}
		}
        
        #region LevelUp
        if(isLevelUp)
		{
			levelUpScreen.SetActive(true);
	   		// tempLevel is the saved XP level plus one. Its text is counted up from 0 by
	   		// AnimateTextRealTime and also set directly to the final value.
	   		int tempLevel = PreferenceManager.getXpLevel()+1;
	   		Methods.AnimateTextRealTime(this,txtLevelCount, 0, tempLevel, 0.2f);
			txtLevelCount.text = tempLevel.ToString();
			EnergyHandler.Instance.fillFullEnergy();
			bar.updateBars();
		}
		#endregion
	}
	/// <summary>
	/// Thresholds scale with the enemy count. If TIME_PER_KILL times totalEnemies is 10, silver is
	/// ceil(5) = 5 and bronze is ceil(8) = 8. A levelTime of 5 gives GOLD, 7 gives SILVER and 9
	/// gives BRONZE.
	/// </summary>
	private Constants.Medals calculateMedals(float levelTime){

		float gold = Constants.TIME_PER_KILL*Constants.totalEnemies;
		float silver = Mathf.Ceil(gold*0.5f);
		float bronze = Mathf.Ceil(gold*0.8f);
		if(levelTime<=silver)
			return Constants.Medals.GOLD;
		else if(levelTime<=bronze)
			return Constants.Medals.SILVER;
		else
			return Constants.Medals.BRONZE;
	}

	void checkUntouchable(){
		int levelNumber = PreferenceManager.getLevelNumber();
		switch (levelNumber) {

		case 2: PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_LEVEL_2");
			break;
		case 16: PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_LEVEL_16");

			break;
		case 31: PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_LEVEL_31");
			break;
		}
	}
	void checkUnlockedGuns()
	{
		int xpLevel = PreferenceManager.getXpLevel();
		for(int i=1;i<4;i++)
		{
			if(xpLevel >= STATCONSTANTS.GunUnlockXp[i])
			{
			}
		}
	}

	/// <summary>
	/// Each kill is worth 50 points. In timed missions, 7 kills give 350. In other missions, kills
	/// are totalEnemies minus the units still alive, so 20 enemies with 5 left give 750.
	/// </summary>
	int getScore()
	{
		if(Constants.currentMissionType == Constants.MissionType.Timed){
			Debug.Log("Total : "+Constants.totalSpawn);
			Debug.Log("Remaining : "+Constants.total_kill);
			int temp = Constants.total_kill*50;
			return temp;
		}
		else{
			Debug.Log("Total : "+Constants.totalEnemies);
			Debug.Log("Remaining : "+LMC.g_enemyUnitsRemaining);
			int temp = (Constants.totalEnemies-LMC.g_enemyUnitsRemaining)*50;
			return temp;
		}
	}

	/// <summary>
	/// First link of the animation chain. Each step starts the next from its completion callback,
	/// so reordering means rewiring those callbacks rather than moving calls.
	/// </summary>
	void animateStats()
	{
		LeanTween.moveLocalY(OtherRoot, -78f, 0.5f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true).setOnComplete(MissionCountAnim);

	}

	void MissionCountAnim()
	{
		// The victory banner slides in and the win animation plays only on a win. The stat
		// counters animate in both cases.
		if (!Constants.isGameOver) {
			LeanTween.moveLocalY (VictoryText, -600, 0.7f).setUseEstimatedTime (true).setOnComplete (PlayWinAnimation);
		}
		StartCoroutine (StatAnimate());
	}

	IEnumerator StatAnimate()
	{
		// Real time, so the wait also ends while the game is paused with timeScale set to 0.
		yield return new WaitForSecondsRealtime (0.5f);
		// Each counter grows to double size and then shrinks back. Only the shrink's completion
		// moves on to the next counter, so a counter that is missing stops the rest of the chain.
		LeanTween.scale (MissionCount, Vector3.one*2, CountsAnimDuration).setOnComplete (()=>{
			LeanTween.scale (MissionCount, Vector3.one, CountsAnimDuration).setOnComplete(HeadshotCountAnim).setUseEstimatedTime(true);
		}
		).setUseEstimatedTime(true);
	}

	void PlayWinAnimation()
	{
		WinAnimation.Play ();
	}

	void HeadshotCountAnim()
	{
		LeanTween.scale (HeadshotCount, Vector3.one*2, CountsAnimDuration).setOnComplete (()=>{
			LeanTween.scale (HeadshotCount, Vector3.one, CountsAnimDuration).setOnComplete(ScoreCountAnim).setUseEstimatedTime(true);
		}
		).setUseEstimatedTime(true);
	}

	void ScoreCountAnim()
	{
		LeanTween.scale (ScoreCount, Vector3.one*2, CountsAnimDuration).setOnComplete (()=>{
			LeanTween.scale (ScoreCount, Vector3.one, CountsAnimDuration).setOnComplete(CoinAnim).setUseEstimatedTime(true);
		}
		).setUseEstimatedTime(true);
	}

	#region  REWARDS

	void CashAnim()
	{
		LeanTween.scale (CashImage, Vector3.one*2, ObjectsAnimDuration).setOnComplete (()=>{
			LeanTween.scale (CashImage, Vector3.one, ObjectsAnimDuration).setUseEstimatedTime(true);
		}
		).setUseEstimatedTime(true);

		LeanTween.scale (CashValueText, Vector3.one*2, ObjectsAnimDuration).setOnComplete (()=>{
			LeanTween.scale (CashValueText, Vector3.one, ObjectsAnimDuration).setUseEstimatedTime(true);
		}
		).setUseEstimatedTime(true);
	}

	/// <summary>
	/// The coin icon's shrink leads to the cash pulse, and the coin text's shrink leads to
	/// showAdds. These are two independent branches that both start here.
	/// </summary>
	void CoinAnim()
	{
		LeanTween.scale (CoinImage, Vector3.one*2, ObjectsAnimDuration).setOnComplete (()=>{
			LeanTween.scale (CoinImage, Vector3.one, ObjectsAnimDuration).setUseEstimatedTime(true).setOnComplete(CashAnim).setUseEstimatedTime(true);
		}
		).setUseEstimatedTime(true);

		LeanTween.scale (CoinValueText, Vector3.one*2, ObjectsAnimDuration).setOnComplete (()=>{
			LeanTween.scale (CoinValueText, Vector3.one, ObjectsAnimDuration).setUseEstimatedTime(true).setOnComplete(showAdds);
		}
		).setUseEstimatedTime(true);
	}
	#endregion
	/// <summary>
	/// Reveals the next destroyed-section label and scales its section to full size over 0.1
	/// seconds, then moves the counter on.
	/// </summary>
	void animDone()
	{
		DestroyText [counter].SetActive (true);
		LeanTween.scale (DestroySections [counter].gameObject, new Vector3 (1f, 1f, 1f),0.1f).setUseEstimatedTime(true);
		counter++;
	}
	void showAdds()
	{
		Debug.Log ("****************Mopub-LevelWinFail");
		AdManager.ShowPHContent ("level_complete");
	}

	#region LevelFail/Win
	/// <summary>
	/// Cash and Coins here are locals that hide the fields of the same names, so the field defaults
	/// are not what gets paid out.
	/// </summary>
	void setValues () {

		float playerHealth = player.getHealth ();

		//get enemy units count
		
		spawnManager = GameObject.FindGameObjectWithTag ("SpawnManager").GetComponent<EnemySpawnManager> ();
		
		
		// Kill bonus is always paid; stage completion cash is added only on a win. Coins are 1 on
		// a win and 0 on a fail.
		int Cash = (Constants.killBonus) + (Constants.isGameOver ? 0 : levelManager.calculateStageCompletionCash()) ;
		int Coins = (Constants.isGameOver)?0:1;
		CashText.text = Cash.ToString();
		CoinsText.text = Coins.ToString();
		//if player has low health
		if (playerHealth < 0)
			playerHealth = 0;

		Debug.Log("ConstantGameOver=="+Constants.isGameOver);
		if (Constants.isGameOver)
		{
			// Skip price grows with the level: base times (level + 1). With a base of 10 on level
			// 3, it is 40.
			Constants.SkipPrice = Constants.SkipBasePrice+(Constants.CurrentLevel*Constants.SkipBasePrice);
			PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_LEVEL_FAIL");
			Constants.isGameLost = true;
			Constants.EventStringGamePlay += ":LevelFail";
			GAManager.Instance.LogDesignEvent(Constants.EventStringGamePlay);
			GAManager.Instance.LogDesignEvent("Level"+Constants.CurrentLevel.ToString()+":Fail");
			Methods.playSound (failSound);
			Coins = 0;
			WinText.gameObject.SetActive(false);
			btnRetry.SetActive(true);
			btnContinue.SetActive(false);
			FailText.SetActive(true);
			WinText.gameObject.SetActive(false);
			CoinsText.text= Coins.ToString();
		}
		else
		{
			Constants.EventStringGamePlay += ":LevelComplete";
			GAManager.Instance.LogDesignEvent(Constants.EventStringGamePlay);
			Constants.isGameLost = false;
			PreferenceManager.MissionTypeCounter++;
			// A weapon tried out for this level is handed back: the previous gun is reselected and
			// the try-out count rises, on a win only.
			if(Constants.isWeaponTryOut){
				Constants.isWeaponTryOut = false;
				PreferenceManager.setSelectedGun(Constants.PrevWeaponId);
				PreferenceManager.CurrentWeaponTryout++;
			}
			GAManager.Instance.LogDesignEvent("Level"+Constants.CurrentLevel.ToString()+":Success");
			Methods.playSound(completeSound);
			WinText.gameObject.SetActive(true);
			FailText.gameObject.SetActive(false);
			btnRetry.SetActive(false);
			btnContinue.SetActive(true);
		}



		// Payout happens after the win or fail branch, so on a fail the kill bonus is still banked
		// while coins stay 0.
		PreferenceManager.incrementPlayerCoins(Coins);
		PreferenceManager.incrementPlayerCash(Cash);
		txtLevel.text = Cash.ToString();
		txtScore.text = PreferenceManager.getPlayerCash().ToString();
	
		bar.updateCashAndGems();
	}
	#endregion

	//Restart Current level
	public void OnRetry()
	{
		AdManager.ShowMopUbAd ();
	
		// Without energy the player is sent to the menu instead of retrying. With energy, one
		// level's worth is consumed before the level is reloaded through the loading scene.
		if(!EnergyHandler.Instance.isEnergyAvailable()){
			Debug.Log("Not Enough Energy");
			Constants.reset ();
			Methods.resumeGame ();
			Constants.Current_Scene = Constants.Android_Scene.MENU;
			Application.LoadLevel("Menus");
		}
		else
		{

		    EnergyHandler.Instance.consumeEnergyForLevel();
			LeanTween.moveLocalY(VictoryText,120, 0.1f).setUseEstimatedTime(true);
			LeanTween.moveY(medalParent,240, 0.1f).setEase(LeanTweenType.easeOutBack).setDelay(0.1f).setUseEstimatedTime(true);
			Constants.isGotHit = false;
			Constants.reset ();
			Methods.resumeGame ();
			Methods.stopSound(failSound);
			// The loading scene reads LevelToLoad, so it must be set before LoadLevel. For level 4
			// it becomes lvl4.
			Constants.LevelToLoad = "lvl" + Constants.CurrentLevel;
			Constants.Current_Scene = Constants.Android_Scene.LOADING;
			
			Application.LoadLevel("LoadingScene");
		}
	}

	public void OnHome()
	{
        AdManager.ShowMopUbAd ();
		LeanTween.moveY(medalParent,240, 0.1f).setEase(LeanTweenType.easeOutBack).setDelay(0.1f).setUseEstimatedTime(true);
		Constants.isGotHit = false;
		Constants.reset ();
		Methods.resumeGame ();
		Constants.Current_Scene = Constants.Android_Scene.MENU;
		Application.LoadLevel("Menus");
		Constants.fromLevelComplete = false;
	}

	/// <summary>
	/// Moves to the next level and, while it is below 12, starts it through the level panel's
	/// fireGA. Reaching 12 or more goes home instead.
	/// </summary>
	public void onLevelSelection()
	{
		AdManager.ShowMopUbAd ();

		bar.gameObject.SetActive(true);

		Constants.LevelSwitchFromMenu=false;
		Methods.stopSound(completeSound);
		Constants.UNITS_IN_SCENE = 0;
        Constants.EventStringGamePlay = GAManager.GA_LevelScreen;
        GAManager.Instance.LogDesignEvent(GAManager.GA_LevelScreen);
        Constants.Current_Scene = Constants.Android_Scene.LEVELSELECT;
        Constants.prevScene = Constants.Android_Scene.MENU;
        Constants.CurrentLevel++;
        if(Constants.CurrentLevel>=12){
        	OnHome();
        }
        else{
            LevelSelectionPanel.GetComponent<LevelSelection>().fireGA();
        }
	}

	public void OnNext()
	{
        AdManager.ShowMopUbAd ();
		LeanTween.moveY(medalParent,240, 0.1f).setEase(LeanTweenType.easeOutBack).setDelay(0.1f).setUseEstimatedTime(true);
		Constants.isGotHit = false;
		if (OnContinuePressed != null){ 
			Constants.Current_Scene = Constants.Android_Scene.LEVELSELECT;
			OnContinuePressed ();
		}
		bar.LevelSelect.SetActive(true);
		
		Methods.stopSound(completeSound);
		this.gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Counts the text up from 0 to val1 over 2 seconds after a 1 second delay. The mesh travels as
	/// the update parameter to valueChanged.
	/// </summary>
	private void animateText(TextMesh txt, float val1) {
		LeanTween.value(gameObject, valueChanged, 0.0f, val1, 2.0f).setUseEstimatedTime(true).setOnUpdateParam(txt).setDelay(1);
	}

	/// <summary>
	/// On a successful payment this closes the screen the same way OnNext does. When coins are
	/// short it returns with nothing changed.
	/// </summary>
	public void OnSkipLevel(){
		// A coin balance of at least the price pays for the skip.
		if (PreferenceManager.getPlayerCoins() >= Constants.SkipPrice) {
						PreferenceManager.decrementPlayerCoins (Constants.SkipPrice);
		} else {
			return;
		}
				LeanTween.moveY (medalParent, 240, 0.1f).setEase (LeanTweenType.easeOutBack).setDelay (0.1f).setUseEstimatedTime (true);
				Constants.isGotHit = false;
				if (OnContinuePressed != null) { 
						Constants.Current_Scene = Constants.Android_Scene.LEVELSELECT;
						OnContinuePressed ();
				}
				bar.LevelSelect.SetActive (true);
		
				Methods.stopSound (completeSound);
				this.gameObject.SetActive (false);
	}


	void valueChanged(float val, object obj)
	{
		// The tweened float is truncated to an int for display, so 3.9 shows as 3.
		TextMesh MText = (TextMesh)obj;
		MText.text = ((int)val).ToString();
	}

	/// <summary>
	/// Silences every AudioSource on each object tagged enemy so enemy audio does not carry over
	/// into the result screen.
	/// </summary>
	void stopAllEnemySounds()
	{
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");
		
		for (int i=0; i<enemies.Length; i++) {
			
			AudioSource[] sounds = enemies [i].GetComponents<AudioSource> ();
			
			for (int j=0; j<sounds.Length; j++) {
				
				Methods.stopSound (sounds [j]);
			}
		}
	}
}
