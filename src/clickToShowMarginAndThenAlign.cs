/*
 * When clicked, sets the banner margins to 0.1 and 0, then applies a single ALIGN_PARENT_BOTTOM
 * layout rule.
 */
using UnityEngine;

public class clickToShowMarginAndThenAlign : MonoBehaviour {
		
	private AdmobVNTIS admob;
	// Use this for initialization
	void Start () {
		admob = (AdmobVNTIS)GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS");		
	}
	
	void OnMouseDown(){
		admob.setMargins(0.1F, 0F);
		
		AdmobVNTIS.Rules[] rules = new AdmobVNTIS.Rules[1];
		rules[0] = AdmobVNTIS.Rules.ALIGN_PARENT_BOTTOM;
		// The second argument is the number of rules in the array.
		admob.setRules(rules,1);
	}
}
