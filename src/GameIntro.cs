using UnityEngine;

/// <summary>
/// Level 1 tutorial: the first screen until the joystick moves, then the second, and the third
/// once an enemy is in reach.
/// </summary>
public class GameIntro : MonoBehaviour {

	public GameObject[] screens;

	void OnEnable(){
		PlayerControl2.onJoyStickMoved += onJoyStickMoved;
		showScreen(0);
	}

	void OnDisable(){
		PlayerControl2.onJoyStickMoved -= onJoyStickMoved;
	}

	void onJoyStickMoved(){
		if(screens[0].activeSelf){
			showScreen(1);
		}
	}

	public void setScreen3(){
		showScreen(2);
	}

	void showScreen(int index){
		for(int i = 0; i < screens.Length; i++){
			screens[i].SetActive(i == index);
		}
	}
}
