using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from no scene, cleared PlayerPrefs and the game's per-run state put back.
public abstract class GameTest {

	protected GameTest(){
		Engine.Reset();
		Engine.SceneBuilder = Scenes.Build;
		PlayerPrefs.DeleteAll();
		Constants.reset();
		Constants.CurrentLevel = 1;
		Constants.RATEUS_COUNTER = 0;
		Constants.GAME_COUNT = 0;
		Constants.totalEnemies = 0;
		Constants.currentMissionType = Constants.MissionType.NORMAL;
		LMC.g_enemiesKilled = 0;
		LMC.g_enemyUnitsRemaining = 0;
		Methods.resumeGame();
		Methods.isSoundEnabled = true;
		Energy.Load();
	}

	protected static void Run(float seconds){
		for(int i = 0; i < Math.Round(seconds*30); i++){
			Engine.Frame(1f/30f);
		}
	}

	// Loads the scene and runs its first frame.
	protected static void Load(string scene){
		Application.LoadLevel(scene);
		Run(2/30f);
	}

	protected static GameObject Find(string name){
		return GameObject.Find(name);
	}

	protected static T Find<T>(string name){
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static void SetEnergy(int energy){
		Energy.GetInstance().CurrentEnergy = energy;
		Energy.GetInstance().LastTimeStampTicks = DateTime.Now.Ticks;
		Energy.Save();
	}

	// What the stand-in services printed while the action ran.
	protected static string Printed(Action action){
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { action(); } finally { Console.SetOut(console); }
		return output.ToString();
	}
}
