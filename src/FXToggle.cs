using UnityEngine;

public enum soundButtonType { FX_ON, FX_OFF, MUSIC_ON, MUSIC_OFF }

public class FXToggle : MonoBehaviour {

	// The pause menu's sound buttons: each pair shows one button at a time.
	public GameObject fxOnButton;
	public GameObject fxOffButton;
	public GameObject musicOnButton;
	public GameObject musicOffButton;
	
	/// <summary>
	/// Shows the given button of its pair and hides the other, to match a saved setting; saves nothing.
	/// </summary>
	public void slaveClickLoad(soundButtonType type) {
		if (type == soundButtonType.FX_ON || type == soundButtonType.FX_OFF) {
			fxOnButton.SetActive(type == soundButtonType.FX_ON);
			fxOffButton.SetActive(type == soundButtonType.FX_OFF);
		} else {
			musicOnButton.SetActive(type == soundButtonType.MUSIC_ON);
			musicOffButton.SetActive(type == soundButtonType.MUSIC_OFF);
		}
	}
}
