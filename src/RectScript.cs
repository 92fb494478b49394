/*
 * Draws a centered GUI box with a label that changes when the cube's on-screen position falls
 * inside it.
 */
using UnityEngine;

public class RectScript : MonoBehaviour {

	private Rect aimRect;
	public float width;
	public float height;
	public GameObject cubePos;
	public Vector3 newPos;
	private void Start () {
		// The rect is sized once from the screen size at start, so it does not re-center if the
		// screen is later resized.
		aimRect = new Rect(Screen.width/2 - width/2f,Screen.height/2 - height/2f, width, height);
	}

	void OnGUI()
	{
		Vector3 pos =  Camera.main.WorldToScreenPoint(cubePos.transform.position);
		// WorldToScreenPoint counts y from the bottom but GUI rects count from the top, so y is
		// flipped before Contains.
		pos.y = Screen.height - pos.y;
		if (aimRect.Contains (pos)) {
			GUI.Box(aimRect ,"Box In Rect");
		}
		else {
			GUI.Box(aimRect, "This is a title");
		}
	}
}
