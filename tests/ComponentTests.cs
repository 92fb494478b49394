/*
 * Tests single game components by building bare GameObjects that hold only the parts each
 * component reads. Each test then drives them with GameTest's 30 fps Run loop and checks
 * positions, animator states, drawn GUI items and written files. Make and Clips are the shared
 * builders: Make places a named object, and Clips adds an Animation with empty clips under the
 * given names so that IsPlaying and name lookups have something to match. Only the first test
 * loads a scene. The others start from the empty scene that GameTest's constructor leaves, and the
 * screenshot test also changes the process working directory and restores it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-alone components, each on objects built as a scene would hold them.
public class ComponentTests : GameTest {

	/// <summary>
	/// Places a named object at the given world position; the coordinates default to zero, so
	/// Make("Cube") sits at the origin.
	/// </summary>
	static GameObject Make(string name, float x = 0, float y = 0, float z = 0){
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Each clip is added under the same name it carries, so clips["Swim"] and IsPlaying("walk")
	/// find it by that name.
	/// </summary>
	static Animation Clips(GameObject go, params string[] names){
		Animation animation = go.AddComponent<Animation>();
		foreach(string name in names){
			animation.AddClip(new AnimationClip { name = name }, name);
		}
		return animation;
	}

	/// <summary>
	/// Puts the first pooled enemy from the lvl1 spawn manager 20 units ahead of the pivot as a
	/// Zombie target, with its NavMeshAgent off so it stays where it was placed.
	/// </summary>
	[Fact]
	public void ShooterRunsIdlesAimsStrafesAndHitsAZombieAlongThePivot(){
		Load("lvl1");
		GameObject pivot = Find("CameraPivot");
		GameObject soldier = Find<HudScript>("Hud").spawnManager.enemyPool[0].gameObject;
		soldier.tag = "Zombie";
		soldier.transform.position = new Vector3(0, 2, 20);
		soldier.SetActive(true);
		soldier.GetComponent<NavMeshAgent>().enabled = false;
		GameObject shooter = Make("Shooter", 5, 0, 0);
		// The shooter stays inactive until the joystick, animator, pivot and camera are assigned,
		// so the component starts up with all of its references set.
		shooter.SetActive(false);
		PlayerControl control = shooter.AddComponent<PlayerControl>();
		CNJoystick stick = Make("ShooterStick").AddComponent<CNJoystick>();
		control.MovementJoystick = stick;
		control.playerAnimator = Make("ShooterModel").AddComponent<Animator>();
		control.cameraPivot = pivot.transform;
		control.cam = Find<CameraFollowExample>("Main Camera");
		shooter.SetActive(true);
		// Two frames of 1/30 s each run before Fire is called.
		Run(2/30f);
		control.Fire();
		// Fire is expected to reach the zombie and leave its animation handler on state 4.
		Assert.Equal(4, soldier.GetComponent<Zombie>().anim.LastState);
		// A touch with no movement, then a lift, is expected to leave the animator on Aim; calling
		// Aim then switches back to Idle and takes the camera out of aim view.
		stick.Touch();
		stick.Lift();
		Assert.Equal((int)PlayerControl.AnimState.Aim, control.playerAnimator.GetInteger("State"));
		control.Aim();
		Assert.Equal((int)PlayerControl.AnimState.Idle, control.playerAnimator.GetInteger("State"));
		Assert.False(control.cam.isAimView);
		stick.Touch();
		stick.Move(new Vector2(0, 1));
		Assert.Equal((int)PlayerControl.AnimState.Run, control.playerAnimator.GetInteger("State"));
		// One second of forward stick, which is 30 frames, is expected to carry the shooter from z
		// 0 to beyond 4.
		Run(1);
		Assert.True(shooter.transform.position.z > 4);
		stick.Lift();
		control.Aim();
		Assert.True(control.cam.isAimView);
		// While aiming, a sideways stick is expected to give the right strafe state, and a second
		// of it moves the shooter from x 5 to past 9.
		stick.Touch();
		stick.Move(new Vector2(1, 0));
		Run(1);
		Assert.Equal((int)PlayerControl.AnimState.AimRightWalk, control.playerAnimator.GetInteger("State"));
		Assert.True(shooter.transform.position.x > 9);
		// Leaving aim while the stick is still held returns the state to Run, and lifting the
		// stick after that gives Idle.
		control.Aim();
		Assert.Equal((int)PlayerControl.AnimState.Run, control.playerAnimator.GetInteger("State"));
		Run(0.6f);
		stick.Lift();
		Assert.Equal((int)PlayerControl.AnimState.Idle, control.playerAnimator.GetInteger("State"));
	}

	/// <summary>
	/// The zombie handler gets only walk, hit1, hit2 and fallBack clips; two Hit calls in a row are
	/// expected to end on hit2.
	/// </summary>
	[Fact]
	public void AnimationScriptsPlayEachStatesClip(){
		GameObject zombie = Make("Zombie");
		Animation clips = Clips(zombie, "walk", "hit1", "hit2", "fallBack");
		ZombieAnimationHandler handler = zombie.AddComponent<ZombieAnimationHandler>();
		handler.playAnimation(ZombieAnimationHandler.AnimState.Walk);
		Assert.True(clips.IsPlaying("walk"));
		handler.playAnimation(ZombieAnimationHandler.AnimState.Hit);
		handler.playAnimation(ZombieAnimationHandler.AnimState.Hit);
		Assert.True(clips.IsPlaying("hit2"));
		handler.playAnimation(ZombieAnimationHandler.AnimState.Die);
		Assert.True(clips.IsPlaying("fallBack"));
		handler.playAnimation(ZombieAnimationHandler.AnimState.Attack);
		Assert.True(clips.IsPlaying("attack1") || clips.IsPlaying("attack2"));

		GameObject shark = Make("Shark");
		shark.SetActive(false);
		SharkAnimScript sharkScript = shark.AddComponent<SharkAnimScript>();
		sharkScript.crocAnim = Clips(Make("Croc"), "Idle", "Swim", "Die", "Bite_Attack");
		sharkScript.sharkAnim = Clips(Make("SharkModel"), "Idle", "Swim", "Die", "Bite_Attack");
		// SwimAnimSpeed is 2 at the first activation and 3 before the second, yet both Swim states
		// are expected at speed 2, so only the value from the first activation counts.
		sharkScript.SwimAnimSpeed = 2;
		shark.SetActive(true);
		sharkScript.SwimAnimSpeed = 3;
		shark.SetActive(false);
		shark.SetActive(true);
		Assert.Equal(2f, sharkScript.crocAnim["Swim"].speed);
		Assert.Equal(2f, sharkScript.sharkAnim["Swim"].speed);
		// Playing SWIM with loop set gives the clip WrapMode.Loop. Playing NONE afterwards is
		// expected to leave Swim running while getCurrentAnim reports NONE; only stopAnimation
		// halts it.
		sharkScript.playAnimation(SharkAnimScript.AnimState.SWIM, true);
		Assert.True(sharkScript.crocAnim.IsPlaying("Swim"));
		Assert.Equal(WrapMode.Loop, sharkScript.crocAnim.GetClip("Swim").wrapMode);
		sharkScript.playAnimation(SharkAnimScript.AnimState.NONE, false);
		Assert.True(sharkScript.crocAnim.IsPlaying("Swim"));
		Assert.Equal(SharkAnimScript.AnimState.NONE, sharkScript.getCurrentAnim());
		sharkScript.stopAnimation();
		Assert.False(sharkScript.crocAnim.IsPlaying("Swim"));
	}

	[Fact]
	public void GunFlashesAndReloadsAndRocketsFly(){
		GameObject gunObj = Make("Gun");
		Animation clips = Clips(gunObj, "shot", "reload");
		AudioSource shot = gunObj.AddComponent<AudioSource>();
		TBullGunScript gun = gunObj.AddComponent<TBullGunScript>();
		gun.Muzzle = Make("Muzzle");
		gun.reloadSound = Make("ReloadSound").AddComponent<AudioSource>();
		gun.fire();
		Assert.True(gun.Muzzle.activeSelf && shot.isPlaying && clips.IsPlaying("shot"));
		// Run(0.1f) is three frames, after which the muzzle flash object is expected to be hidden
		// again.
		Run(0.1f);
		Assert.False(gun.Muzzle.activeSelf);
		gun.reload();
		Assert.True(clips.IsPlaying("reload") && gun.reloadSound.isPlaying);

		RocketScript rocket = Make("Rocket").AddComponent<RocketScript>();
		rocket.movementSpeed = 10;
		// At movementSpeed 10, one second of 30 frames is expected to move the rocket 10 units
		// along z; getDamage returns the 7 passed to fire.
		rocket.fire(7);
		Run(1);
		Assert.Equal(7, rocket.getDamage());
		Assert.Equal(10f, rocket.transform.position.z, 0);

		ShipRocketScript shipRocket = Make("ShipRocket").AddComponent<ShipRocketScript>();
		shipRocket.movementSpeed = 10;
		Transform target = Make("Target", 100, 0, 0).transform;
		// Fired at a target 100 units along x, the ship rocket is expected to climb above 20
		// within three seconds. In the next second it turns to within one degree of the target and
		// starts to descend.
		shipRocket.fire(3, target);
		Run(3);
		float height = shipRocket.transform.position.y;
		Assert.True(height > 20);
		Run(1);
		Vector3 heading = shipRocket.transform.forward;
		Assert.True(Vector3.Angle(heading, target.position - shipRocket.transform.position) < 1);
		Assert.True(shipRocket.transform.position.y < height);
	}

	/// <summary>
	/// A unit 10 units in front of the tagged main camera gets a health bar that draws two items,
	/// the second 14 wide at x 640. Nothing is drawn while the game is over or paused.
	/// </summary>
	[Fact]
	public void HealthBarAndAimBoxDrawOverTheirObjects(){
		GameObject cam = Make("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		GameObject unit = Make("Unit", 0, 0, 10);
		HealthScript bar = unit.AddComponent<HealthScript>();
		bar.renderObject = unit;
		unit.AddComponent<Renderer>();
		bar.setHealth(0.5f);
		Run(2/30f);
		Assert.Equal(2, Engine.Drawn.Count);
		Assert.Equal(14f, Engine.Drawn[1].rect.width);
		Assert.Equal(640f, Engine.Drawn[1].rect.x, 1);
		Constants.isGameOver = true;
		Run(1/30f);
		Assert.Empty(Engine.Drawn);
		Constants.isGameOver = false;
		Methods.pauseGame();
		Run(1/30f);
		Assert.Empty(Engine.Drawn);
		Methods.resumeGame();
		// Removing the bar leaves the aim box as the only thing drawn, which the later Single
		// checks rely on.
		UnityEngine.Object.Destroy(bar);

		// With the unit straight ahead of the camera, the 100 by 100 box reports "Box In Rect".
		// Moving the unit 5 units sideways at depth 10 is expected to take it out of the box and
		// show the title text instead.
		RectScript aimBox = Make("AimBox").AddComponent<RectScript>();
		aimBox.width = 100;
		aimBox.height = 100;
		aimBox.cubePos = unit;
		Run(2/30f);
		Assert.Equal("Box In Rect", Engine.Drawn.Single().text);
		unit.transform.position = new Vector3(5, 0, 10);
		Run(1/30f);
		Assert.Equal("This is a title", Engine.Drawn.Single().text);
	}

	[Fact]
	public void SceneMoversScrollOrbitPickTurnAndSlide(){
		GameObject strip = Make("Strip");
		ParallexHandler parallax = strip.AddComponent<ParallexHandler>();
		parallax.ParrallexComponents = new[] { Make("Piece1"), Make("Piece2"), Make("Piece3") };
		foreach(GameObject piece in parallax.ParrallexComponents){
			piece.SetActive(false);
		}
		// At speed 30, half a second moves the strip to x -15. Another half second would reach
		// -30, past the exit distance of -20, yet the strip is expected back between -10 and 0, so
		// crossing ExitDistance sends it back toward the start.
		parallax.MovementSpeed = 30;
		parallax.ExitDistance = -20;
		Run(0.5f);
		Assert.Equal(-15f, strip.transform.position.x, 1);
		// All three pieces start inactive, and at least one is expected to be switched on within
		// the first half second.
		Assert.Contains(parallax.ParrallexComponents, p => p.activeSelf);
		Run(0.5f);
		Assert.InRange(strip.transform.position.x, -10f, 0f);

		// Starting 5 units from the Cube-tagged object at the origin, the plane is expected to be
		// 2 units from it after half a second, on the side with z below -1.
		Make("Cube").tag = "Cube";
		GameObject plane = Make("Plane", 5, 0, 0);
		plane.AddComponent<PlaneAroundScript>();
		Run(0.5f);
		Assert.Equal(2f, plane.transform.position.magnitude, 2);
		Assert.True(plane.transform.position.z < -1);

		GameObject models = Make("Models");
		// The selection is built inactive so that its models, render models and health bar are
		// assigned before it runs. Exactly one model is expected to be shown, and the bar follows
		// the render object at that model's index.
		models.SetActive(false);
		PlaneModelSeletion selection = models.AddComponent<PlaneModelSeletion>();
		selection.Models = new[] { Make("Model1"), Make("Model2"), Make("Model3") };
		selection.renderModels = new[] { Make("Render1"), Make("Render2"), Make("Render3") };
		selection.healthScript = Make("Bar").AddComponent<HealthScript>();
		selection.healthScript.enabled = false;
		models.SetActive(true);
		int shown = Array.FindIndex(selection.Models, m => m.activeSelf);
		Assert.Single(selection.Models, m => m.activeSelf);
		Assert.Same(selection.renderModels[shown], selection.healthScript.renderObject);

		RotateCamera turner = Make("Turner").AddComponent<RotateCamera>();
		turner.environmentCamera = Make("EnvironmentCamera").transform;
		// Turning at 45 degrees per second for one second is expected to give a y angle of 45.
		turner.cameraRotSpeed = 45;
		Run(1);
		Assert.Equal(45f, turner.environmentCamera.eulerAngles.y, 1);

		GameObject pause = Make("Pause");
		pause.SetActive(false);
		PauseScript slider = pause.AddComponent<PauseScript>();
		slider.Root = Make("PauseRoot", 0, 370, 0);
		// The panel is switched on while the game is paused, yet it is still expected to slide
		// from local y 370 to 0 within 0.8 s. Switching it off returns it to 370 within 0.2 s.
		Methods.pauseGame();
		pause.SetActive(true);
		Run(0.8f);
		Assert.Equal(0f, slider.Root.transform.localPosition.y, 1);
		pause.SetActive(false);
		Run(0.2f);
		Assert.Equal(370f, slider.Root.transform.localPosition.y, 1);
	}

	[Fact]
	public void SpaceTakesNumberedScreenshotsAndWaitSceneLoadsTheMenus(){
		// The screenshot files are checked by relative path, so the working directory points at a
		// new temporary folder and is restored in finally even if an assertion fails.
		string folder = Directory.CreateTempSubdirectory().FullName;
		string working = Environment.CurrentDirectory;
		Environment.CurrentDirectory = folder;
		try {
			Make("Camera").AddComponent<ScreenshotScript>();
			Engine.PressKey(KeyCode.Space);
			Run(1/30f);
			Assert.True(File.Exists("screenshot0.png"));
			// A frame without a key press must not write a second file; only the next Space writes
			// screenshot1.png.
			Run(1/30f);
			Assert.False(File.Exists("screenshot1.png"));
			Engine.PressKey(KeyCode.Space);
			Run(1/30f);
			Assert.True(File.Exists("screenshot1.png"));
		} finally {
			Environment.CurrentDirectory = working;
		}
		// WaitScene is expected to switch to Menus between 0.9 s and 1.1 s; before that the level
		// name is empty because no scene was loaded.
		Make("Wait").AddComponent<WaitScene>();
		Run(0.9f);
		Assert.Equal("", Application.loadedLevelName);
		Run(0.2f);
		Assert.Equal("Menus", Application.loadedLevelName);
	}
}
