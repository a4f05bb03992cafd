/*
 * Stores the result of a finished level. It reads the score from the "GameManagerPanel"
 * GameManager, derives the star count from its thresholds and records the level through
 * FinishLevel. On a win it also sends the score through FacebookConnection when a player name is
 * known. Other code must call CompleteTheLevel after Awake has looked up both objects.
 */
using UnityEngine;


public class SendLevelComplete : MonoBehaviour
{
	public UIInput starsInput;
	private int playerScore;
	public int starsValue;
	public GameObject gameManager;
	public GameObject facebookGO;
	public bool gameWon;
	public int scoreToReach;
	public string levelID;
	
	void Awake()
	{
		gameManager = GameObject.Find("GameManagerPanel");
		facebookGO = GameObject.Find("-FacebookGO");
	}
	
	public void CompleteTheLevel()
	{
		playerScore = (int)gameManager.GetComponent<GameManager>().score;
		
		// TryParse writes 0 for bad input. The typed value lasts only when the score is below
		// onestarAward, because the checks below overwrite it otherwise.
		int.TryParse(starsInput.value, out starsValue);
		
		//if there is a facebook object
		if(facebookGO != null)
		{//then set the level name in leaderboard
			// Without a "-FacebookGO" object, levelID keeps its Inspector value.
			levelID = facebookGO.GetComponent<FacebookConnection>().levelName;
			
		}
		

		// The bands start at each threshold, as StarRating's do, so the stars recorded are the stars shown.
		if(playerScore >= gameManager.GetComponent<GameManager>().onestarAward && playerScore < gameManager.GetComponent<GameManager>().twostarAward)
		{
			starsValue = 1;	
		}
		else if(playerScore >= gameManager.GetComponent<GameManager>().twostarAward && playerScore < gameManager.GetComponent<GameManager>().threestarAward)
		{
			// For example, with thresholds 1000, 2000 and 3000, a score of 2500 gives 2 stars, and
			// 3000 or more gives 3.
			starsValue = 2;	
		}	
		else if(playerScore >= gameManager.GetComponent<GameManager>().threestarAward)
		{
			starsValue = 3;	
		}
		
		
		if(gameWon)
		{
			FinishLevel f = new FinishLevel();
			f.CompleteLevel(starsValue, gameWon, levelID);
		
			if(facebookGO != null && facebookGO.GetComponent<FacebookConnection>().playerName != string.Empty)
			{
				facebookGO.GetComponent<FacebookConnection>().myScore = playerScore;
				facebookGO.GetComponent<FacebookConnection>().SubmitScore(levelID, facebookGO.GetComponent<FacebookConnection>().playerName, playerScore);
				Debug.Log("The level name: " + levelID);	
				
				facebookGO.GetComponent<FacebookConnection>().StorageSave();
			}
		}else // if we lost the game
		{
			FinishLevel f = new FinishLevel();
			// With gameWon false, CompleteLevel records nothing, so the zero star count has no
			// effect.
			f.CompleteLevel(0, gameWon, levelID);
			
		}
	}
	
	
}
