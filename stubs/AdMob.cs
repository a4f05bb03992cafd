// Stand-in for the AdMob plug-in (an ad service, not rebuilt): it shows no ads, only keeps and logs what
// the game asked of it.
using System.Linq;
using UnityEngine;

public class AdmobVNTIS : MonoBehaviour
{
	public enum Rules { ALIGN_PARENT_BOTTOM, ALIGN_PARENT_LEFT, CENTER_VERTICAL }

	public bool bannerShown;
	public float marginX, marginY;
	public Rules[] rules = new Rules[0];

	public void showBanner() { bannerShown = true; Debug.Log("AdMob: banner shown"); }
	public void hideBanner() { bannerShown = false; Debug.Log("AdMob: banner hidden"); }

	public void setMargins(float x, float y)
	{
		marginX = x;
		marginY = y;
		Debug.Log("AdMob: margins " + x + ", " + y);
	}

	public void setRules(Rules[] rules, int count)
	{
		this.rules = rules.Take(count).ToArray();
		Debug.Log("AdMob: rules " + string.Join(", ", this.rules));
	}
}

public class AdmobVNTIS_Interstitial : MonoBehaviour
{
	public int interstitialsShown;

	public void showInterstitial() { interstitialsShown++; Debug.Log("AdMob: interstitial shown"); }
}
