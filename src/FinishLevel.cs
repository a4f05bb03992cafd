/*
 * Records a level result in the MadLevelManager profile. A win sets one boolean per earned star
 * and marks the level completed. A loss changes nothing. An empty name falls back to the loaded
 * scene's name.
 */
using UnityEngine;

public class FinishLevel : MonoBehaviour {
	
	public void CompleteLevel(int completedStars, bool gameWon, string currentLevelName) {
		// complete current level
		// pass a level name if you want
		
		if (currentLevelName == string.Empty)
			currentLevelName = Application.loadedLevelName;
		
		// set completed stars
		if (gameWon == true)
		{
			switch(completedStars)
			{
			case 3:
				MadLevelManager.MadLevelProfile.SetLevelBoolean(currentLevelName, "star_1", true);
				MadLevelManager.MadLevelProfile.SetLevelBoolean(currentLevelName, "star_2", true);
				MadLevelManager.MadLevelProfile.SetLevelBoolean(currentLevelName, "star_3", true);
			
				// StarRating sets this per-level key to 1 after its first three-star showing,
				// which stops further gem credits for the level.
				if(PlayerPrefs.GetInt(currentLevelName) == 0)
				{
					Unibiller.CreditBalance ("gems", 10);
				}
			
				break;
			case 2:
				MadLevelManager.MadLevelProfile.SetLevelBoolean(currentLevelName, "star_1", true);
				MadLevelManager.MadLevelProfile.SetLevelBoolean(currentLevelName, "star_2", true);
				break;
			case 1:
				MadLevelManager.MadLevelProfile.SetLevelBoolean(currentLevelName, "star_1", true);
				break;
			// Zero or any count above three sets no star flags, but the level is still marked
			// completed.
			default:
				break;
			}
		
			// complete level
			MadLevelManager.MadLevelProfile.SetCompleted(currentLevelName, true); 
		}
	}
}
