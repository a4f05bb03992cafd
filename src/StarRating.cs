/*
 * On the level-end screen, reveals one to three stars by comparing the GameManager score to its
 * thresholds, with an effect at each star. Awake counts this win in "RateAt" and starts
 * StarsAnimations. After the stars, it shows either the rate window or the navigation buttons.
 * Showing the rate window turns off the "Shop" and "Plus" colliders until CloseRateWindow or
 * RateGame turns them back on. A PlayerPrefs key named after the scene records whether the
 * three-star award has been given.
 */
using UnityEngine;
using System.Collections;

public class StarRating : MonoBehaviour
{
	public GameObject oneStar;
	public GameObject twoStar;
	public GameObject threeStar;
	public GameObject awardCoins;
	public GameObject specialFXSpawn;
	public GameObject mainMenuButton;
	public GameObject restartLevelButton;
	public GameObject nextLevelButton;
	public GameObject threeStarBgAward;
	public GameObject threeStarAward;
	public GameObject threeStarBg;
	public GameObject rateUsWindow;
	
	public int winsToShowRate;
	public GameObject facebookGO;
	public GameObject shopButton;
	public GameObject buyLifesButton;
	
	GameObject gmGO;
	GameManager gm;
	
	
	private int totalWins;
	
	void Awake ()
	{
		gmGO = GameObject.Find("GameManagerPanel");
		gm = gmGO.GetComponent<GameManager>();
		
		// A key still at 0 means the award hasn't been given, so the award background replaces the
		// plain one.
		if(PlayerPrefs.GetInt(Application.loadedLevelName) == 0)
		{
			threeStarBgAward.SetActive(true);
			threeStarBg.SetActive(false);
		}
		
		
		
		
		if(!PlayerPrefs.HasKey("Rated"))
		{
			PlayerPrefs.SetInt("Rated", 0);
		}
		
		
		
		
		// When that object exists, its winsToShowRate replaces the Inspector value.
		if(GameObject.Find("-FacebookGO"))
		{
			facebookGO = GameObject.Find("-FacebookGO");
			winsToShowRate = facebookGO.GetComponent<FacebookConnection>().winsToShowRate;
		}
		
		// For example, with "RateAt" at 2 and "Rated" at 0, this win raises it to 3. A first run
		// with no key starts it at 1. Once rated, the counter stops rising.
		if(PlayerPrefs.HasKey("RateAt"))
		{
			if(PlayerPrefs.GetInt("Rated") != 1)
			{
				totalWins = PlayerPrefs.GetInt("RateAt") + 1;
				PlayerPrefs.SetInt("RateAt", totalWins);
			}
		}
		else
		{
			PlayerPrefs.SetInt("RateAt", 1);
		}
	
		StartCoroutine(StarsAnimations());
	}
	
	IEnumerator StarsAnimations()
	{
		yield return new WaitForSeconds(.4f);
		// A score below onestarAward matches no branch, so no star appears and only the final wait
		// and button choice follow.
		if(gm.score >= gm.onestarAward && gm.score < gm.twostarAward)
		{
			oneStar.SetActive(true);
			Instantiate(specialFXSpawn, oneStar.transform.position, Quaternion.Euler(0f, 180f, 0f));
		}
		else if(gm.score >= gm.twostarAward && gm.score < gm.threestarAward)	
		{
			oneStar.SetActive(true);
			Instantiate(specialFXSpawn, oneStar.transform.position, Quaternion.Euler(0f, 180f, 0f));
			yield return new WaitForSeconds(.4f);
			twoStar.SetActive(true);
			Instantiate(specialFXSpawn, twoStar.transform.position, Quaternion.Euler(0f, 180f, 0f));
		}
		else if(gm.score >= gm.threestarAward)	
		{
			oneStar.SetActive(true);
			Instantiate(specialFXSpawn, oneStar.transform.position, Quaternion.Euler(0f, 180f, 0f));
			yield return new WaitForSeconds(.4f);
			twoStar.SetActive(true);
			Instantiate(specialFXSpawn, twoStar.transform.position, Quaternion.Euler(0f, 180f, 0f));
			yield return new WaitForSeconds(.4f);
			if(PlayerPrefs.GetInt(Application.loadedLevelName) == 0)
			{
				threeStarAward.SetActive(true);
				Instantiate(specialFXSpawn, threeStar.transform.position, Quaternion.Euler(0f, 180f, 0f));
			}
			else
			{
				threeStar.SetActive(true);
				Instantiate(specialFXSpawn, threeStar.transform.position, Quaternion.Euler(0f, 180f, 0f));
			}
			// The award shows once: setting the level key to 1 here makes later three-star wins
			// show the plain third star.
			if(PlayerPrefs.GetInt(Application.loadedLevelName) == 0)
			{
				yield return new WaitForSeconds(.4f);
				PlayerPrefs.SetInt(Application.loadedLevelName, 1);
				awardCoins.SetActive(true);
				yield return new WaitForSeconds(.4f);
				
			}
			
		}
		
		
		yield return new WaitForSeconds(1.5f); 
		if(PlayerPrefs.GetInt("RateAt") >= winsToShowRate && PlayerPrefs.GetInt("Rated") == 0)
		{
			rateUsWindow.SetActive(true);
			shopButton = GameObject.Find("Shop");
			buyLifesButton = GameObject.Find("Plus");
		
			shopButton.GetComponent<Collider>().enabled = false;
			buyLifesButton.GetComponent<Collider>().enabled = false;
		
			// Resetting the counter means the prompt can return only after another winsToShowRate
			// wins.
			PlayerPrefs.SetInt("RateAt", 0);

		}
		else
		{
			mainMenuButton.SetActive(true);
			restartLevelButton.SetActive(true);
			nextLevelButton.SetActive(true);
		}
	}
}
