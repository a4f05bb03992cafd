/*
 * Closes the tutorial when its button is released: it plays the press animation and flies the
 * panel out, then starts the level timer, shows the pause button and re-enables the tk2d UI
 * camera.
 */
using UnityEngine;
using System.Collections;
public class CloseTutorial : MonoBehaviour {
	public GameObject mytk2dCamera;
	public GameObject pauseButton;
	public Animation pressAnimation;
	public GameObject tutorialScreen;
	public WinningConditions gameManagerPanel;
	void OnPress(bool isDown) {
		if(!isDown){
			StartCoroutine("ButtonClick");
		}
	}
	IEnumerator ButtonClick(){
		// Time scale is reset to 1 first because WaitForSeconds counts scaled time.
		Time.timeScale = 1;
		pressAnimation.PlayQueued("Button");
		yield return new WaitForSeconds(0.3f);
		gameObject.transform.localScale = new Vector3(1, 1, 1);
		tutorialScreen.GetComponent<Animation>().PlayQueued("PanelFlyOutToLeft");
		yield return new WaitForSeconds(tutorialScreen.GetComponent<Animation>().GetClip("PanelFlyOutToLeft").length);
		gameManagerPanel.StartCoroutine("timer");
		pauseButton.SetActive(true);
		tutorialScreen.SetActive(false);
		mytk2dCamera.GetComponent<tk2dUICamera>().enabled = true;
	}
}
