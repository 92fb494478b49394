using UnityEngine;

/// <summary>
/// Base of every enemy unit; Methods.findTotalEnemyInScene counts these.
/// </summary>
public class EnemyScript : MonoBehaviour {

	public float health;

	public PlayerScript getPlayer(){
		return Methods.getPlayer().GetComponent<PlayerScript>();
	}
}
