/*
 * Facebook login button: on release it calls CallFBLogin and stores "fbEnabled" as 1. If a
 * "needToInit" flag of 1 is set, it logs in at wake without a press. It hides itself whenever it
 * is enabled while already logged in.
 */
using UnityEngine;
using System.Collections;

public class FBLoginButton : MonoBehaviour {

    public GameObject facebookGO;
    
    public Animation pressAnimation;
    public FacebookConnection myFB;

    //for level select
    public GameObject levelDetailsPanel;
    public GameObject closeLevelDetailsPanel;

    // Use this for initialization
    void Awake() {
        facebookGO = GameObject.Find("-FacebookGO");
        myFB = facebookGO.GetComponent<FacebookConnection>();
        
        if (PlayerPrefs.GetInt("needToInit") == 1) {
            myFB.CallFBLogin();
            PlayerPrefs.SetInt("fbEnabled", 1);
            // Clearing the flag right after the call makes the automatic login run once for each
            // time the flag is set.
            PlayerPrefs.SetInt("needToInit", 0);
        }
        
    }

    //disable if logged
    void OnEnable() {
        if (FB.IsLoggedIn) {
            gameObject.SetActive(false);
        }
    }

    void OnPress(bool isDown) {
        if (isDown == false) {
            StartCoroutine("ButtonClick");
        }
    }

    IEnumerator ButtonClick() {

        pressAnimation.PlayQueued("Button");
        yield return new WaitForSeconds(0.3f);
        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        //do the login
        
        myFB.CallFBLogin();
        PlayerPrefs.SetInt("fbEnabled", 1);

        //this is the part for level select
        if (levelDetailsPanel != null) {
            closeLevelDetailsPanel.GetComponent<BackToLevelSelect>().closeLevelDetailsPanel();
        }
    }
}
