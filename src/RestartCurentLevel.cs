/*
 * Reloads the current scene when the button is released, but only if playerLives in PlayerPrefs is
 * above zero; the banner is hidden first.
 */
using UnityEngine;
using System.Collections;
public class RestartCurentLevel : MonoBehaviour {
	public Animation pressAnimation;
	private AdmobVNTIS admob;
	void OnPress(bool isDown) {
		if(!isDown){
			StartCoroutine("ButtonClick");
		}
	}
	IEnumerator ButtonClick(){
		Time.timeScale = 1;
		// The collider stays off for the whole coroutine, so repeated presses cannot start
		// overlapping restarts.
		gameObject.GetComponent<Collider>().enabled = false;
		pressAnimation.PlayQueued("Button");
		yield return new WaitForSeconds(0.3f);
		gameObject.transform.localScale = new Vector3(1, 1, 1);
		// With no lives left nothing loads, and the button re-enables after another 0.3 s.
		if(PlayerPrefs.GetInt("playerLives") > 0){
			admob = (AdmobVNTIS)GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS");              
        	if (admob != null) admob.hideBanner();
			Application.LoadLevel(Application.loadedLevelName);
		}
		yield return new WaitForSeconds(0.3f);	
		gameObject.GetComponent<Collider>().enabled = true;
	}
}
