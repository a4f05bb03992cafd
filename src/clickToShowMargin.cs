/*
 * When clicked, sets the banner margins to 0.3 and 0.3 on the AdmobVNTIS component found at Start.
 */
using UnityEngine;

public class clickToShowMargin : MonoBehaviour {
		
	private AdmobVNTIS admob;
	// Use this for initialization
	void Start () {
		admob = (AdmobVNTIS)GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS");		
	}
	
	void OnMouseDown(){
		admob.setMargins(0.3F, 0.3F);
	}
}
