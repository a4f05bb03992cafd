using UnityEngine;

public class BackToLevelSelect : MonoBehaviour {

	/// <summary>
	/// Goes back from the level details to level select. Needs an object named "-FacebookGO" in the scene.
	/// </summary>
	public void closeLevelDetailsPanel() {
		GameObject.Find("-FacebookGO").GetComponent<FacebookConnection>().HideLevelDetailsPanel();
	}
}
