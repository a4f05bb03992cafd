/*
 * Intro overlay that WinTarget starts by coroutine name. Each coroutine makes its UIPanel
 * transparent, either over fadeInTime or at once, then shows the play button, freezes time and
 * destroys the overlay.
 */
using UnityEngine;
using System.Collections;

public class FadeInLevel : MonoBehaviour {

	public float fadeInTime;
	public GameObject playButton;
	
	void Awake () {
		
	}
	
	IEnumerator myFadeOut () { 
		yield return new WaitForSeconds(.1f);
		TweenAlpha.Begin(gameObject.GetComponent<UIPanel>().gameObject, fadeInTime, 0f);
		yield return new WaitForSeconds(fadeInTime);	
		playButton.SetActive(true);
		// Time stays frozen until other code, such as CloseWinCondition's click, sets timeScale
		// back to 1.
		Time.timeScale = 0f;
		Destroy(gameObject);
	} 
	
	IEnumerator noFade () { 
		yield return new WaitForSeconds(.1f);
		TweenAlpha.Begin(gameObject.GetComponent<UIPanel>().gameObject, 0f, 0f);
		playButton.SetActive(true);
		Time.timeScale = 0f;
		Destroy(gameObject);
	} 
}
