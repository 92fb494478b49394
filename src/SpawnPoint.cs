using UnityEngine;

public class SpawnPoint : MonoBehaviour {

	/// <summary>
	/// Marks whether this point is taken so callers can pick a free one.
	/// </summary>
	public bool isUsed;
	public Transform spawnPoint;
	public Transform ReachPoint;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

}
