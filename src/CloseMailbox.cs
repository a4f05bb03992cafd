/*
 * After release, plays the press animation, then destroys every entry under mailboxGrid and hides
 * the mailbox, so it opens empty next time.
 */
using UnityEngine;
using System.Collections;


public class CloseMailbox : MonoBehaviour {
	
	public Animation pressAnimation; 
	public Transform mailboxGrid;
	public GameObject mailbox;
	
	
	void OnPress(bool isDown)
	{
		if(isDown == false)
		{
			StartCoroutine("ButtonClick");
		}
	}
	
	IEnumerator ButtonClick()
	{
		
		pressAnimation.PlayQueued("Button");
		yield return new WaitForSeconds(0.3f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		
		foreach (Transform child in mailboxGrid) {
			Destroy(child.gameObject);
		}
		
		mailbox.SetActive(false);
	}
}
