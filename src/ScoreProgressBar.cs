/*
 * Places the star markers along the slider at each GameManager threshold's share of the three-star
 * score. It fills the slider by score against that same score. For example, with maxPosition 300
 * and thresholds 1000 and 3000, the one-star marker sits at x = 100.
 */
using UnityEngine;

public class ScoreProgressBar : MonoBehaviour
{
	public GameManager gm;
	public GameObject oneStar;
	public GameObject twoStar;
	public GameObject threeStar;
	public float maxPosition;
	private int onestarscore;
	private int twostarscore;
	private int threestarscore;
	private UISlider scoreProgBar;
	
	void Awake()
	{
		onestarscore = gm.onestarAward;
		twostarscore = gm.twostarAward;
		threestarscore = gm.threestarAward;
		scoreProgBar = gameObject.GetComponent<UISlider>();
		
		float oneStarShare = (float)onestarscore/threestarscore;
		float twoStarShare = (float)twostarscore/threestarscore;
		
		
		oneStar.transform.localPosition = new Vector3(maxPosition * oneStarShare, -.3f, 0f);
		twoStar.transform.localPosition = new Vector3(maxPosition * twoStarShare, -.3f, 0f);
		threeStar.transform.localPosition = new Vector3(maxPosition, -.3f, 0f);
		
	}
	
	public void UpdateBar()
	{
		if(gm.score > 0)
		{
			// Called from outside. A score of zero leaves the slider unchanged.
			scoreProgBar.value = gm.score/threestarscore;
			
		}
	}
	
	
}
