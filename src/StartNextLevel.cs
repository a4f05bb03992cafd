/*
 * Moves to the next level on release. It reads the current level number from
 * FacebookConnection.levelName. If lives remain, it hides the AdmobVNTIS banner, sets levelName to
 * the next number and loads the "loader" scene. The collider stays off during the click so repeat
 * presses are ignored.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

public class StartNextLevel : MonoBehaviour
{
	public Animation pressAnimation; 
	private AdmobVNTIS admob;
	public GameObject facebookGO;
	string mylevel;
	string nextLevel;
	void Awake()
	{
		facebookGO = GameObject.Find("-FacebookGO");
	}
	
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

		// Takes the first digits in the level name, whose next number is stored when the level loads; a
		// name with no digits makes int.Parse throw.
		string resultString = Regex.Match(facebookGO.GetComponent<FacebookConnection>().levelName, @"\d+").Value;
		int resultInt = int.Parse(resultString);
		
		gameObject.GetComponent<Collider>().enabled = false;
		pressAnimation.PlayQueued("Button");
		yield return new WaitForSeconds(.3f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		
		if(PlayerPrefs.GetInt("playerLives") > 0)
		{
			admob = (AdmobVNTIS)GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS");
			if(admob != null) 
			{ 
				admob.hideBanner();
			}	
			// For example, "level7" becomes "level8".
			facebookGO.GetComponent<FacebookConnection>().levelName = "level" + (resultInt + 1);
			Application.LoadLevel("loader");
		}
		// With no lives the scene stays loaded, so the collider comes back on after this short
		// wait.
		yield return new WaitForSeconds(.3f);
		gameObject.GetComponent<Collider>().enabled = true;
	}
}
