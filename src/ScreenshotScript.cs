using UnityEngine;

public class ScreenshotScript : MonoBehaviour {
	int count = 0;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.Space)){
			// Each Space press writes the next file, screenshot0.png then screenshot1.png; count
			// restarts at 0 each run.
			Application.CaptureScreenshot ("screenshot" + count++ + ".png");
		}
		
	}
}
