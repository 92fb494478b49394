// Stand-in for the iTween package: RotateTo hands on to LeanTween.rotate.
using UnityEngine;

public class iTween {
	public static void RotateTo(GameObject target, Vector3 rotation, float time) => LeanTween.rotate(target, rotation, time);
}
