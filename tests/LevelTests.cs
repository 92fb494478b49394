/*
 * Loads lvl1 and checks whole-level behaviour over simulated time. This covers the helicopter's
 * intro flight and exit, spawning and HUD counts, strangling every enemy to a win, enemy damage
 * leading to a loss, joystick movement states, tutorial screens, and the soldier's chase and
 * recovery from a hit. Run counts time in 30 fps frames, so each time limit is set a few frames
 * either side of the moment it tests.
 */
using UnityEngine;
using Xunit;

// A level as the example's scene joins it: helicopter, player, HUD, spawn manager and soldiers.
public class LevelTests : GameTest {

	static float Distance(GameObject a, GameObject b){
		return Vector3.Distance(a.transform.position, b.transform.position);
	}

	[Fact]
	public void HelicopterFliesTheWaypointsThenSpawningStartsAndItLeavesOnTheWin(){
		// The tutorial is marked as shown first. Then 93 frames end the intro, the first unit is
		// expected between 12.9 s and 13.1 s, and a second later the HUD shows 3 units.
		PreferenceManager.setGameTutorialShown();
		Load("lvl1");
		MoveHeli heli = Find<MoveHeli>("Helicopter");
		Run(3.1f);
		Assert.False(Constants.isIntro);
		Vector3 reached = heli.transform.position;
		Run(9.8f);
		Assert.NotEqual(reached, heli.transform.position);
		Assert.Equal(0, Constants.UNITS_IN_SCENE);
		Run(0.2f);
		Assert.Equal(1, Constants.UNITS_IN_SCENE);
		Assert.NotNull(Find("HudPanel"));
		Run(1);
		Assert.Equal("3", Find<TextMesh>("TotalUnitsText").text);
		heli.ShowGun();
		Assert.NotNull(Find("Aim"));
		float height = heli.transform.position.y;
		// After onLevelComplete the helicopter is expected to climb more than 5 units in two
		// seconds.
		heli.onLevelComplete();
		Run(2);
		Assert.True(heli.transform.position.y > height + 5);
	}

	[Fact]
	public void StranglingEveryEnemyWinsTheLevel(){
		Load("lvl1");
		GameObject player = Find("Player");
		PlayerControl2 control = player.GetComponent<PlayerControl2>();
		HudScript hud = Methods.getHud();
		MoveHeli heli = Find<MoveHeli>("Helicopter");
		// After 8.5 s a target is within reach. The loop then runs for at most 40 s, or 1200
		// frames, calls Fire again on every frame the fire effect shows, and stops as soon as the
		// results panel appears.
		Run(8.5f);
		GameObject first = control.getClosetTarget();
		control.Fire();
		Assert.Equal(1, Constants.UNITS_IN_SCENE);
		bool introShown = false;
		for(int frame = 0; frame < 30*40 && !hud.levelCompleteFail.gameObject.activeSelf; frame++){
			Engine.Frame(1/30f);
			if(control.fireEffect.activeSelf){
				Assert.True(Distance(control.getClosetTarget(), player) < 1.3f);
				// The tutorial is not marked shown here, so the third intro screen must appear at
				// some point during the strangling.
				introShown |= Find("IntroScreen3") != null;
				control.Fire();
			}
		}
		Assert.True(introShown);
		Assert.Equal(0f, first.GetComponent<EnemySoldierScript>().health);
		Assert.Equal(ANIMSTATES.SOLDIER.DEATH, first.GetComponent<Zombie>().anim.LastState);
		// All three level 1 enemies die, the win text shows and the saved level progress moves to
		// 2.
		Assert.Equal(3, Constants.total_kill);
		Assert.True(hud.levelCompleteFail.WinText.activeSelf);
		Assert.Equal(2, PreferenceManager.getLevelNumber());
		float height = heli.transform.position.y;
		Run(1);
		Assert.True(heli.transform.position.y > height);
	}

	[Fact]
	public void EnemyArmsHurtThePlayerUntilTheLevelFails(){
		Load("lvl1");
		PlayerScript player = Find<PlayerScript>("Player");
		LevelCompleteFailScript results = Methods.getHud().levelCompleteFail;
		// With no input the enemies wear the player down: health is expected to be 65 at 20 s, and
		// by 24 s the player is dead and the fail text shows.
		Run(20);
		Assert.Equal(65f, player.getHealth());
		Assert.False(results.gameObject.activeSelf);
		Run(4);
		Assert.True(player.isPlayerDead());
		Assert.True(Constants.isGameOver);
		Assert.True(results.FailText.activeSelf);
	}

	[Fact]
	public void JoystickRunsSneaksAndStrafesWhileAiming(){
		Load("lvl1");
		GameObject player = Find("Player");
		PlayerControl2 control = player.GetComponent<PlayerControl2>();
		CNJoystick stick = Find<CNJoystick>("Joystick");
		stick.Touch();
		// Stick right gives ActualRun and turns the player to face +x. After a further 8 s, a
		// touch without movement gives Run instead.
		stick.Move(new Vector2(1, 0));
		Assert.Equal(PlayerControl2.AnimState.ActualRun, control.getPlayAnimState());
		Run(1);
		Assert.True(player.transform.position.x > 1 && player.transform.forward.x > 0.9f);
		stick.Lift();
		Assert.Equal(PlayerControl2.AnimState.Idle, control.getPlayAnimState());
		Run(8);
		stick.Touch();
		Assert.Equal(PlayerControl2.AnimState.Run, control.getPlayAnimState());
		stick.Lift();
		control.Aim();
		Assert.Equal(PlayerControl2.AnimState.Aim, control.getPlayAnimState());
		Vector3 before = player.transform.position;
		stick.Touch();
		stick.Move(new Vector2(-1, 0));
		Run(0.5f);
		Assert.Equal(PlayerControl2.AnimState.AimLeftWalt, control.getPlayAnimState());
		// The dot product with transform.right checks that the left strafe moved the player more
		// than one unit along its own left in half a second.
		Assert.True(Vector3.Dot(player.transform.position - before, player.transform.right) < -1);
		stick.Lift();
		control.Aim();
		Assert.False(control.isAiming);
	}

	/// <summary>
	/// A GAME_COUNT of 2 shows the mode image and 0 does not; once the stick moves, the first intro
	/// screen gives way to the second.
	/// </summary>
	[Theory]
	[InlineData(2, true)]
	[InlineData(0, false)]
	public void TutorialScreensFollowTheJoystickAndModeImagesShowEveryThirdStart(int gameCount, bool modeShown){
		Constants.GAME_COUNT = gameCount;
		Load("lvl1");
		Assert.Equal(modeShown, Find("ModeImage") != null);
		Assert.NotNull(Find("IntroScreen1"));
		CNJoystick stick = Find<CNJoystick>("Joystick");
		stick.Touch();
		stick.Move(new Vector2(0, 1));
		Assert.Null(Find("IntroScreen1"));
		Assert.NotNull(Find("IntroScreen2"));
	}

	[Fact]
	public void ZombieWalksAtThePlayerAttacksAndRecoversFromAHit(){
		Load("lvl1");
		// By 8.2 s a soldier tagged enemy exists. It must close more than one unit in a second,
		// then reach the player within ten more seconds and switch to FIRE.
		Run(8.2f);
		GameObject player = Find("Player");
		GameObject soldier = GameObject.FindWithTag("enemy");
		Zombie zombie = soldier.GetComponent<Zombie>();
		float distance = Distance(soldier, player);
		Run(1);
		Assert.True(Distance(soldier, player) < distance - 1);
		Assert.False(zombie.isReached);
		Run(10);
		Assert.True(zombie.isReached);
		Assert.Equal(ANIMSTATES.SOLDIER.FIRE, zombie.anim.LastState);
		// OnHit sets state 4, and within 18 frames the soldier is back on FIRE.
		zombie.OnHit();
		Assert.Equal(4, zombie.anim.LastState);
		Run(0.6f);
		Assert.Equal(ANIMSTATES.SOLDIER.FIRE, zombie.anim.LastState);
		Animator model = zombie.anim.GetComponent<Animator>();
		// Playing straight_fire on the model is expected to disable the NavMeshAgent after one
		// frame, and terrorist_walk_01 to enable it again.
		model.Play("straight_fire");
		Run(1/30f);
		Assert.False(zombie.navAgent.enabled);
		model.Play("terrorist_walk_01");
		Run(1/30f);
		Assert.True(zombie.navAgent.enabled);
	}
}
