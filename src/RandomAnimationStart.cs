/*
 * Starts this object's tk2d sprite animation from a random point between 0 and 20, so copies don't
 * play in step.
 */
using UnityEngine;

public class RandomAnimationStart : MonoBehaviour
{
	public tk2dSpriteAnimator myAnimator;
	
	void Awake()
	{
		myAnimator = gameObject.GetComponent<tk2dSpriteAnimator>();
		float randomStart = Random.Range(0f, 20f);
		myAnimator.PlayFrom(randomStart);
	}
}
