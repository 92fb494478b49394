using UnityEngine;

public class WaitScene : MonoBehaviour {

	// Use this for initialization
	void Start () {			
		// Invoke uses scaled time, so the one-second wait before "Menus" stalls while timeScale is
		// 0.
		Invoke("loadPlayScene", 1.0f); 
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void loadPlayScene(){				
		Application.LoadLevel("Menus"); 
	}
}
