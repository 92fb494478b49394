// Stand-in for 2D Toolkit's sprite, sprite animator and camera: they keep what they were told, and draw nothing.
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public int spriteId;
	public void SetSprite(int newSpriteId) => spriteId = newSpriteId;
}

public class tk2dSpriteAnimator : MonoBehaviour {
	public bool Playing { get; private set; }
	public void Play() => Playing = true;
}

public class tk2dCamera : MonoBehaviour { }
