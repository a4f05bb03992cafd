/*
 * Queues this object's "Button" animation once, at wake.
 */
using UnityEngine;

public class SetButtonSize : MonoBehaviour {

	void Awake ()
	{
		gameObject.GetComponent<Animation>().PlayQueued("Button");
	}
}
