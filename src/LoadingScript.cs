using UnityEngine;

public class LoadingScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Loads the level the menus asked for after one second.
		Invoke("loadLevel", 1.0f);
	}

	void loadLevel(){
		Application.LoadLevel(Constants.LevelToLoad);
	}
}
