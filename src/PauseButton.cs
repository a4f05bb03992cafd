/*
 * Pauses the game when the button is released or Escape is pressed: it fades in the background,
 * plays the press animation and turns off the tk2d UI camera, then freezes time, shows the pause
 * menu with the objective status and hides itself.
 */
using UnityEngine;
using System.Collections;
public class PauseButton : MonoBehaviour {
	public GameObject pauseMenuPanel;
	public GameObject mytk2dCamera;
	public Animation pressAnimation;
	public UILabel objectivesList;
	public WinningConditions myWinCondition;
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
		TweenAlpha.Begin(backgroundFade.GetComponent<UISprite>().gameObject, fadeInTime, 0.75f);
		pressAnimation.PlayQueued("Button");
		yield return new WaitForSeconds(0.3f);
		gameObject.transform.localScale = new Vector3(1, 1, 1);
		mytk2dCamera.GetComponent<tk2dUICamera>().enabled = false;
		// Time is frozen only after the 0.3 s wait, because that wait runs on scaled time.
		Time.timeScale = 0;
		pauseMenuPanel.SetActive(true);
		objectivesList.text = myWinCondition.CheckObjectiveStatus();
		gameObject.SetActive(false);
	}
}
