/*
 * When clicked, shows the banner and writes 30 percent of the screen width and height into its
 * GUIText.
 */
using UnityEngine;

public class clickToShowBanner : MonoBehaviour {
		
	private AdmobVNTIS admob;
	// Use this for initialization
	void Start () {
		admob = (AdmobVNTIS)GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS");		
	}
	
	void OnMouseDown(){		
		admob.showBanner();
		gameObject.GetComponent<GUIText>().text= (0.3*Screen.width)+" "+(0.3*Screen.height);
	}
}
