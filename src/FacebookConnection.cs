using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using Facebook;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.game;

public class FacebookConnection : MonoBehaviour
{
	
	//Used to store local number of completed levels
	public int localCompleted;
	
	//String value to show interstitial
	public string showInterstitialFrom;
	
	//AdMob interstitial rate
	public int winsToShowRate;

    //Your 42Apps API key
    public string App42APIKey;

    //Your 42Apps Secret key
    public string App42SecretKey;
	
	//Your AdMob interstitial key
	public string AdMobInterstitialKey;
	
	//Your AdMob banner key
	public string AdMobBannerKey;
	
	//Label to show Facebook connection status in the console
  	public GameObject connectionStatusLabel;
	
	//Store player's FB name
	public string playerName;
	
	//Store player's FB unique ID
	public string playerFbId; //Set to the user's facebook Id
	
	//Declare array to store FB friends list
	public String[] friendsList;				
	
	//Get data from 42Apps
    public string get_data;
	
	//Return the max amount of Facebook friends to show in the leaderboard
    public int max;									
	
	//Connect button in the main menu scene
	public GameObject facebookConnectButton;
	
	//Label to show Facebook connection status in the console
	public UILabel status;

	//Use this string public variable to set your leveltohighlight.
    public string iconLevelName;
	
	//Select all level select buttons
	public GameObject levelSelectPanel;
	public GameObject levelDetailsPanel;
	public GameObject mainMenuPanel;
	
	//Used to show scores from Facebook friends in the menu
	public GameObject friendsScoresLabel;

	//Alleen teruggaan als we niet in de details zitten
	public GameObject backToMenuButton;
	
	//The background merged with the banner
	public GameObject levelSelectBackground;
	
	//Panels that are hidden and shown depending on which panel is needed.
	public GameObject levelButtonsPanel;
	
	//Panels that show information about lives, timeout and countdown
	public GameObject playerLivesLabel;
	public GameObject timeLeftForLifeLabel;

	//My score
	public int myScore;
	
	//Level name
	public string levelName;
	
	//Leaderboard score labels
	public GameObject player1name;
	public GameObject player1score;
	public GameObject player1photo;
	public GameObject player2name;
	public GameObject player2score;
	public GameObject player2photo;
	public GameObject player3name;
	public GameObject player3score;
	public GameObject player3photo;
	public GameObject player4name;
	public GameObject player4score;
	public GameObject player4photo;
	public GameObject player5name;
	public GameObject player5score;
	public GameObject player5photo;
	public GameObject rank1;
	public GameObject rank2;
	public GameObject rank3;
	public GameObject rank4;
	public GameObject rank5;
	
	//Image url strings
	private string player1image;
	private string player2image;
	private string player3image;
	private string player4image;
	private string player5image;
	
    //Texture2D containers for leaderboard players
	private Texture2D mTex1;
	private Texture2D mTex2;
	private Texture2D mTex3;
	private Texture2D mTex4;
	private Texture2D mTex5;
	

	private string saveProgressData;

	private string needsLifeName;
	private string needsLifeID;
	
	//Mailbox prefabs
	public GameObject requestNeedLife;
	public GameObject requestReceivedLife;
	public GameObject mailboxGrid;
	public GameObject openMailbox;
	
	//Set the title of the Friend Selector
	public String FriendSelectorTitle = "SillyMo invite";								

	//Set the message of the Friend Selector
	public String FriendSelectorMessage = "You should also play this game!";
	
	//Set the filter of the Friend Selector
	public String FriendSelectorFilters = "[\"app_users\"]"; 					//Shows friends that already play the game

	//Set the data
	public String FriendSelectorData = "{}";

	//Select data to exclude from the list
	public String FriendSelectorExcludeIds = String.Empty;

	//Set the max number of people in the friend selector
	public String FriendSelectorMax = String.Empty;

	//Keys used to encrypt and decrypt local values
	private static readonly string PasswordHash = "YOUR_PASSWORD";
	private static readonly string SaltKey = "YOUR_SALT_KEY";
	private static readonly string VIKey = "YOUR_IV_16_CHARS";

	
	void LogCallback(FBResult response) 
	{
	}

	
	public void Sendlife(string[] facebookFriendID)
	{
		
		//Call the function!
		FB.AppRequest(
			"Here, take this life!", 						//message = The request's message.
			Facebook.OGActionType.Send, 					//actionType = The request's action type.
			"YOUR_OG_OBJECT_ID", 							//objectID = An OG object ID rather than action-specific parameters.
			facebookFriendID,								// to = The recipients of the request.
			string.Empty, 									// data = null: Extra information to store with this request.
			"Send a life!",									// title = null: The request dialog's title.
			LogCallback										// callback = null: Callback for response.
		); 
	}
	
	public void AskForLife()
	{
		//Call the function!
		FB.AppRequest(
			"I need a life!", 								//message = The request's message.
			Facebook.OGActionType.AskFor, 					//actionType = The request's action type.
			"YOUR_OG_OBJECT_ID", 							//objectID = An OG object ID rather than action-specific parameters.
			FriendSelectorFilters,							// filters = null Filters to apply to the request dialog: explicitly included and/or excluded recipients (ie: "app_users", "app_non_users", "[id]", etc....)
			null,											// excludeIds = null: Ids to exclude from the dialog.
			null,											// max_recipients = null: Max number of recipients.
			string.Empty, 									// data = null: Extra information to store with this request.
			"Ask for a life!",								// title = null: The request dialog's title.
			LogCallback										// callback = null: Callback for response.
		); 
	}
	
	public void DeleteRequest(string requestID, bool collectLife, GameObject parentLink)
	{
		// Graph API deletion is sent as a GET with method=delete in the query string, so the
		// request is removed from the player's inbox whichever callback runs.
		string doRequest = "/" + requestID + "?method=delete" ; 
		Facebook.FacebookDelegate delegateCallback = null;

		if(collectLife)
		{
			// A received life is collected only below the five-life cap; at five or more the
			// request, its mailbox entry and the life all stay untouched.
			if(PlayerPrefs.GetInt("playerLives") < 5)
			{
				delegateCallback = CollectLifeCallback;
				FB.API(doRequest, Facebook.HttpMethod.GET, delegateCallback, null);
				// The mailbox entry is destroyed right away, without waiting for the delete
				// callback, and the grid is told to re-layout the remaining rows.
				Destroy(parentLink);
				mailboxGrid.GetComponent<UIGrid>().repositionNow = true;
			}
		}else
		{
			delegateCallback = SendLifeCallback;
			FB.API(doRequest, Facebook.HttpMethod.GET, delegateCallback, null);
			Destroy(parentLink);
			mailboxGrid.GetComponent<UIGrid>().repositionNow = true;
		}
	}
	
	void CollectLifeCallback(FBResult response) 
	{	
		//If error
		if (response.Error != null)
		{
			get_data = response.Text;
		}else
		{
			// The cap is checked again because lives may have changed between the tap and the
			// callback.
			if(PlayerPrefs.GetInt("playerLives") < 5){
				PlayerPrefs.SetInt("playerLives", (PlayerPrefs.GetInt("playerLives") + 1));
				// Reaching five lives sets both timestamps to now, so the life timer shows no
				// pending refill.
				if(PlayerPrefs.GetInt("playerLives") > 4){
					PlayerPrefs.SetString("fullLifeAt", DateTime.Now.ToString());
					PlayerPrefs.SetString("nextLifeAt", DateTime.Now.ToString());
				}
				GameObject target = GameObject.Find("PlayerInfoPanel");
				if(target != null){
					target.GetComponent<LifeCalculator>().SetLives();
					target.GetComponent<LifeCalculator>().StartCoroutine("SetLivesTimer");						
				}
			}
		}	
	}
	
	void SendLifeCallback(FBResult response) 
	{
		//If error
		if (response.Error != null)
		{
			get_data = response.Text;
		}
		else
		{
		}
	}
	
    public void ReturnAvailableLifeRequests()
	{	
		Facebook.FacebookDelegate delegateCallback = ActiveLifeRequestsCallBack;
		FB.API("me/apprequests", Facebook.HttpMethod.GET, delegateCallback, null);
	}
	
	void ActiveLifeRequestsCallBack(FBResult result)
	{				
		//error
		if (result.Error != null) 
		{
			get_data = result.Text;
		}
		else
		{
			get_data = result.Text;
		}
		
		// Error text is parsed just like a success body; if it has no "data" array the loop runs
		// zero times.
		var JObject = SimpleJSON.JSON.Parse(get_data);
		for(int i = 0; i < JObject["data"].Count; i++)
		{
			//Handled messages:
			//1. "I need a life!"
			//2. "Here, take this life!" 
			
			if(JObject["data"][i]["message"].ToString() == "\"I need a life!\"")
			{
				GameObject mailBoxRequest = Instantiate(requestNeedLife) as GameObject;
				mailBoxRequest.transform.FindChild("RequestNeedLife").GetComponent<UILabel>().text = (string)JObject["data"][i]["from"]["name"];
				mailBoxRequest.transform.FindChild("Message").GetComponent<UILabel>().text = (string)JObject["data"][i]["message"];
				mailBoxRequest.transform.FindChild("Send").FindChild("lifeID").GetComponent<UILabel>().text = (string)JObject["data"][i]["id"];
				mailBoxRequest.transform.FindChild("Send").FindChild("facebookID").GetComponent<UILabel>().text = (string)JObject["data"][i]["from"]["id"];
				// The index goes into the object name so entries from one response get distinct
				// names.
				mailBoxRequest.name = "needsHelp" + i;
				mailBoxRequest.transform.parent = mailboxGrid.transform;
				// Position and scale are set after reparenting because reparenting keeps world
				// values; these fix the row inside the grid.
				mailBoxRequest.transform.localPosition = new Vector3(-10, 0, 0);
				mailBoxRequest.transform.localScale = new Vector3(1f,1f,1f);
			}else if(JObject["data"][i]["message"].ToString() == "\"Here, take this life!\"")
			{
				GameObject mailBoxRequest = Instantiate(requestReceivedLife) as GameObject;
				mailBoxRequest.transform.FindChild("RequestReceivedLife").GetComponent<UILabel>().text = (string)JObject["data"][i]["from"]["name"];
				mailBoxRequest.transform.FindChild("Message").GetComponent<UILabel>().text = (string)JObject["data"][i]["message"];
				mailBoxRequest.transform.FindChild("Collect").FindChild("lifeID").GetComponent<UILabel>().text = (string)JObject["data"][i]["id"];
				mailBoxRequest.name = "receivedHelp" + i;
				mailBoxRequest.transform.parent = mailboxGrid.transform;
				mailBoxRequest.transform.localPosition = new Vector3(-10, 0, 0);
				mailBoxRequest.transform.localScale = new Vector3(1f,1f,1f);
			}
		}
		 // One reposition after the loop lays out every new entry at once.
		 mailboxGrid.GetComponent<UIGrid>().repositionNow = true;
	}
	
	// Awake function from Unity's MonoBehavior
	public void Awake()
	{
		DontDestroyOnLoad(transform.gameObject);
		
		// This object survives scene loads, so returning to a scene that contains another copy
		// would make two; any copy beyond the first destroys itself to keep one connection, and does
		// nothing more.
		if (FindObjectsOfType(GetType()).Length > 1)
		{
			Destroy(gameObject);
			return;
		}
		
		//initalize write powers
		if(!PlayerPrefs.HasKey("rainbowSlime"))
		{
			PlayerPrefs.SetString("rainbowSlime", Encrypt("2"));
		}
		if(!PlayerPrefs.HasKey("bombSlime"))
		{
			PlayerPrefs.SetString("bombSlime", Encrypt("2"));
		}
		if(!PlayerPrefs.HasKey("multiSlime"))
		{
			PlayerPrefs.SetString("multiSlime", Encrypt("2"));
		}
		
		
		//Find the connection label in the main menu
		connectionStatusLabel = GameObject.Find("FBstatusLabel");
		
		
		// The status label is taken from the connection label when the scene has one.
		if(connectionStatusLabel != null) {
			status = connectionStatusLabel.GetComponent<UILabel>();
		}
		
		//Call INIT
		CallFBInit();
		
		//Set all non existing first start levels to their correct star values
		string[] levelArray = MadLevelManager.MadLevel.GetAllLevelNames(MadLevelManager.MadLevel.Type.Level);
		
		// Every level is rewritten as 1 when all three stars are set and 0 otherwise, so these
		// per-level ints always mirror the current MadLevel profile.
		for (int i = 0; i < levelArray.Length; i++) 
		{
			if(MadLevelManager.MadLevelProfile.GetLevelBoolean(levelArray[i], "star_1",false) == true && MadLevelManager.MadLevelProfile.GetLevelBoolean(levelArray[i], "star_2",false) == true && MadLevelManager.MadLevelProfile.GetLevelBoolean(levelArray[i], "star_3",false) == true)
			{
				PlayerPrefs.SetInt(levelArray[i], 1);
			}else
			{
				PlayerPrefs.SetInt(levelArray[i], 0);
			}
		}
	}
	
    //Encrypt the string
	public string Encrypt(string plainText){
	        
		byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
	    
		// The key is re-derived on every call from the fixed password and salt, so Encrypt and
		// Decrypt must keep identical password, salt, IV and 32-byte key size or stored power-up
		// values stop decrypting.
		byte[] keyBytes = new Rfc2898DeriveBytes(PasswordHash, System.Text.Encoding.ASCII.GetBytes(SaltKey)).GetBytes(32);
	    // Zero padding keeps the ciphertext a whole number of 16-byte blocks; Decrypt depends on
	    // this pairing and removes the zeros itself.
	    var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.Zeros };
	    // The IV comes from the ASCII bytes of VIKey, so that string must be exactly 16 ASCII
	    // characters to match the cipher's block size.
	    var encryptor = symmetricKey.CreateEncryptor(keyBytes, System.Text.Encoding.ASCII.GetBytes(VIKey));
		byte[] cipherTextBytes;
			
		using (var memoryStream = new MemoryStream()){
		        using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write)){
		                cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
		                cryptoStream.FlushFinalBlock();
		                // The buffer is read only after FlushFinalBlock, because the last padded
		                // block is written to the stream only then.
		                cipherTextBytes = memoryStream.ToArray();
		                cryptoStream.Close();
		        }
		        memoryStream.Close();
		}
		return Convert.ToBase64String(cipherTextBytes);
	}
	
	//Decrypt the string
	public string Decrypt(string encryptedText){
		
		byte[] cipherTextBytes = Convert.FromBase64String(encryptedText);
		byte[] keyBytes = new Rfc2898DeriveBytes(PasswordHash, System.Text.Encoding.ASCII.GetBytes(SaltKey)).GetBytes(32);
		var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.None };
		
		var decryptor = symmetricKey.CreateDecryptor(keyBytes, System.Text.Encoding.ASCII.GetBytes(VIKey));
		var memoryStream = new MemoryStream(cipherTextBytes);
		var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
		byte[] plainTextBytes = new byte[cipherTextBytes.Length];
		
		// A single Read is relied on to return all decrypted bytes; the buffer is sized to the
		// ciphertext length, which is always at least the plaintext length.
		int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
				
		memoryStream.Close();
		cryptoStream.Close();
		
		// Decrypt runs with PaddingMode.None and Encrypt pads with PaddingMode.Zeros, so the
		// output carries trailing zero bytes up to the 16-byte block boundary; trimming '\0'
		// strips them, which also means a plaintext that itself ends in '\0' loses those
		// characters.
		return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount).TrimEnd("\0".ToCharArray());

	}
		
		

    //Initialize the Facebook SDK
    public void CallFBInit()
    {
        FB.Init(OnInitComplete, OnHideUnity);
    }
	
    //Are we connected to the Internet and Facebook?
    public void OnInitComplete()
    {
        if (FB.IsLoggedIn)
        {
			//If we want the show the FBconnection status
			if(status != null){					
				status.text = "Player logged in";				//If player already logged in show in connection status message.
			}
			
			//Head over to the player login function (that will make use of the Users ID
			PlayerLoggedIn ();
        }
        else if (PlayerPrefs.GetInt("fbEnabled") == 1)			// if facebook is anabled and device connected to the Internet then login is called.
        {
			if(CheckConnection()){
				CallFBLogin();
			}
        }
    }
	
	void UserCallBack(FBResult result) {	
		//error
		if (result.Error != null) {
			get_data = result.Text;
		}
		else
		{
			get_data = result.Text;
		}
		
		// A failed request's text is parsed the same way, so a missing "first_name" or "id" key
		// throws here.
		IDictionary dict = Facebook.MiniJSON.Json.Deserialize(get_data) as IDictionary;
		
		playerName = dict["first_name"].ToString();
		playerFbId = dict["id"].ToString();
		
		// Loading saved progress needs the player's id, so it can only start after this callback.
		gameObject.GetComponent<sendData>().LoadData(playerFbId);
	}
    
    public void OnHideUnity(bool isGameShown)
    {
    }

    //Initialize the Facebook login procedure
    public void CallFBLogin()
    {
        // The requested permissions are a comma-separated list.
        FB.Login("email,publish_actions", LoginCallback);	//permissions = a comma separated list of permission or a list of permissions (post_actions, email, etc.....)
    }

    //Callback for Facebook Login attempt
    void LoginCallback(FBResult result)
    {
        if (result.Error != null)
        {
			if(status != null){
				status.text = "Error Response:\n" + result.Error;	//Connection error
			}	
		}
        else if (!FB.IsLoggedIn)
        {
			if(status != null){
            	status.text = "Login cancelled by Player";			//Player login was cancelled by user.
			}		
		}
        else
        {
			if(status != null){
            	status.text = "Login was successful!";				//Player login was successful.
			}
            PlayerLoggedIn();
        }
    }
	

    //Declare the function called if the player is logged in Successfully. Requests the logged in user's name and ID.
    public void PlayerLoggedIn()
    {
        FB.API("me?fields=first_name", HttpMethod.GET, UserCallBack);
    }
	
	public void FinishCounting(int onlineCompleted, string loadData){
		// This key holds MadLevel's serialized level profile, the same string StorageSave uploads.
		string count = PlayerPrefs.GetString("_default" + "__" + "levels");
			
		//Count the number of finished levels in the local storage
		int completed = Regex.Matches(count, "completed").Count;			//count complete number of "completed" levels
		// Local progress is estimated by counting "completed" and "True" substrings in the
		// serialized profile; the online count passed in must be measured the same way for the
		// comparison to hold.
		int trueFlags = Regex.Matches(count, "True").Count;					//count the properties set to "True"
		localCompleted = completed + trueFlags;								//calculate local completed

		//If online count is higher then local count
		if(onlineCompleted > localCompleted){
	
			//Save/update local levels with online data
			PlayerPrefs.SetString("_default" + "__" + "levels", loadData);
			
			//Reload the MadLevel Profiles with the new data retreived from online
			MadLevelManager.MadLevelProfile.Reload();
			
			//Make sure the "_default" + "__" + "levels"; data is used and not overwritten
			PlayerPrefs.SetInt("needToInit", 1);
		
		
			//Set all local PlayerPrefs completed levels to the online gathered data and save it to PlayerPrefs
			string[] levelArray = MadLevelManager.MadLevel.GetAllLevelNames(MadLevelManager.MadLevel.Type.Level);
			
			for (int i = 0; i < levelArray.Length; i++) 
			{
				if(MadLevelManager.MadLevelProfile.GetLevelBoolean(levelArray[i], "star_1",false) == true && MadLevelManager.MadLevelProfile.GetLevelBoolean(levelArray[i], "star_2",false) == true && MadLevelManager.MadLevelProfile.GetLevelBoolean(levelArray[i], "star_3",false) == true)
				{
					PlayerPrefs.SetInt(levelArray[i], 1); 
				}else
				{
					PlayerPrefs.SetInt(levelArray[i], 0); 
				}
			}
			// The first scene is reloaded so menus rebuild from the replaced progress.
			Application.LoadLevel(0);
			
		}else if(localCompleted > onlineCompleted){
		
			//Save local data to Online Storage
			StorageSave();
			
			//Set all local PlayerPrefs completed levels from the local data and save it to PlayerPrefs
			string[] levelArray = MadLevelManager.MadLevel.GetAllLevelNames(MadLevelManager.MadLevel.Type.Level);
			
			for (int i = 0; i < levelArray.Length; i++) 
			{
				
				if(MadLevelManager.MadLevelProfile.GetLevelBoolean(levelArray[i], "star_1",false) == true && MadLevelManager.MadLevelProfile.GetLevelBoolean(levelArray[i], "star_2",false) == true && MadLevelManager.MadLevelProfile.GetLevelBoolean(levelArray[i], "star_3",false) == true)
				{
					PlayerPrefs.SetInt(levelArray[i], 1); 
				}else
				{
					PlayerPrefs.SetInt(levelArray[i], 0); 
				}
			}
		}else{
			Debug.Log("Player has latest version. No need to update.");
			
			//Set all local PlayerPrefs completed levels from the local data and save it to PlayerPrefs
			string[] levelArray = MadLevelManager.MadLevel.GetAllLevelNames(MadLevelManager.MadLevel.Type.Level);
			
			for (int i = 0; i < levelArray.Length; i++) 
			{
				if(MadLevelManager.MadLevelProfile.GetLevelBoolean(levelArray[i], "star_1",false) == true && MadLevelManager.MadLevelProfile.GetLevelBoolean(levelArray[i], "star_2",false) == true && MadLevelManager.MadLevelProfile.GetLevelBoolean(levelArray[i], "star_3",false) == true)
				{
					PlayerPrefs.SetInt(levelArray[i], 1); 
				}else
				{
					PlayerPrefs.SetInt(levelArray[i], 0); 
				}
			}
			
		}
		
		// The mailbox appears only while a connect button is assigned, which ties both UI changes
		// to the same scene.
		if(facebookConnectButton != null)
		{
			openMailbox.SetActive(true);
			facebookConnectButton.SetActive(false);
		}
	}

    //Initialize logout from FB
    void CallFBLogout()
    { 
        FB.Logout();
    }
	

    //Show and hide panels from the level select panels
	public void ShowLevelDetailsPanel() {
		levelButtonsPanel.SetActive(false);
		levelDetailsPanel.SetActive(true);
		mainMenuPanel.SetActive(false);
		backToMenuButton.SetActive(false);
	}
	
	public void HideLevelDetailsPanel() {
		levelButtonsPanel.SetActive(true);
		levelSelectPanel.SetActive(true);
		levelDetailsPanel.SetActive(false);
		mainMenuPanel.SetActive(false);
		backToMenuButton.SetActive(true);
	}
	
	public void ShowLevelSelectPanel() {
		levelSelectPanel.SetActive(true);
		levelDetailsPanel.SetActive(false);
		mainMenuPanel.SetActive(false);
		backToMenuButton.SetActive(true);
	}
	
	public void HideLevelSelectPanel() {
		levelSelectPanel.SetActive(false);
		levelDetailsPanel.SetActive(false);
		mainMenuPanel.SetActive(true);
		backToMenuButton.SetActive(false);
	}
	
	public void HideBackground() {
		levelSelectBackground.SetActive(false);
	}
	
	public void ShowBackground() {
		levelSelectBackground.SetActive(true);
	}
	
	//Submit score to game server
	public void SubmitScore(string gameName, string userName, int gameScore) {
		ScoreBoardService scoreBoardService = new ScoreBoardService(App42APIKey, App42SecretKey);
		
		// The score is stored under the Facebook id, not the userName argument; the friends board
		// later resolves that id back to a first name.
		scoreBoardService.SaveUserScore(gameName, playerFbId, gameScore, new UnityCallBackSaveScore());
		Debug.Log(gameName + " - " + playerFbId + " - " +	gameScore);
	}
	
	//Get friends scores and attach to the top friends panel!
	public void GetFacebookFriendsScore() {
		// The five slots are cleared first because the result may fill fewer than five, and stale
		// names would otherwise remain.
		player1name.GetComponent<UILabel>().text = string.Empty;
		player1score.GetComponent<UILabel>().text = string.Empty;
		player2name.GetComponent<UILabel>().text = string.Empty;
		player2score.GetComponent<UILabel>().text = string.Empty; 
		player3name.GetComponent<UILabel>().text = string.Empty;
		player3score.GetComponent<UILabel>().text = string.Empty; 
		player4name.GetComponent<UILabel>().text = string.Empty;
		player4score.GetComponent<UILabel>().text = string.Empty; 
		player5name.GetComponent<UILabel>().text = string.Empty;
		player5score.GetComponent<UILabel>().text = string.Empty; 
			
		ScoreBoardService scoreBoardService = new ScoreBoardService(App42APIKey, App42SecretKey);
		// The friend query uses the current access token and returns at most max rankers; only the
		// first five are shown.
		scoreBoardService.GetTopNRankersFromFacebook(levelName, FB.AccessToken, max, new UnityCallBackFriendsScore(this));
	}
	
	//Send request to FB to get user names for leaderboard
	void UserCallBack1(FBResult result) {	
		//error
		if (result.Error != null) {
			get_data = result.Text;
		}
		else
		{
			get_data = result.Text;
		}
		
		IDictionary dict = Facebook.MiniJSON.Json.Deserialize(get_data) as IDictionary;
		player1name.GetComponent<UILabel>().text = dict["first_name"].ToString();
	}
	
	//Send request to FB to get user names for leaderboard
	void UserCallBack2(FBResult result) {	
		//error
		if (result.Error != null) {
			get_data = result.Text;
		}
		else
		{
			get_data = result.Text;
		}
		
		IDictionary dict = Facebook.MiniJSON.Json.Deserialize(get_data) as IDictionary;
		player2name.GetComponent<UILabel>().text = dict["first_name"].ToString();
	}
	
	//Send request to FB to get user names for leaderboard
	void UserCallBack3(FBResult result) {	
		//error
		if (result.Error != null) {
			get_data = result.Text;
		}
		else
		{
			get_data = result.Text;
		}
		
		IDictionary dict = Facebook.MiniJSON.Json.Deserialize(get_data) as IDictionary;
		player3name.GetComponent<UILabel>().text = dict["first_name"].ToString();
	}
	
	//Send request to FB to get user names for leaderboard
	void UserCallBack4(FBResult result) {	
		//error
		if (result.Error != null) {
			get_data = result.Text;
		}
		else
		{
			get_data = result.Text;
		}
		
		IDictionary dict = Facebook.MiniJSON.Json.Deserialize(get_data) as IDictionary;
		player4name.GetComponent<UILabel>().text = dict["first_name"].ToString();
	}
	
	//Send request to FB to get user names for leaderboard
	void UserCallBack5(FBResult result) {	
		//error
		if (result.Error != null) {
			get_data = result.Text;
		}
		else
		{
			get_data = result.Text;
		}
		
		IDictionary dict = Facebook.MiniJSON.Json.Deserialize(get_data) as IDictionary;
		player5name.GetComponent<UILabel>().text = dict["first_name"].ToString();
	}


	//Get global friends scores and attach to the top score panel
	public void GetGlobalScore() {
		ScoreBoardService scoreBoardService = new ScoreBoardService(App42APIKey, App42SecretKey);
		scoreBoardService.GetTopNRankers(levelName, max, new UnityCallBackGlobalScore());
	}
	
	//Load the player1 avatar.
    IEnumerator Player1()
    {	
        WWW www1 = new WWW(player1image);
        // The texture is read only after the download finishes; the request is disposed after use.
        yield return www1;
        mTex1 = www1.texture;
        if (mTex1 != null){
			//set the first highscore image
			player1photo.GetComponent<UITexture>().mainTexture = mTex1;
        }
        www1.Dispose(); 						
    }
	
	//Load the player2 avatar.
    IEnumerator Player2()
    {	
        WWW www2 = new WWW(player2image);
        yield return www2;
        mTex2 = www2.texture;
        if (mTex2 != null){
			//set the second highscore image
			player2photo.GetComponent<UITexture>().mainTexture = mTex2;
        }
        www2.Dispose(); 						
    }
	
	//Load the player3 avatar.
    IEnumerator Player3()
    {	
        WWW www3 = new WWW(player3image);
        yield return www3;
        mTex3 = www3.texture;
        if (mTex3 != null){
			//set the third highscore image
			player3photo.GetComponent<UITexture>().mainTexture = mTex3;
        }
        www3.Dispose(); 						
    }
	
	//Load the player4 avatar.
    IEnumerator Player4()
    {	
        WWW www4 = new WWW(player4image);
        yield return www4;
        mTex4 = www4.texture;
        if (mTex4 != null){
			//set the fourth highscore image
			player4photo.GetComponent<UITexture>().mainTexture = mTex4;
        }
        www4.Dispose(); 						
    }
	
	//Load the player5 avatar.
    IEnumerator Player5()
    {	
        WWW www5 = new WWW(player5image);
        yield return www5;
        mTex5 = www5.texture;
        if (mTex5 != null){
			//set the fifth highscore image
			player5photo.GetComponent<UITexture>().mainTexture = mTex5;
        }
        www5.Dispose(); 						
    }
	
	//Load the logged in player's avatar into the player1 slot.
    IEnumerator ShowScore1()
    {	
		// The short wait puts loading the player's own picture one frame-delay after the call.
		yield return new WaitForSeconds(.1f);
		// The picture URL is built from the Facebook id, so playerFbId must be set before this
		// runs.
		player1image = "https://graph.facebook.com/" + playerFbId + "/picture?type=large";
		StartCoroutine("Player1");
    }
	
	public void StorageSave() {
		
		Debug.Log("running StorageSave");
		
       saveProgressData = PlayerPrefs.GetString("_default" + "__" + "levels");

	   gameObject.GetComponent<sendData>().SaveData(playerFbId, saveProgressData);

	}
	
	
	public string GetHtmlFromUri(string resource)
	{
		string html = string.Empty;
		HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);
		try
		{
			using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
			{
				// Any status from 200 to 298 counts as success.
				bool is200OK = (int)resp.StatusCode >= 200 && (int)resp.StatusCode < 299;
				if (is200OK)
				{
					using (StreamReader sr = new StreamReader(resp.GetResponseStream()))
					{
						// Only the first 80 characters are read; unread slots stay '\0' and are
						// still appended, so the result is always 80 characters long after a
						// successful read.
						char[] cs = new char[80];
						sr.Read(cs, 0, cs.Length);
						foreach (char ch in cs)
						{
							html += ch;
						}
					}
				}
			}
		}catch{
			return string.Empty;
		}
		return html;
	}

	//Page fetched to check the Internet connection
	public string connectionCheckURL = "http://google.com";

	public bool CheckConnection(){
		// The check runs synchronously, so the calling frame blocks until the request finishes or
		// fails.
		string result = GetHtmlFromUri(connectionCheckURL);
		
		//If result is empty
		if(result == string.Empty){
			return false;
		}
		
		//If result is not containing the default page content
		if (!result.Contains("schema.org/WebPage")) {
			return false;
		}
		
		return true;
	}


    //Save the score one time only.
	public class UnityCallBackSaveScore : App42CallBack {	
		public UnityCallBackSaveScore () {		
		}
		
		public void OnSuccess(object response) {
        //Get the game object variables
			Game game = (Game)response;
			Debug.Log("gameName is " + game.GetName());
			App42Log.Console("gameName is " + game.GetName());
			for (int i = 0; i < game.GetScoreList().Count; i++) {
				
				Debug.Log("userName is : " + game.GetScoreList()[i].GetUserName());
				Debug.Log("score is : " + game.GetScoreList()[i].GetValue());
				Debug.Log("scoreId is : " + game.GetScoreList()[i].GetScoreId());
				
				App42Log.Console("userName is : " + game.GetScoreList()[i].GetUserName());
				App42Log.Console("score is : " + game.GetScoreList()[i].GetValue());
				App42Log.Console("scoreId is : " + game.GetScoreList()[i].GetScoreId());
			}
		}
		
		public void OnException (Exception e) {
			Debug.Log("Exception : "+e);
			App42Log.Console("Exception : "+e);
		}
	}
	
	//Load all players Scores in a leaderboard, populate avtar images, names and scores. 
	public class UnityCallBackFriendsScore : App42CallBack {	
		public FacebookConnection connection;
		public UnityCallBackFriendsScore (FacebookConnection connection) {
			this.connection = connection;
		}
		
		public void OnSuccess(object response) {
        	//Get the game instance
			Game game = (Game)response;
			//Cycle through the game objects that was returned and populate the high score labels with these values.
			for (int i = 0; i < game.GetScoreList().Count; i++) {
	
				if (i == 0) 
				{					
					connection.player1image = game.GetScoreList()[i].GetFacebookProfile().GetPicture();
	
					// Names are fetched separately from Facebook by id, so each name label fills
					// in later than its score and picture.
					FB.API(game.GetScoreList()[i].GetFacebookProfile().GetId()+"?fields=first_name", HttpMethod.GET, connection.UserCallBack1);
					connection.player1score.GetComponent<UILabel>().text = game.GetScoreList()[i].GetValue().ToString();
					connection.rank1.SetActive(true);
					
					// The picture URL field is set before the coroutine starts because the
					// coroutine reads it when it runs.
					connection.StartCoroutine(connection.Player1());
				}
				else if (i == 1) 
				{					
					connection.player2image = game.GetScoreList()[i].GetFacebookProfile().GetPicture();
	
					FB.API(game.GetScoreList()[i].GetFacebookProfile().GetId()+"?fields=first_name", HttpMethod.GET, connection.UserCallBack2);
					connection.player2score.GetComponent<UILabel>().text = game.GetScoreList()[i].GetValue().ToString();
					connection.rank2.SetActive(true);
					
					connection.StartCoroutine(connection.Player2());
				}
				else if (i == 2) 
				{					
					connection.player3image = game.GetScoreList()[i].GetFacebookProfile().GetPicture();
	
					FB.API(game.GetScoreList()[i].GetFacebookProfile().GetId()+"?fields=first_name", HttpMethod.GET, connection.UserCallBack3);
					connection.player3score.GetComponent<UILabel>().text = game.GetScoreList()[i].GetValue().ToString();
					connection.rank3.SetActive(true);
					
					connection.StartCoroutine(connection.Player3());
				}
				else if (i == 3) 
				{					
					connection.player4image = game.GetScoreList()[i].GetFacebookProfile().GetPicture();
	
					FB.API(game.GetScoreList()[i].GetFacebookProfile().GetId()+"?fields=first_name", HttpMethod.GET, connection.UserCallBack4);
					connection.player4score.GetComponent<UILabel>().text = game.GetScoreList()[i].GetValue().ToString();
					connection.rank4.SetActive(true);
					
					connection.StartCoroutine(connection.Player4());
				}
				else if (i == 4)  {					
					connection.player5image = game.GetScoreList()[i].GetFacebookProfile().GetPicture();
	
					FB.API(game.GetScoreList()[i].GetFacebookProfile().GetId()+"?fields=first_name", HttpMethod.GET, connection.UserCallBack5);
					connection.player5score.GetComponent<UILabel>().text = game.GetScoreList()[i].GetValue().ToString();
					connection.rank5.SetActive(true);
					
					connection.StartCoroutine(connection.Player5());
				}
			}
		}
		
		public void OnException (Exception e) {
			Debug.Log("Exception : "+e);
		}
	}

	//Show the global player scores in the leaderboard
	public class UnityCallBackGlobalScore : App42CallBack {	
		public UnityCallBackGlobalScore () {
		}
		
		public void OnSuccess(object response) {
			Game game = (Game)response;
			Debug.Log("gameName is " + game.GetName());
			for (int i = 0; i < game.GetScoreList().Count; i++) {
				Debug.Log("userName is : " + game.GetScoreList()[i].GetUserName());
				Debug.Log("score is : " + game.GetScoreList()[i].GetValue());
				Debug.Log("scoreId is : " + game.GetScoreList()[i].GetScoreId());
			}
		}
		
		public void OnException (Exception e) {
			Debug.Log("Exception : "+e);
		}
	}

	
}
