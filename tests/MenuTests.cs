/*
 * Checks the Menus scene's level map, the energy cost of starting a level, and the Energy store
 * behind it. Energy is kept in PlayerPrefs under Energy_CurrentEnergy. GameTest clears PlayerPrefs
 * and reloads Energy before each test, and SetEnergy saves a value stamped with the current time.
 */
using System;
using UnityEngine;
using Xunit;

// The level map, the store's play flow and energy.
public class MenuTests : GameTest {

	[Fact]
	public void MapOpensLevelsUpToTheProgressAndMarksTheCurrentOne(){
		// With progress 3, the first three of the 13 buttons are expected to use sprite 9, accept
		// clicks and show their number, while the rest use sprite 1. The marker dot sits under the
		// third button.
		PreferenceManager.setLevelNumber(3);
		Load("Menus");
		LevelSelection map = Find<LevelSelection>("LevelSelection");
		for(int i = 0; i < 13; i++){
			Assert.Equal(i < 3 ? 9 : 1, map.levels[i].GetComponent<tk2dSprite>().spriteId);
			Assert.Equal(i < 3, map.levels[i].collider.enabled);
			Assert.Equal(i < 3, map.LevelsText[i].gameObject.activeSelf);
		}
		Assert.Equal(map.levels[2].transform, map.Dot.transform.parent);
		Assert.True(map.Dot.activeSelf);
	}

	[Fact]
	public void LevelButtonPaysEnergyAndLoadsThatLevel(){
		Load("Menus");
		// Starting a level from full energy costs 20, taking it from 100 to 80, and goes through
		// LoadingScene, which loads lvl4 within 1.1 s.
		Find("LevelSelection").SendMessage("onLevelButton4");
		Run(1/30f);
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Assert.Equal(80, PlayerPrefs.GetInt("Energy_CurrentEnergy"));
		Run(1.1f);
		Assert.Equal("lvl4", Application.loadedLevelName);
		Assert.Equal(4, Constants.CurrentLevel);
	}

	[Fact]
	public void WithoutEnergyTheWarningShowsAndItsButtonsCloseIt(){
		// With 10 energy the warning dialog opens instead of a load. Yes is expected to print the
		// refill purchase call and close the dialog without changing energy; Cancel just closes
		// it.
		SetEnergy(10);
		Load("Menus");
		GameObject map = Find("LevelSelection");
		map.SendMessage("onLevelButton1");
		Run(1/30f);
		GameObject dialog = Find("EnergyWarningDialog");
		Assert.NotNull(dialog);
		Assert.Equal("Menus", Application.loadedLevelName);
		string printed = Printed(() => map.SendMessage("EnergyWarningDialogYesButtonCallback"));
		Assert.Contains("InAppHandler.Purchase_RefillEnergy", printed);
		Assert.False(dialog.activeSelf);
		Assert.Equal(10, Energy.GetInstance().CurrentEnergy);
		map.SendMessage("onLevelButton1");
		map.SendMessage("EnergyWarningDialogCancelButtonCallback");
		Assert.False(dialog.activeSelf);
	}

	[Fact]
	public void LaterLevelsAreComingSoonForThreeSecondsAndBackHidesTheMap(){
		Load("Menus");
		LevelSelection map = Find<LevelSelection>("LevelSelection");
		// The coming-soon notice for level 12 shows after a second and is gone after about three;
		// the Menus scene stays loaded.
		map.onLevelButton12();
		Run(1);
		Assert.True(map.commingSoon.gameObject.activeSelf);
		Run(2.1f);
		Assert.False(map.commingSoon.gameObject.activeSelf);
		Assert.Equal("Menus", Application.loadedLevelName);
		map.onBack();
		Assert.False(map.gameObject.activeSelf);
	}

	[Fact]
	public void EnergyIsKeptInPlayerPrefsAndStartsFull(){
		// Loading with empty PlayerPrefs is expected to start at 100 and save that value at once.
		Energy.GetInstance().CurrentEnergy = 0;
		PlayerPrefs.DeleteAll();
		Energy.Load();
		Assert.Equal(100, Energy.GetInstance().CurrentEnergy);
		Assert.Equal(100, PlayerPrefs.GetInt("Energy_CurrentEnergy"));
		Energy.GetInstance().CurrentEnergy = 35;
		Energy.Save();
		Energy.GetInstance().CurrentEnergy = 0;
		Energy.Load();
		Assert.Equal(35, Energy.GetInstance().CurrentEnergy);
	}

	[Fact]
	public void EnergyHandlerTakesRefillsAndRegainsUpToFull(){
		EnergyHandler energy = EnergyHandler.Instance;
		energy.consumeEnergyForLevel();
		Assert.Equal(80, PlayerPrefs.GetInt("Energy_CurrentEnergy"));
		SetEnergy(19);
		Assert.False(energy.isEnergyAvailable());
		// Moving the timestamp back three energy periods turns 19, which failed the availability
		// check, into 22, which passes, and the new value is saved. Five periods from 99 stop at
		// the cap of 100.
		Energy.GetInstance().LastTimeStampTicks -= 3*EnergyHandler.SECONDS_PER_ENERGY*TimeSpan.TicksPerSecond;
		Assert.True(energy.isEnergyAvailable());
		Assert.Equal(22, PlayerPrefs.GetInt("Energy_CurrentEnergy"));
		SetEnergy(99);
		Energy.GetInstance().LastTimeStampTicks -= 5*EnergyHandler.SECONDS_PER_ENERGY*TimeSpan.TicksPerSecond;
		energy.isEnergyAvailable();
		Assert.Equal(100, Energy.GetInstance().CurrentEnergy);
		SetEnergy(0);
		energy.fillFullEnergy();
		Assert.Equal(100, PlayerPrefs.GetInt("Energy_CurrentEnergy"));
	}
}
