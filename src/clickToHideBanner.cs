/*
 * When clicked, hides the banner on the AdmobVNTIS component, which is looked up by object name at
 * Start.
 */
using UnityEngine;

public class clickToHideBanner : MonoBehaviour {
		
	private AdmobVNTIS admob;
	// Use this for initialization
	void Start () {
		admob = (AdmobVNTIS)GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS");		
	}
	
	void OnMouseDown(){		
		admob.hideBanner();
	}
}
