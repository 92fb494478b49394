using UnityEngine;

public class Drawcalls : MonoBehaviour
{
	/// <summary>
	/// Per-instance counters for draw calls and triangles, both starting at 0.
	/// </summary>
	int drawCalls;
	int tris;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		
		
	}
}
