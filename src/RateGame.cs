/*
 * Accepts the rate prompt. After the press animation it resumes time and turns the "Shop" and
 * "Plus" colliders back on. It stores "Rated" as 1, opens marketURL, restores the level-end
 * buttons and hides the prompt.
 */
using UnityEngine;
using System.Collections;

public class RateGame : MonoBehaviour
{
	public Animation pressAnimation; 
	public string marketURL;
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
		
		shopButton = GameObject.Find("Shop");
		buyLifesButton = GameObject.Find("Plus");
		
		shopButton.GetComponent<Collider>().enabled = true;
		buyLifesButton.GetComponent<Collider>().enabled = true;
		
		// StarRating shows the prompt only while "Rated" is 0 and stops counting wins once it is
		// 1, so this ends the prompt.
		PlayerPrefs.SetInt("Rated", 1);
		Application.OpenURL(marketURL);
		
		mainMenuButton.SetActive(true);
		restartLevelButton.SetActive(true);
		nextLevelButton.SetActive(true);
		rateUsWindow.SetActive(false);
		
	}
}
