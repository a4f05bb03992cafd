/*
 * Accepts one life entry after the press animation. It reads the request id from the child
 * "lifeID" label and passes it with the parent entry object to FacebookConnection.DeleteRequest.
 */
using UnityEngine;
using System.Collections;

public class CollectLife : MonoBehaviour {

	public Animation pressAnimation; 
    public FacebookConnection myFB;

    void Awake() {
        // With no "-FacebookGO" object in the scene, Find returns null and this line throws at
        // wake.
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
		
        //get the request id
        string objectID = gameObject.transform.FindChild("lifeID").GetComponent<UILabel>().text;
        GameObject parentLink = gameObject.transform.parent.gameObject;
        myFB.DeleteRequest(objectID, true, parentLink);
        
    }
}
