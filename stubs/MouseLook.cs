// Stand-in for the MouseLook look script: only the flag and the drag end that the player control uses.
using UnityEngine;

public class MouseLook : MonoBehaviour {
	public bool isMovementDisabled;
	public void onUp() { }
}
