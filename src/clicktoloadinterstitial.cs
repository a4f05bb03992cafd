/*
 * When clicked, shows the interstitial from the AdmobVNTIS_Interstitial component, which is found
 * by object name at Start.
 */
using UnityEngine;

public class clicktoloadinterstitial : MonoBehaviour {
		
	private AdmobVNTIS_Interstitial interstitial;
	// Use this for initialization
	void Start () {
		interstitial = (AdmobVNTIS_Interstitial)GameObject.Find("AdmobVNTISInterstitialObject").GetComponent("AdmobVNTIS_Interstitial");		
	}
	
	void OnMouseDown(){		
        interstitial.showInterstitial();
	}
}
