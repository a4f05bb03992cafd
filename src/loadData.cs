/*
 * Handles a button release: finds the FacebookConnection on -FacebookGO, queues the Button
 * animation, then restores unit scale.
 */
using UnityEngine;
using System.Collections;

public class loadData : MonoBehaviour
{
	public GameObject facebookGO;
	public Animation pressAnimation;
	public FacebookConnection myFB;
	
	void OnPress(bool isDown)
	{
		facebookGO =  GameObject.Find("-FacebookGO");
		myFB = facebookGO.GetComponent<FacebookConnection>();
		
		// Only the release starts the click coroutine, not the press.
		if (!isDown)
		{
			StartCoroutine("ButtonClick");
		}
	}

	IEnumerator ButtonClick()
	{
		facebookGO =  GameObject.Find("-FacebookGO");
		myFB = facebookGO.GetComponent<FacebookConnection>();
		
		pressAnimation.PlayQueued("Button");
		yield return new WaitForSeconds(0.3f);
		// Runs 0.3 seconds after queuing and sets unit scale wherever the animation left it.
		transform.localScale = new Vector3 (1,1,1);
	}
}
