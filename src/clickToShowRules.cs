/*
 * When clicked, applies two layout rules to the banner, ALIGN_PARENT_LEFT and CENTER_VERTICAL,
 * passing the array with its count of 2.
 */
using UnityEngine;

public class clickToShowRules : MonoBehaviour {
		
	private AdmobVNTIS admob;
	// Use this for initialization
	void Start () {
		admob = (AdmobVNTIS)GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS");		
	}
	
	void OnMouseDown(){
		
		AdmobVNTIS.Rules[] rules = new AdmobVNTIS.Rules[2];
		rules[0] = AdmobVNTIS.Rules.ALIGN_PARENT_LEFT;
		rules[1] = AdmobVNTIS.Rules.CENTER_VERTICAL;
		admob.setRules(rules,2);		
	}
}
