using UnityEngine;

/// <summary>
/// The rate-us dialog.
/// </summary>
public class RateUsScript : MonoBehaviour {
}
