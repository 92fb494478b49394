/*
 * Stores a damage value on a Unity component, written by setDamageValue and read by getDamage.
 */
using UnityEngine;

public class EnemyExplosionScript : MonoBehaviour {

	/// <summary>
	/// Stays 0 until setDamageValue is called.
	/// </summary>
	private float damage;

	public void setDamageValue(float val){
		damage = val;
	}

	public float getDamage(){
		return damage;
	}

}
