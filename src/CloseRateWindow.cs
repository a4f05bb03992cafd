/*
 * Closes the rate prompt without rating. After the press animation it resumes time and turns back
 * on the colliders of the "Shop" and "Plus" objects, which StarRating turned off when it showed
 * the prompt. It then restores the level-end buttons.
 */
using UnityEngine;
using System.Collections;

public class CloseRateWindow : MonoBehaviour {

	public Animation pressAnimation; 
	public GameObject rateUsWindow;
	public GameObject mainMenuButton;
	public GameObject restartLevelButton;
	public GameObject nextLevelButton;
	public GameObject shopButton;
	public GameObject buyLifesButton;
	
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
		
		// These lookups replace the Inspector references on each click, so objects with exactly
		// these names must exist in the scene.
		shopButton = GameObject.Find("Shop");
		buyLifesButton = GameObject.Find("Plus");
		
		shopButton.GetComponent<Collider>().enabled = true;
		buyLifesButton.GetComponent<Collider>().enabled = true;
		
		
		mainMenuButton.SetActive(true);
		restartLevelButton.SetActive(true);
		nextLevelButton.SetActive(true);
		rateUsWindow.SetActive(false);
		
	}
}
