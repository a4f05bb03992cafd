/*
 * Runs a mailbox entry's Send button. A release (OnPress with false) starts ButtonClick, which
 * plays the press animation, waits 0.3 seconds and restores the scale before reading the id labels
 * under the button. Awake takes FacebookConnection from -FacebookGO, which must exist.
 */
using UnityEngine;
using System.Collections;

public class SendLife : MonoBehaviour {

	public Animation pressAnimation; 
	public FacebookConnection myFB;

	void Awake() {
		myFB = GameObject.Find("-FacebookGO").GetComponent<FacebookConnection>();
	}
	
	void OnPress(bool isDown) {
		if (isDown == false) {
			StartCoroutine("ButtonClick");
		}
	}

	IEnumerator ButtonClick() {
		
		pressAnimation.PlayQueued("Button");
		yield return new WaitForSeconds(0.3f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		
		// Answers the friend's request with a life, then removes the request and its mailbox entry.
		string objectID = gameObject.transform.FindChild("lifeID").GetComponent<UILabel>().text;
		string friendID = gameObject.transform.FindChild("facebookID").GetComponent<UILabel>().text;
		myFB.Sendlife(new string[] { friendID });
		myFB.DeleteRequest(objectID, false, gameObject.transform.parent.gameObject);
	}
}
