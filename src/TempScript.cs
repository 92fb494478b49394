/*
 * Creates an AsLevelManager with argument 50 when the object starts.
 */
using UnityEngine;

public class TempScript : MonoBehaviour {

	void Start() {
		AsLevelManager insLevelManager = new AsLevelManager (50);
		for(int i = 1 ; i < insLevelManager.getTotalEnemies (); i++) {
		}
	}
}
