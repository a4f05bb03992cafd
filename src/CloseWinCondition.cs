/*
 * Closes the level-goal panel on release. After the press animation it plays the panel's fly-out
 * clip, waits the clip's length, then shrinks and hides the panel. With showTutorialScreen set it
 * shows the tutorial screen next. Otherwise it starts the WinningConditions "timer" coroutine,
 * shows the pause button and turns the tk2d UI camera back on, undoing what WinTarget turned off
 * at level start.
 */
using UnityEngine;
using System.Collections;


public class CloseWinCondition : MonoBehaviour {

	public GameObject gameTargetPanel;
	public GameObject mytk2dCamera;
	public GameObject pauseButton;
	public Animation pressAnimation; 
	public GameObject tutorialScreen;
	public bool showTutorialScreen = false;
	public WinningConditions gameManagerPanel;
	
	void OnPress(bool isDown)
	{
		if(isDown == false)
		{
			StartCoroutine("ButtonClick");
		}
	}
	
	IEnumerator ButtonClick()
	{
		Time.timeScale = 1f;
		pressAnimation.PlayQueued("Button");
		yield return new WaitForSeconds(0.3f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		
		if(showTutorialScreen)
		{
			gameTargetPanel.GetComponent<Animation>().PlayQueued("PanelFlyOutToLeft"); 
			// Waiting the clip's own length hides the panel only after its fly-out has finished.
			yield return new WaitForSeconds(gameTargetPanel.GetComponent<Animation>().GetClip("PanelFlyOutToLeft").length); 
			gameTargetPanel.transform.localScale = new Vector3(0,0,0);
			gameTargetPanel.SetActive (false);
			tutorialScreen.SetActive(true);
		}
		else
		{
			gameTargetPanel.GetComponent<Animation>().PlayQueued("PanelFlyOutToLeft"); 
			yield return new WaitForSeconds(gameTargetPanel.GetComponent<Animation>().GetClip("PanelFlyOutToLeft").length); 
			gameTargetPanel.transform.localScale = new Vector3(0,0,0);
			gameTargetPanel.SetActive (false);
			gameManagerPanel.StartCoroutine("timer");
			pauseButton.SetActive(true);
			
			mytk2dCamera.GetComponent<tk2dUICamera>().enabled = true;
		}
	}
}
