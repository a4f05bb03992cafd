using UnityEngine;
using System;
using System.Text.Json;
using System.Text.RegularExpressions;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;

public class sendData : MonoBehaviour {

	// The online progress: one document per Facebook id in this App42 collection.
	public string dbName = "progress";
	public string collectionName = "levels";
	
	StorageService Storage() {
		FacebookConnection myFB = GetComponent<FacebookConnection>();
		return new StorageService(myFB.App42APIKey, myFB.App42SecretKey);
	}
	
	/// <summary>
	/// Stores the level profile string online under the player's Facebook id.
	/// </summary>
	public void SaveData(string fbId, string data) {
		string json = "{\"fbId\":" + JsonSerializer.Serialize(fbId) + ",\"data\":" + JsonSerializer.Serialize(data) + "}";
		Storage().SaveOrUpdateDocumentByKeyValue(dbName, collectionName, "fbId", fbId, json, new SaveCallBack());
	}
	
	/// <summary>
	/// Reads the stored profile back and hands FinishCounting its count of completed levels, measured as
	/// FinishCounting measures the local one; with nothing stored the count is 0.
	/// </summary>
	public void LoadData(string fbId) {
		Storage().FindDocumentByKeyValue(dbName, collectionName, "fbId", fbId, new LoadCallBack(GetComponent<FacebookConnection>()));
	}
	
	public class SaveCallBack : App42CallBack {
		public void OnSuccess(object response) {
			Debug.Log("Progress saved online");
		}
		
		public void OnException(Exception e) {
			Debug.Log("Exception : " + e);
		}
	}
	
	public class LoadCallBack : App42CallBack {
		FacebookConnection myFB;
		
		public LoadCallBack(FacebookConnection myFB) {
			this.myFB = myFB;
		}
		
		public void OnSuccess(object response) {
			Storage storage = (Storage)response;
			string data = SimpleJSON.JSON.Parse(storage.GetJsonDocList()[0].GetJsonDoc())["data"];
			myFB.FinishCounting(Regex.Matches(data, "completed").Count + Regex.Matches(data, "True").Count, data);
		}
		
		public void OnException(Exception e) {
			Debug.Log("Exception : " + e);
			myFB.FinishCounting(0, string.Empty);
		}
	}
}
