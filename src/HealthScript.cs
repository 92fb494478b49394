/*
 * Draws a health bar that follows this object: each OnGUI pass projects the object's position to
 * screen space and draws a background plus a fill whose width is the health fraction set through
 * setHealth.
 */
using UnityEngine;

public class HealthScript : MonoBehaviour {
		
	public Vector2 positionOffset; 
	public Texture2D bgTexture;
	public Texture2D barTexture;
	
	private float health;
	
	public GameObject renderObject;
	
	public float width = 28.0f;
	public float height = 4.0f;
	
	// Use this for initialization
	void Start () {
		
	}
	
		
	void OnGUI(){
		
		if(Constants.isGameOver)
		{
			return;
		}
		if(Time.timeScale == 0){
			return;
		}
		//Move the bar to accommodate for the petty top gap on the bgTexture
		float offsetY = positionOffset.y - .01f;
		
		Vector3 screenPos; 
		screenPos = Camera.main.WorldToScreenPoint(transform.position);
		// WorldToScreenPoint counts y from the bottom while GUI rects count from the top, so y is
		// flipped.
		screenPos.y = Screen.height - screenPos.y;
		
		if(renderObject.renderer != null)
		{
			if(renderObject.renderer.isVisible){
				GUI.DrawTexture(new Rect(screenPos.x +  positionOffset.x, screenPos.y + offsetY, width, height + 4), bgTexture, ScaleMode.StretchToFill);
				// The background is 4 px taller and this fill sits 2 px lower; health 0.5 with
				// width 28 draws 14 px.
				GUI.DrawTexture(new Rect(screenPos.x + positionOffset.x, screenPos.y + offsetY + 2, width * health, height), barTexture, ScaleMode.StretchToFill); 
			}
		}
	}
	

	
	public void setHealth(float pHealth){
		health = pHealth <= 0 ? 0 : pHealth;
	}
	

}
