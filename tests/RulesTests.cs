/*
 * Checks AsLevelManager's per-level numbers and the static helpers in Methods, mostly without a
 * scene. The helpers cover random ranges, percentages, angles, shuffles, subsets, pause handling,
 * sound, text animation, facing checks and lookups of the player, HUD and enemies. Pause state is
 * global, so GameTest's constructor resumes the game before each test.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The level plan and the shared helpers in Methods.
public class RulesTests : GameTest {

	/// <summary>
	/// Level 1 is expected to have 3 enemies and level 7 to have 5, all of them in group 0.
	/// </summary>
	[Theory]
	[InlineData(1, 3)]
	[InlineData(7, 5)]
	public void EnemiesGrowWithTheLevelUpToTheCap(int level, int total){
		AsLevelManager plan = new AsLevelManager(level);
		Assert.Equal(total, plan.getTotalEnemies());
		Assert.Equal(total, plan.getEnemyCount(0));
	}

	/// <summary>
	/// With three enemies, the ids stay 0 and isLastShark becomes true after the third. A further
	/// call in a normal mission leaves spawnIdCounter at 3, while in a Timed mission the next call
	/// restarts it at 1.
	/// </summary>
	[Fact]
	public void IdsAreHandedOutOnceThenNormalMissionsGetZeroAndOthersStartOver(){
		AsLevelManager plan = new AsLevelManager(1);
		for(int i = 0; i < 3; i++){
			Assert.False(plan.isLastShark());
			Assert.Equal(0, plan.generateEnemyId());
		}
		Assert.True(plan.isLastShark());
		Assert.Equal(0, plan.generateEnemyId());
		Assert.Equal(3, plan.spawnIdCounter);
		Constants.currentMissionType = Constants.MissionType.Timed;
		plan.generateEnemyId();
		Assert.Equal(1, plan.spawnIdCounter);
	}

	/// <summary>
	/// At level 5 enemy health is 30, or 40.8 once the tutorial counts as shown. A stage bonus
	/// input of 70 gives 4 and 69 gives 2. Twelve kills give 60 cash, the same 5 per kill as the 15
	/// for 3 kills in the results tests. A plan built without a level reads the saved level 7 and
	/// sets totalEnemies to 5.
	/// </summary>
	[Fact]
	public void PlanGivesHealthBonusCashAndTheSavedLevelsCount(){
		AsLevelManager plan = new AsLevelManager(5);
		Assert.Equal(30f, plan.getEnemyHealth(0));
		PreferenceManager.setGameTutorialShown();
		Assert.Equal(40.8f, plan.getEnemyHealth(0), 3);
		Assert.Equal(4, plan.calculateStagebonus(70));
		Assert.Equal(2, plan.calculateStagebonus(69));
		Constants.total_kill = 12;
		Assert.Equal(60, plan.calculateStageCompletionCash());
		Assert.Equal(200f, plan.getBossHealth());
		PreferenceManager.setLevelNumber(7);
		new AsLevelManager();
		Assert.Equal(5, Constants.totalEnemies);
		new GameObject("Temp").AddComponent<TempScript>();
		Run(1/30f);
	}

	[Fact]
	public void NumbersRangesAndShuffles(){
		// The 300 draws from getRandomNumber(3, 7) are expected to cover exactly 3 to 6, so the
		// upper bound is never returned.
		HashSet<int> drawn = new HashSet<int>();
		for(int i = 0; i < 300; i++){
			drawn.Add(Methods.getRandomNumber(3, 7));
		}
		Assert.Equal(new[] {3, 4, 5, 6}, drawn.OrderBy(n => n));
		// getPercentage(10, 20, 12) gives 0.2, because 12 lies 2 of the 10 steps between 10 and
		// 20. getAngle of (0, 1) from the origin is pi/2.
		Assert.Equal(0.2f, Methods.getPercentage(10, 20, 12), 4);
		Assert.Equal(200f, Methods.getIncrementValue(100, 25, 1, 2), 3);
		Assert.Equal(Mathf.PI/2, Methods.getAngle(new Vector2(0, 1), new Vector2(0, 0)), 4);
		Assert.Equal(new float[] {-1, 0, 1}, new[] {Methods.Sign(-3), Methods.Sign(0), Methods.Sign(2)});
		int[] ids = Enumerable.Range(0, 20).ToArray();
		Methods.Shuffle(ids);
		Assert.Equal(Enumerable.Range(0, 20), ids.OrderBy(n => n));
		// generateSubset is expected to return all seven non-empty subsets of abc in letter order,
		// listed from the shortest to the longest.
		List<string> subsets = Methods.generateSubset("abc");
		Assert.Equal(new[] {"a", "ab", "abc", "ac", "b", "bc", "c"}, subsets.OrderBy(s => s));
		Assert.Equal(new[] {1, 1, 1, 2, 2, 2, 3}, subsets.Select(s => s.Length));
	}

	[Fact]
	public void PauseHoldsSyncedRoutinesUntilResumed(){
		PausePanel behaviour = new GameObject("Panel").AddComponent<PausePanel>();
		// _sync returns null while the game runs, something non-null once it is paused, and null
		// again when the behaviour's object is inactive. resumeGame returns false and restores a
		// timeScale of 1.
		Assert.Null(Methods._sync(behaviour));
		Assert.True(Methods.pauseGame());
		Assert.True(Methods.isPaused());
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(Methods._sync(behaviour));
		behaviour.gameObject.SetActive(false);
		Assert.Null(Methods._sync(behaviour));
		Assert.False(Methods.resumeGame());
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void SoundsPlayOnlyWhenEnabledAndTextAnimationsEndOnTheTargetTheRealTimeOneAlsoInPause(){
		GameObject go = new GameObject("Sound");
		AudioSource sound = go.AddComponent<AudioSource>();
		// Sound plays only while enabled, and a null source passed to playSound is accepted.
		// AnimateText counts from 0 to 10 within half a second. The real-time version keeps
		// counting while paused, going from 100 to between 40 and 60 after 0.5 s and reaching 0 by
		// 1.1 s.
		Methods.isSoundEnabled = false;
		Methods.playSound(sound);
		Assert.False(sound.isPlaying);
		Methods.isSoundEnabled = true;
		Methods.playSound(sound);
		Methods.playSound(null);
		Assert.True(sound.isPlaying);
		Methods.stopSound(sound);
		Assert.False(sound.isPlaying);
		TextMesh counter = go.AddComponent<TextMesh>();
		TextMesh realTime = new GameObject("RealTime").AddComponent<TextMesh>();
		PausePanel behaviour = go.AddComponent<PausePanel>();
		Methods.AnimateText(behaviour, counter, 0, 10, 0.5f);
		Run(1);
		Assert.Equal("10", counter.text);
		Methods.pauseGame();
		Methods.AnimateTextRealTime(behaviour, realTime, 100, 0, 1f);
		Run(0.5f);
		Assert.InRange(int.Parse(realTime.text), 40, 60);
		Run(0.6f);
		Assert.Equal("0", realTime.text);
	}

	[Fact]
	public void FacingLookingAndParticles(){
		Transform a = new GameObject("A").transform;
		Transform b = new GameObject("B").transform;
		// B is 10 units ahead and turned back toward A, so it counts as facing A; turned the other
		// way, it does not.
		b.position = new Vector3(0, 0, 10);
		b.eulerAngles = new Vector3(0, 180, 0);
		Assert.True(Methods.isFacing(a, b));
		b.eulerAngles = Vector3.zero;
		Assert.False(Methods.isFacing(a, b));
		b.position = new Vector3(10, 0, 0);
		// lookAtTarget at speed 5 is expected to turn A toward B, which sits along +x, within two
		// seconds.
		Methods.lookAtTarget(a.gameObject.AddComponent<PausePanel>(), a.gameObject, b.gameObject, 5, true);
		Run(2);
		Assert.True(a.forward.x > 0.95f);
		ParticleEmitter emitter = a.gameObject.AddComponent<ParticleEmitter>();
		ParticleSystem particles = a.gameObject.AddComponent<ParticleSystem>();
		Methods.emitParticles(emitter, true);
		Methods.playParticles(particles, true);
		Assert.True(emitter.emit && particles.isPlaying);
		Methods.playParticles(particles, false);
		Assert.False(particles.isPlaying);
	}

	[Fact]
	public void PlayerHudAndEnemiesAreFoundInTheScene(){
		Load("lvl1");
		GameObject player = Methods.getPlayer();
		Assert.Equal("Player", player.tag);
		Assert.NotNull(Methods.getHud());
		// Loading lvl1 a second time must give a new Player object. No Soldier exists right after
		// loading, but one does after 9 s. An added object tagged enemy but without components is
		// not counted, which leaves the total at 1.
		Load("lvl1");
		Assert.NotSame(player, Methods.getPlayer());
		Assert.False(Methods.findEnemyInScene("Soldier"));
		Run(9);
		Assert.True(Methods.findEnemyInScene("Soldier"));
		Assert.False(Methods.findEnemyInScene("Shark"));
		GameObject other = new GameObject("Soldier without script");
		other.tag = "enemy";
		Assert.Equal(1, Methods.findTotalEnemyInScene());
	}
}
