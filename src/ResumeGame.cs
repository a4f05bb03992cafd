/*
 * Resumes play from the pause menu when the button is released or Escape is pressed: it restores
 * the time scale so the 0.3 s wait can pass, fades the background out, re-enables the tk2d UI
 * camera, shows the pause button and hides the pause menu.
 */
using UnityEngine;
using System.Collections;
public class ResumeGame : MonoBehaviour {
	public GameObject pauseMenuPanel;
	public GameObject pauseButton;
	public GameObject mytk2dCamera;
	public Animation pressAnimation;
	public GameObject backgroundFade;
	public float fadeInTime;

	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			StartCoroutine("ButtonClick");
		}
	}
	void OnPress(bool isDown) {
		if(!isDown){
			StartCoroutine("ButtonClick");
		}
	}

	IEnumerator ButtonClick(){
		Time.timeScale = 1;
		TweenAlpha.Begin(backgroundFade.GetComponent<UISprite>().gameObject, fadeInTime, 0);
		pressAnimation.PlayQueued("Button");
		yield return new WaitForSeconds(0.3f);
		gameObject.transform.localScale = new Vector3(1, 1, 1);
		mytk2dCamera.GetComponent<tk2dUICamera>().enabled = true;
		pauseButton.SetActive(true);
		pauseMenuPanel.SetActive(false);
	}
}
