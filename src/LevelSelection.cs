/*
 * Drives the level map. On enable it slides the panel in, reads the saved level number, caps it at
 * 13 and sets each of the 13 buttons' sprite and collider. Buttons 1 to 11 set
 * Constants.CurrentLevel and call fireGA, which logs analytics and starts play through the store
 * panel. Buttons 12 to 20 only show a coming-soon label for three seconds. The level-complete
 * screen also calls fireGA to continue to the next level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelSelection : MonoBehaviour {

	public GameObject[] levels;
	public TextMesh[] LevelsText;
	public TextMesh commingSoon;
	public float tweenTime;
	int currentLevel;
	int orignalLevel;
	int showValue;
    public LevelCompleteFailScript LevelScript;
    public GameObject Dot;
    public TopBarScript topBar;
    public NewStoreScript store;
    public GameObject levelCompletefail;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once every frame
	void Update () {
	}

	void OnEnable () {

        Constants.EventStringGamePlay = GAManager.GA_LevelScreen;
        GAManager.Instance.LogDesignEvent(Constants.EventStringGamePlay);
        Constants.Current_Scene = Constants.Android_Scene.LEVELSELECT;
        Constants.prevScene = Constants.Android_Scene.MENU;
		if (Constants.LevelSwitchFromMenu) {
			LeanTween.moveLocalY (this.gameObject, -270f, tweenTime).setEase (LeanTweenType.easeOutBack);
		} else {
			LeanTween.moveLocalY (this.gameObject, -270f, tweenTime).setEase (LeanTweenType.easeOutBack);
		}
		
		// orignalLevel keeps the uncapped saved value. Only currentLevel drives the button states
		// below.
		currentLevel = PreferenceManager.getLevelNumber();
		orignalLevel = currentLevel;
		
		// Levels above 13 are shown as 13, and a saved 0 is also treated as 13. Values stay
		// between 1 and 13, so the % 14 below leaves them unchanged.
		currentLevel = currentLevel > 13 ? 13 : currentLevel;
		if (currentLevel == 0) {
			currentLevel = 13;
		}
		
		// For a saved level of 5, the index limit is 4. Buttons 0 to 3 get sprite 9 and stay
		// clickable, button 4 gets the marker dot, and buttons 5 to 12 get sprite 1 with colliders
		// off.
		for (int i=0; i<13; i++) {
			if (i < currentLevel % 14 - 1) {
				levels[i].collider.enabled = false;
				levels[i].gameObject.GetComponent<tk2dSprite>().SetSprite(9);
				LevelsText[i].gameObject.SetActive(true);
				levels[i].collider.enabled = true;
			} else if (i == currentLevel % 14 - 1) {
				LevelsText[i].gameObject.SetActive(true);
				levels[i].collider.enabled = true;
				levels[i].gameObject.GetComponent<tk2dSprite>().SetSprite(9);
                // The dot is parented to the current button and placed at its position, then
                // nudged to local Z -1 so it draws in front.
                Dot.transform.parent = levels[i].transform;
                Dot.transform.position = levels[i].transform.position;
                LeanTween.moveLocalZ(Dot, -1,0.2f);
                Dot.SetActive(true);
			} else if (i > currentLevel % 14 - 1) {
				levels[i].gameObject.GetComponent<tk2dSprite>().SetSprite(1);
				levels[i].collider.enabled = false;
			}
		}
	}

	public void onBack () {
		this.gameObject.SetActive (false);

		// The panel is deactivated before the tween starts. It slides back to 538.4 when opened
		// from the menu and to 270.4 otherwise.
		if (Constants.LevelSwitchFromMenu) {
			LeanTween.moveLocalY (this.gameObject, 538.4f, tweenTime).setEase (LeanTweenType.easeOutBack);
		} else {
			LeanTween.moveLocalY (this.gameObject, 270.4f, tweenTime).setEase (LeanTweenType.easeOutBack);
		}
	}
    /// <summary>
    /// store.onPlayPressed starts play for whatever CurrentLevel holds, so callers must set
    /// CurrentLevel first.
    /// </summary>
    public void fireGA()
    {
        Constants.EventStringGamePlay = GAManager.GA_LevelScreen + ":Level" + Constants.CurrentLevel.ToString();
        GAManager.Instance.LogDesignEvent(Constants.EventStringGamePlay);
        GAManager.Instance.LogDesignEvent("Level" + Constants.CurrentLevel.ToString());
        store.onPlayPressed();
    }
	public void onLevelButton1 () {
        Constants.CurrentLevel = 1;
        fireGA();
	}

	public void onLevelButton2 () {
        Constants.CurrentLevel = 2;
        fireGA();
	}

	public void onLevelButton3 () {
        Constants.CurrentLevel = 3;
        fireGA();
	}

	public void onLevelButton4 () {
        Constants.CurrentLevel = 4;
        fireGA();
	}

	public void onLevelButton5 () {
        Constants.CurrentLevel = 5;
        fireGA();
	}

	public void onLevelButton6 () {
        Constants.CurrentLevel = 6;
        fireGA();
	}

	public void onLevelButton7 () {
        Constants.CurrentLevel = 7;
        fireGA();
	}

	public void onLevelButton8 () {
        Constants.CurrentLevel = 8;
        fireGA();
	}

	public void onLevelButton9 () {
        Constants.CurrentLevel = 9;
        fireGA();
	}

	public void onLevelButton10 () {
        Constants.CurrentLevel = 10;
        fireGA();
	}

	public void onLevelButton11 () {
        Constants.CurrentLevel = 11;
        fireGA();
	}

	public void onLevelButton12 () {

		// The location argument is passed but showCommingSoon does not use it.
		showCommingSoon (levels [11]);
	}
	
	public void onLevelButton13 () {
		
		showCommingSoon (levels [12]);
	}
	
	public void onLevelButton14 () {
		
		showCommingSoon (levels [13]);
	}
	
	public void onLevelButton15 () {
		
		showCommingSoon (levels [14]);
	}
	
	public void onLevelButton16 () {
		
		showCommingSoon (levels [15]);
	}
	
	public void onLevelButton17 () {

		showCommingSoon (levels [16]);
	}
	
	public void onLevelButton18 () {

		showCommingSoon (levels [17]);
	}
	
	public void onLevelButton19 () {
		
		showCommingSoon (levels [18]);
	}
	
	public void onLevelButton20 () {

		showCommingSoon (levels [19]);
	}

	void showCommingSoon (GameObject location)
	{
		// No label assigned means no feedback. The coroutine's WaitForSeconds uses scaled time, so
		// the label stays up while timeScale is 0.
		if (commingSoon != null) {
			StartCoroutine (comingSoon());
		}
		
	}

	IEnumerator comingSoon ()
	{
		commingSoon.gameObject.SetActive (true);
		
		yield return new WaitForSeconds (3);
		
		commingSoon.gameObject.SetActive (false);
	}

	/// <summary>
	/// Starts the energy refill purchase and closes the store's energy warning dialog.
	/// </summary>
	private void EnergyWarningDialogYesButtonCallback ()
	{
		InAppHandler.Purchase_RefillEnergy();
		store.EnergyWarningDialog.SetActive (false);
	}
	
	private void EnergyWarningDialogCancelButtonCallback ()
	{
		store.EnergyWarningDialog.SetActive (false);
	}
}
