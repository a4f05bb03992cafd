/*
 * Returns to the main menu when the button is released: after the press animation it stores
 * MapEnable as 1 in PlayerPrefs and hides the AdmobVNTIS banner if one is found.
 */
using UnityEngine;
using System.Collections;
public class QuitLevelButton : MonoBehaviour {
	public Animation pressAnimation;
	private AdmobVNTIS admob;
	void OnPress(bool isDown) {
		if(!isDown){
			StartCoroutine("ButtonClick");
		}
	}
	IEnumerator ButtonClick(){
		Time.timeScale = 1;
		pressAnimation.PlayQueued("Button");
		yield return new WaitForSeconds(0.3f);
		gameObject.transform.localScale = new Vector3(1, 1, 1);
		PlayerPrefs.SetInt("MapEnable", 1);
		admob = (AdmobVNTIS)GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS");              
        if (admob != null) admob.hideBanner();
		Application.LoadLevel("MainMenu");
	}
}
