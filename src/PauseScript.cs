using UnityEngine;

public class PauseScript : MonoBehaviour {

	public GameObject Root;
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Estimated time keeps the tween running while Time.timeScale is 0 during pause; the panel
	/// slides in to Y 0 and out to Y 370.
	/// </summary>
	void OnEnable()
	{
		LeanTween.moveLocalY(Root,0f,0.7f).setUseEstimatedTime(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDisable()
	{
		LeanTween.moveLocalY(Root,370,0.1f).setUseEstimatedTime(true);
	}
}
