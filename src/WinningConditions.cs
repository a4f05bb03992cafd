using UnityEngine;
using System.Collections;

public class WinningConditions : MonoBehaviour {

	public bool isTimerGame;
	public int TimeGiven;
	public bool isScoreGame;
	public int scoreToReach;
	public bool isGetTypesGame;
	public bool isClearShadedGame;
	public bool isTreasureGame;
	public int numOfTreasures;
	public int timeLeft;
	
	/// <summary>
	/// Started by name once the goal panel or the tutorial closes. Counts in game time, so a pause holds it.
	/// </summary>
	IEnumerator timer() {
		timeLeft = TimeGiven;
		while (timeLeft > 0) {
			yield return new WaitForSeconds(1f);
			timeLeft--;
		}
	}
	
	/// <summary>
	/// One line per active goal, for the pause menu.
	/// </summary>
	public string CheckObjectiveStatus() {
		string status = string.Empty;
		if (isTimerGame) {
			status += "\nTime left: [32cd32]" + timeLeft + "[-] seconds";
		}
		if (isScoreGame) {
			status += "\nScore: [32cd32]" + (int)GetComponent<GameManager>().score + "[-] of " + scoreToReach + " points";
		}
		if (isGetTypesGame) {
			status += "\nCollect the types asked for";
		}
		if (isClearShadedGame) {
			status += "\nClear the Jelly Blocks";
		}
		if (isTreasureGame) {
			status += "\nBring [32cd32]" + numOfTreasures + "[-] " + (numOfTreasures < 2 ? "candy" : "candies") + " to the bottom";
		}
		return status.TrimStart('\n');
	}
}
