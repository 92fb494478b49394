/*
 * An empty MonoBehaviour: only its type is added to an object.
 */
using UnityEngine;

public class SPData : MonoBehaviour {
}
