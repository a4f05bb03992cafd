using UnityEngine;
using System;
using System.Collections;

public class LifeCalculator : MonoBehaviour {

	public UILabel livesLabel;
	public UILabel nextLifeLabel;
	public int refillSeconds = 1800;
	
	void Start() {
		// A first start has no saved lives and begins full.
		if (!PlayerPrefs.HasKey("playerLives")) {
			PlayerPrefs.SetInt("playerLives", 5);
		}
		SetLives();
		StartCoroutine("SetLivesTimer");
	}
	
	public void SetLives() {
		livesLabel.text = PlayerPrefs.GetInt("playerLives").ToString();
	}
	
	/// <summary>
	/// Adds a life each time nextLifeAt passes, up to five, and shows the time to the next one.
	/// </summary>
	IEnumerator SetLivesTimer() {
		while (PlayerPrefs.GetInt("playerLives") < 5) {
			DateTime next;
			if (!DateTime.TryParse(PlayerPrefs.GetString("nextLifeAt"), out next)) {
				next = DateTime.Now.AddSeconds(refillSeconds);
				PlayerPrefs.SetString("nextLifeAt", next.ToString());
			}
			if (DateTime.Now >= next) {
				int lives = PlayerPrefs.GetInt("playerLives") + 1;
				PlayerPrefs.SetInt("playerLives", lives);
				next = next.AddSeconds(refillSeconds);
				PlayerPrefs.SetString("nextLifeAt", next.ToString());
				PlayerPrefs.SetString("fullLifeAt", next.AddSeconds(refillSeconds * (4 - lives)).ToString());
				SetLives();
			}
			TimeSpan left = next - DateTime.Now;
			nextLifeLabel.text = string.Format("{0:00}:{1:00}", (int)left.TotalMinutes, left.Seconds);
			yield return null;
		}
		nextLifeLabel.text = string.Empty;
	}
}
