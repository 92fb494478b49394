using UnityEngine;

/// <summary>
/// Holds no behaviour; the slide animation lives in PauseScript.
/// </summary>
public class PausePanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
