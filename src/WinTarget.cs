/*
 * Sets up the start of a level. It shows the level number from FacebookConnection.levelName and
 * applies the stored "sound" and "music" settings to the audio sources and FXToggle. It hides the
 * pause button and turns off the tk2d UI camera, then starts the FadeInLevel intro. Finally it
 * builds the goal text, one line for each goal flag set on WinningConditions. CloseWinCondition
 * later shows the pause button and turns the camera back on.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class WinTarget : MonoBehaviour {
	
	public FXToggle myMaster;
	public GameObject pauseMenuPanel;
	public UILabel winningTargetText;
	public WinningConditions winning;
	public GameObject mytk2dCamera;
	public GameObject pauseButton;
	public GameObject myAudioSource;
	public GameObject waterSound;
	public GameObject gameTargetPanel;
	public GameObject fadeIntroPanel;
	public bool enableFadeIntroPanel;
	public UILabel curentLevelNumber;
	private GameObject facebookGO;
	
	// The level's start shows its goals.
	void Start () {
		CheckWinTarget();
	}
	
	public void CheckWinTarget(){
		
		
		if(GameObject.Find("-FacebookGO"))
		{
			facebookGO = GameObject.Find("-FacebookGO");
		}
		// Without a "-FacebookGO" object, the level label keeps its current text.
		if(facebookGO != null)
		{	
			string resultString = Regex.Match(facebookGO.GetComponent<FacebookConnection>().levelName, @"\d+").Value;
			// "level12" shows as "Level 12". A name with no digits makes int.Parse throw.
			int resultInt = int.Parse(resultString);
			curentLevelNumber.text = "Level " + resultInt;
		}	
		
		pauseMenuPanel.SetActive(true);
		// With no "sound" key, the sources and toggles keep their scene setup. A value of 1 turns
		// the water sound on, and any other value turns it off. The main source is enabled either
		// way, leaving music to the block below.
		if(PlayerPrefs.HasKey("sound"))
		{			
			if(PlayerPrefs.GetInt("sound") == 1)
			{
				waterSound.GetComponent<AudioSource>().enabled = true;
				
				myAudioSource.GetComponent<AudioSource>().enabled = true;
				myMaster.slaveClickLoad(soundButtonType.FX_OFF);
			}
			else
			{
				waterSound.GetComponent<AudioSource>().enabled = false;
				myAudioSource.GetComponent<AudioSource>().enabled = true;
				myMaster.slaveClickLoad(soundButtonType.FX_ON);
			}
		}
		
		// Only a stored value other than 1 turns the main source off and sets the music toggle.
		if(PlayerPrefs.HasKey("music"))
		{
			if(PlayerPrefs.GetInt("music") == 1)
			{
				myAudioSource.GetComponent<AudioSource>().enabled = true;
			}
			else
			{
				myMaster.slaveClickLoad(soundButtonType.MUSIC_ON);
				myAudioSource.GetComponent<AudioSource>().enabled = false;
			}
		}
		pauseMenuPanel.SetActive(false);
		pauseButton.SetActive(false);
		
		mytk2dCamera.GetComponent<tk2dUICamera>().enabled = false;
		
		// The panel is activated in both branches before its coroutine starts, since Unity won't
		// start a coroutine on an inactive object.
		if(enableFadeIntroPanel)
		{
			fadeIntroPanel.SetActive(true);
			fadeIntroPanel.GetComponent<FadeInLevel>().StartCoroutine("myFadeOut");
		}else
		{
			fadeIntroPanel.SetActive(true);
			fadeIntroPanel.GetComponent<FadeInLevel>().StartCoroutine("noFade");
		}
		
		if(winning.isTimerGame)
		{
				// The empty check keeps the first goal from starting with a newline, and each
				// later goal goes on its own line. For example, a timed score game with 60 seconds
				// and 5000 points reads "You have 60 seconds", then "Get at least 5000 points".
				if(winningTargetText.text == string.Empty)
				{
					winningTargetText.text = winningTargetText.text + "You have [32cd32]" + winning.TimeGiven + "[-] seconds";
				}else
				{
					winningTargetText.text = winningTargetText.text + "\nYou have [32cd32]" + winning.TimeGiven + "[-] seconds";
				}
		}
		if(winning.isScoreGame)
		{
				if(winningTargetText.text == string.Empty)
				{
					winningTargetText.text = winningTargetText.text + "Get at least [32cd32]" + winning.scoreToReach +"[-] points";
				}else
				{
					winningTargetText.text = winningTargetText.text + "\nGet at least [32cd32]" + winning.scoreToReach +"[-] points";
				}
		}
		if(winning.isGetTypesGame)
		{	
				if(winningTargetText.text == string.Empty)
				{
					winningTargetText.text = winningTargetText.text + "Collect the SillyMo's";
				}else
				{
					winningTargetText.text = winningTargetText.text + "\nCollect the SillyMo's";
				}
			
		}
		if(winning.isClearShadedGame)
		{
				if(winningTargetText.text == string.Empty)
				{
					winningTargetText.text = winningTargetText.text + "Clear the Jelly Blocks";
				}else
				{
					winningTargetText.text = winningTargetText.text + "\nClear the Jelly Blocks";
				}
		}
		if(winning.isTreasureGame)
		{
			if(winningTargetText.text == string.Empty)
			{
				// Fewer than two uses "candy": 1 reads "Bring 1 candy", and 3 reads "Bring 3
				// candies".
				if(winning.numOfTreasures < 2)
				{
					winningTargetText.text = winningTargetText.text + "Bring [32cd32]" + winning.numOfTreasures + "[-] candy to the bottom";
				}else
				{
					winningTargetText.text = winningTargetText.text + "Bring [32cd32]" + winning.numOfTreasures + "[-] candies to the bottom";
				}
			}else
			{
				if(winning.numOfTreasures < 2)
				{
					winningTargetText.text = winningTargetText.text + "\nBring [32cd32]" + winning.numOfTreasures + "[-] candy to the bottom";
				}else
				{
					winningTargetText.text = winningTargetText.text + "\nBring [32cd32]" + winning.numOfTreasures + "[-] candies to the bottom";
				}
			}
		}
		
	}
}
