using UnityEngine;

/// <summary>
/// The store's play flow: a level costs energy; without enough, the energy warning shows.
/// </summary>
public class NewStoreScript : MonoBehaviour {

	public GameObject EnergyWarningDialog;

	public void onPlayPressed(){
		if(!EnergyHandler.Instance.isEnergyAvailable()){
			EnergyWarningDialog.SetActive(true);
			return;
		}
		EnergyHandler.Instance.consumeEnergyForLevel();
		Constants.reset();
		Constants.LevelToLoad = "lvl" + Constants.CurrentLevel;
		Constants.Current_Scene = Constants.Android_Scene.LOADING;
		Application.LoadLevel("LoadingScene");
	}
}
