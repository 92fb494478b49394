// The host's part: builds each scene in code as its scene file would (objects, tags, components
// and the inspector fields the scripts use), with blank placeholders for the art.
using UnityEngine;

public static class Scenes {

	/// <summary>
	/// Dispatches on the scene name: "lvl3" builds level 3, a name starting "lvl" without a number
	/// makes int.Parse throw, and an unknown name only logs an error.
	/// </summary>
	public static void Build(string name){
		if(name == "Menus"){
			BuildMenus(true);
		}else if(name == "LoadingScene"){
			Make("Loader").AddComponent<LoadingScript>();
		}else if(name.StartsWith("lvl")){
			BuildLevel(int.Parse(name.Substring(3)));
		}else{
			Debug.LogError("No scene named " + name);
		}
	}

	/// <summary>
	/// Defaults give an active, untagged root object; the tag is set before parenting and the
	/// active state last.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged"){
		GameObject go = new GameObject(name);
		go.tag = tag;
		if(parent != null){
			go.transform.parent = parent.transform;
		}
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Sets the local position, so a child's coordinates are relative to its parent; it returns the
	/// same object so calls can be chained.
	/// </summary>
	static GameObject Place(GameObject go, float x, float y, float z){
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static TextMesh Text(string name, GameObject parent, string text, bool active = true){
		TextMesh mesh = Make(name, parent, active).AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	// The top bar, the level map with its 20 nodes, and the store with its energy dialog.
	static LevelSelection BuildMenus(bool mapShown){
		GameObject barObj = Make("TopBar");
		TopBarScript bar = barObj.AddComponent<TopBarScript>();
		bar.txtEnergy = Text("EnergyText", barObj, "");
		bar.txtCash = Text("CashText", barObj, "");
		bar.txtCoins = Text("CoinsText", barObj, "");
		GameObject storeObj = Make("Store");
		NewStoreScript store = storeObj.AddComponent<NewStoreScript>();
		// The warning dialog starts hidden; NewStoreScript shows it when there is too little
		// energy to play.
		store.EnergyWarningDialog = Make("EnergyWarningDialog", storeObj, false);
		Text("EnergyWarningText", store.EnergyWarningDialog, "Not enough energy");
		// Only the "Menus" scene shows the map; levels build the same menus with it hidden.
		GameObject map = Make("LevelSelection", null, mapShown);
		LevelSelection selection = map.AddComponent<LevelSelection>();
		selection.tweenTime = 0.3f;
		selection.store = store;
		selection.topBar = bar;
		selection.levels = new GameObject[20];
		selection.LevelsText = new TextMesh[20];
		// Nodes sit 40 apart along x, so "Level1" is at 0 and "Level20" at 760; each label is its
		// number, "1" to "20", and starts hidden.
		for(int i = 0; i < 20; i++){
			GameObject node = Place(Make("Level" + (i + 1), map), i*40, 0, 0);
			node.AddComponent<Collider>();
			node.AddComponent<tk2dSprite>();
			selection.levels[i] = node;
			selection.LevelsText[i] = Text("LevelText" + (i + 1), node, (i + 1).ToString(), false);
		}
		selection.commingSoon = Text("ComingSoon", map, "Coming soon", false);
		selection.Dot = Make("Dot", map, false);
		// The top bar gets the same map object that LevelSelection is on.
		bar.LevelSelect = map;
		return selection;
	}

	static void BuildLevel(int level){
		// A level rebuilds the top bar, store and hidden map so the results screen can return to
		// that map.
		LevelSelection selection = BuildMenus(false);

		// The pivot stands at (0, 2, -5); the camera is its child and the one object tagged
		// "MainCamera".
		GameObject pivot = Place(Make("CameraPivot"), 0, 2, -5);
		GameObject camObj = Make("Main Camera", pivot, true, "MainCamera");
		camObj.AddComponent<Camera>();
		CameraFollowExample follow = camObj.AddComponent<CameraFollowExample>();
		CNJoystick stick = Make("Joystick").AddComponent<CNJoystick>();
		CNJoystick aimStick = Make("AimJoystick").AddComponent<CNJoystick>();
		GameObject fireButton = Make("FireButton");

		GameObject playerObj = Make("Player", null, true, "Player");
		playerObj.AddComponent<Rigidbody>();
		playerObj.AddComponent<Collider>();
		// PlayerControl2 goes on first so it is already on the object when PlayerScript's Awake
		// looks it up.
		PlayerControl2 control = playerObj.AddComponent<PlayerControl2>();
		PlayerScript player = playerObj.AddComponent<PlayerScript>();
		control.MovementJoystick = stick;
		control.playerAnimator = Make("PlayerModel", playerObj).AddComponent<Animator>();
		control.cameraPivot = pivot.transform;
		control.cam = follow;
		control.controller = camObj.AddComponent<MouseLook>();
		control.camMain = camObj.GetComponent<Camera>();
		control.SwordCollider = Make("Sword", playerObj).AddComponent<Collider>();
		control.fireEffect = Text("AttackPrompt", null, "Attack!", false).gameObject;
		control.modeImage = new tk2dSprite[] { Text("ModeImage", null, "Sneak up and strangle", false).gameObject.AddComponent<tk2dSprite>() };
		control.backPosition = Place(Make("BackPosition", playerObj), 0, 0, -1).transform;
		// Only level 1 gets the tutorial; in other levels introScript is left unset.
		if(level == 1){
			GameObject introObj = Make("GameIntro");
			GameIntro intro = introObj.AddComponent<GameIntro>();
			intro.screens = new GameObject[3];
			string[] tips = { "Move with the joystick", "Sneak up behind the enemy", "Press Fire to strangle" };
			// All three screens start hidden; GameIntro's OnEnable then shows the first one.
			for(int i = 0; i < 3; i++){
				intro.screens[i] = Text("IntroScreen" + (i + 1), introObj, tips[i], false).gameObject;
			}
			control.introScript = intro;
		}

		GameObject hudObj = Make("Hud", null, true, "Hud");
		HudScript hud = hudObj.AddComponent<HudScript>();
		hud.aim = Make("Aim", hudObj, false);
		hud.hudPanel = Make("HudPanel", hudObj, false);
		hud.totalUnitsDialogue = Make("TotalUnitsDialogue", hudObj, false);
		hud.txtTotalUnits = Text("TotalUnitsText", hud.totalUnitsDialogue, "");

		GameObject points = Make("HeliPoints");
		// Four waypoints, named "1" to "4", lie on a circle of radius 200 at height 50: at about
		// (200, 50, 0), (0, 50, 200), (-200, 50, 0) and (0, 50, -200). Each holds the helicopter
		// for 1 second.
		for(int i = 0; i < 4; i++){
			float angle = i*Mathf.PI/2;
			Place(Make((i + 1).ToString(), points), 200*Mathf.Cos(angle), 50, 200*Mathf.Sin(angle)).AddComponent<PointData>().delay = 1;
		}
		// The helicopter starts at (0, 50, -400), 150 units short of where the intro tween ends.
		GameObject heliObj = Place(Make("Helicopter"), 0, 50, -400);
		MoveHeli heli = heliObj.AddComponent<MoveHeli>();
		heli.movePointParent = points;
		heli.Hud = hud;
		heli.movementSpeed = 20;
		heli.rotationSpeed = 2;
		hud.heli = heli;
		// The intro flight; its end sends onHeliReached, as the intro animation's event does.
		LeanTween.move(heliObj, new Vector3(0, 50, -250), 3f).setOnComplete(heli.onHeliReached);

		GameObject spawnObj = Make("SpawnManager", null, true, "SpawnManager");
		EnemySpawnManager spawn = spawnObj.AddComponent<EnemySpawnManager>();
		// There are five points and five pooled soldiers, one per point.
		spawn.spawnPoints = new SpawnPoint[5];
		spawn.enemyPool = new EnemySoldierScript[5];
		for(int i = 0; i < 5; i++){
			float angle = i*2*Mathf.PI/5;
			// Points lie on a circle of radius 15 at ground level, 72 degrees apart: the first is
			// at (15, 0, 0).
			SpawnPoint point = Place(Make("SpawnPoint" + (i + 1), spawnObj), 15*Mathf.Cos(angle), 0, 15*Mathf.Sin(angle)).AddComponent<SpawnPoint>();
			// The point refers to its own transform, whose position spawnEnemy copies to the
			// soldier.
			point.spawnPoint = point.transform;
			spawn.spawnPoints[i] = point;
			spawn.enemyPool[i] = MakeSoldier("Soldier" + (i + 1));
		}
		hud.spawnManager = spawn;

		hud.levelCompleteFail = MakeResults(hud, player, selection, stick, aimStick, fireButton, pivot);
	}

	static EnemySoldierScript MakeSoldier(string name){
		// Soldiers start inactive and tagged "enemy"; the spawn manager treats an inactive soldier
		// as free to use.
		GameObject go = Make(name, null, false, "enemy");
		go.AddComponent<Collider>();
		NavMeshAgent agent = go.AddComponent<NavMeshAgent>();
		agent.stoppingDistance = 0.9f;
		agent.speed = 1.2f;
		EnemySoldierScript soldier = go.AddComponent<EnemySoldierScript>();
		soldier.fireDamage = 35;
		soldier.model = Make("SoldierModel", go);
		soldier.model.AddComponent<Animator>();
		// The strangling position is a child just behind the soldier, at local z -0.15.
		soldier.strangling_position = Place(Make("StranglingPosition", go), 0, 0, -0.15f);
		Zombie zombie = go.AddComponent<Zombie>();
		zombie.navAgent = agent;
		// The anim script goes on the model next to its Animator, because its Awake reads the
		// Animator from its own object.
		zombie.anim = soldier.model.AddComponent<SoldierAnimScript>();
		// The arm trigger sits 0.2 in front of the soldier with radius 0.35.
		Collider arm = Place(Make("Arm", go, true, "ZombiesArm"), 0, 0, 0.2f).AddComponent<Collider>();
		arm.radius = 0.35f;
		arm.isTrigger = true;
		return soldier;
	}

	// The results screen, with every field it uses.
	static LevelCompleteFailScript MakeResults(HudScript hud, PlayerScript player, LevelSelection selection, CNJoystick stick, CNJoystick aimStick, GameObject fireButton, GameObject pivot){
		// The results screen starts hidden; HudScript activates it when the level is won or lost.
		GameObject root = Make("LevelCompleteFail", null, false);
		LevelCompleteFailScript results = root.AddComponent<LevelCompleteFailScript>();
		results.rateUs = Text("RateUs", root, "Rate us!", false).gameObject.AddComponent<RateUsScript>();
		results.hud = hud;
		results.player = player;
		results.failSound = root.AddComponent<AudioSource>();
		results.completeSound = root.AddComponent<AudioSource>();
		results.CashText = Text("CashEarned", root, "");
		results.CoinsText = Text("CoinsEarned", root, "");
		results.WinText = Text("WinText", root, "Level complete", false).gameObject;
		results.FailText = Text("FailText", root, "Level failed", false).gameObject;
		results.btnRetry = Text("btnRetry", root, "Retry", false).gameObject;
		results.btnContinue = Text("btnContinue", root, "Next", false).gameObject;
		// The skip button is a child of the fail text, so it shows only while that text is active.
		results.btnSkipLevel = Text("btnSkipLevel", results.FailText, "Skip level").gameObject;
		results.medalParent = Make("Medals", root);
		// The results screen is given the menu map built with this level, so it can return to it.
		results.LevelSelectionPanel = selection.gameObject;
		results.OtherRoot = Make("OtherRoot", root);
		results.VictoryText = Make("VictoryText", root);
		results.WinAnimation = Make("WinAnimation", root).AddComponent<tk2dSpriteAnimator>();
		results.MissionCount = Make("MissionCount", root);
		results.HeadshotCount = Make("HeadshotCount", root);
		results.ScoreCount = Make("ScoreCount", root);
		results.CoinImage = Make("CoinImage", root);
		results.CashImage = Make("CashImage", root);
		results.CoinValueText = Make("CoinValueText", root);
		results.CashValueText = Make("CashValueText", root);
		results.txtLevel = Text("txtLevel", root, "");
		results.txtHeadshots = Text("txtHeadshots", root, "");
		results.txtScore = Text("txtScore", root, "");
		results.levelUpScreen = Make("LevelUpScreen", root, false);
		results.txtLevelCount = Text("txtLevelCount", results.levelUpScreen, "");
		results.controller1 = stick;
		results.controller2 = aimStick;
		results.fireButton = fireButton;
		results.PlayerCam = pivot;
		return results;
	}
}
