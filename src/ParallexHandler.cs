/*
 * Scrolls a background strip left every frame. Once its x passes ExitDistance, it hides all its
 * pieces, snaps back to its start position and switches on a new random set of pieces.
 */
using UnityEngine;

public class ParallexHandler : MonoBehaviour {

	public GameObject[] ParrallexComponents;
	public float MovementSpeed;
	private Vector3 startTransform;
	public float ExitDistance = -1800;

	// Use this for initialization
	void Start () {
		startTransform = gameObject.transform.position;
		selectComponents();
	}
	
	// Update is called once per frame
	void Update () {
		if(gameObject.transform.position.x > ExitDistance)
		{
		transform.Translate(Vector3.left * Time.deltaTime * MovementSpeed);
		}else{
			reset();
		}
	}

	private void selectComponents()
	{
		// The int overload of Random.Range excludes the upper bound, so between 2 and Length-1
		// picks are made. Indices can repeat, so fewer distinct pieces may end up active.
		int number = UnityEngine.Random.Range(2, ParrallexComponents.Length);
		for(int i =0;i<number;i++)
		{
			int randomIndex = UnityEngine.Random.Range(0, ParrallexComponents.Length);
			ParrallexComponents[randomIndex].SetActive(true);
		}
	}
	private void reset()
	{
		for(int i =0;i<ParrallexComponents.Length;i++)
		{
			
			
			ParrallexComponents[i].SetActive(false);
			
		}
		
		gameObject.transform.position = startTransform;
		selectComponents();
	}
}
