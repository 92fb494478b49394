using UnityEngine;

/// <summary>
/// The top bar (named "TopBar"): energy, cash and coins, and the level map it opens.
/// </summary>
public class TopBarScript : MonoBehaviour {

	public GameObject LevelSelect;
	public TextMesh txtEnergy;
	public TextMesh txtCash;
	public TextMesh txtCoins;

	void Start(){
		updateBars();
		updateCashAndGems();
	}

	public void updateBars(){
		Energy.Load();
		txtEnergy.text = Energy.GetInstance().CurrentEnergy.ToString();
	}

	public void updateCashAndGems(){
		txtCash.text = PreferenceManager.getPlayerCash().ToString();
		txtCoins.text = PreferenceManager.getPlayerCoins().ToString();
	}
}
