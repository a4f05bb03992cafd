// Stand-in for 2D Toolkit (tk2d): the UI camera's switch and the sprite animator's start point.
using UnityEngine;

public class tk2dUICamera : MonoBehaviour { }

public class tk2dSpriteAnimator : MonoBehaviour
{
	/// <summary>Where in the clip the last play started, in seconds; -1 before any.</summary>
	public float startedAt = -1f;

	public void PlayFrom(float clipStartTime) { startedAt = clipStartTime; }
}
