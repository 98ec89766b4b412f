    /*
     * Shows the result screen for the level just played. It reads the outcome that the gameplay
     * scene stored in the PlayerPrefs key "GameOver" and turns on the matching panel. For a
     * completed or skipped level it also moves UnlockedLevel forward. It adds the stored Earning
     * to TotalEarning and shows the stored time and earning. Its buttons load the next level,
     * reload the current one, or return to the menu. When Purchasing is not 1, the loads wait two
     * seconds and ask AdsHandler to load an ad first. A rating prompt may open after certain
     * completed levels.
     */
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour {

	public GameObject crash,timeUp,levelComplete,loading,nextButton;
	public Text totalEarningTxt,timeTxt;
	public GameObject areYouEnjoying,rateNow,rateNowPanel;
	public int totalEarning;
	
	public GameObject levelSkippedpanel;
	
	public Text levelskiptext;

	private int levelpref;
	
	void Awake () {

		// Cached once here, then used for the rating check and the skip message. The code below
		// still reads Level again from PlayerPrefs each time it needs it.
		levelpref= PlayerPrefs.GetInt ("Level");
		
	}
	
	// Use this for initialization
	void Start () {



		if (PlayerPrefs.GetString ("GameOver") == "LevelComplete") {
			GoogleAnalytics.instance.LogScreen ("LevelComplete = " + PlayerPrefs.GetInt ("Level"));
			// Progress moves forward only when the completed level is the highest one unlocked.
			// For example, with UnlockedLevel 5, finishing level 5 unlocks 6, while replaying
			// level 3 leaves it at 5.
			if (PlayerPrefs.GetInt ("UnlockedLevel") == PlayerPrefs.GetInt ("Level")) {
				PlayerPrefs.SetInt ("UnlockedLevel", PlayerPrefs.GetInt ("UnlockedLevel") + 1);
			}
			// Level 20 is treated as the last level, so the Next button is hidden there.
			if (PlayerPrefs.GetInt ("Level") < 20) {
				nextButton.SetActive (true);
				levelComplete.SetActive (true);
			}
			if (PlayerPrefs.GetInt ("Level") == 20) {
				levelComplete.SetActive (true);
				nextButton.SetActive (false);
			}
			// The prompt appears at levels 3, 6, 9, 12, 15, 18 and 20 until Rate becomes 1. Only
			// RateNow_Yes sets it to 1, so declining keeps the prompt coming back.
			if (PlayerPrefs.GetInt ("Rate") == 0 && (levelpref ==3 || levelpref ==6 || levelpref ==9 || levelpref ==12 || levelpref ==15 || levelpref ==18 || levelpref ==20)) {
				rateNowPanel.SetActive (true);
			}
		}
		if (PlayerPrefs.GetString ("GameOver") == "TimeUp") {

			GoogleAnalytics.instance.LogScreen ("TimeUp = " + PlayerPrefs.GetInt ("Level"));
			timeUp.SetActive (true);
		}
		
		if (PlayerPrefs.GetString ("GameOver") == "LevelSkipped") {
			GoogleAnalytics.instance.LogScreen ("LevelSkipped = " + PlayerPrefs.GetInt ("Level"));
			levelSkippedpanel.SetActive( true);
			levelskiptext.text="You have skiped level# "+ levelpref;
			// A skip adds one to UnlockedLevel no matter which level was skipped.
			PlayerPrefs.SetInt ("UnlockedLevel", PlayerPrefs.GetInt ("UnlockedLevel") + 1);
		}
		if(PlayerPrefs.GetString("GameOver") =="Crash"){
			
			GoogleAnalytics.instance.LogScreen("Crash = "+ PlayerPrefs.GetInt("Level"));
			crash.SetActive(true);
		}
		// Time-up, crash and skip store an earning of 0, so those results leave the total unchanged.
		// E.g. total 300 plus earning 150 saves 450.
		totalEarning = PlayerPrefs.GetInt ("TotalEarning") + PlayerPrefs.GetInt ("Earning");
		PlayerPrefs.SetInt ("TotalEarning", totalEarning);
		timeTxt.text =" " +  PlayerPrefs.GetInt ("Time").ToString()+" Sec";
		totalEarningTxt.text =" $ " +   PlayerPrefs.GetInt ("Earning").ToString();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Increments Level before loading its scene. For example, Level 7 loads "Level8". Nothing
	/// happens at level 20 or above, which matches the Next button being hidden at 20.
	/// </summary>
	public void NextBtnFun(){
		
		if (PlayerPrefs.GetInt ("Level") < 20) {
			loading.SetActive (true);
			if (PlayerPrefs.GetInt ("Purchasing") == 1) {
				PlayerPrefs.SetInt ("Level", PlayerPrefs.GetInt ("Level") + 1);
				Application.LoadLevel ("Level" + PlayerPrefs.GetInt ("Level"));
			}
			else {
				StartCoroutine (waitforNextLevel ());
			}

		}

		
	}
	public void RestartBtnFun(){


		loading.SetActive (true);
		if (PlayerPrefs.GetInt ("Purchasing") == 1) {
			Application.LoadLevel ("Level" + PlayerPrefs.GetInt ("Level"));
		}else {
			StartCoroutine (waitforLevelLoad ());
		}
	}
	
	public void HomeBtnFun(){
		loading.SetActive(true);
		Application.LoadLevel("MainMenu");
	}
	
	/// <summary>
	/// Runs after the two-second wait. The Level stored in PlayerPrefs is read only at that point,
	/// so the same level is reloaded.
	/// </summary>
	IEnumerator waitforLevelLoad(){
		yield return new WaitForSeconds (2f);
		AdsHandler.Instance.LoadAd ();
		Application.LoadLevel ("Level" + PlayerPrefs.GetInt ("Level"));
		StopCoroutine (waitforLevelLoad ());


	}

	IEnumerator waitforNextLevel(){
		yield return new WaitForSeconds (2f);
		AdsHandler.Instance.LoadAd ();
		PlayerPrefs.SetInt ("Level", PlayerPrefs.GetInt ("Level") + 1);
		Application.LoadLevel ("Level" + PlayerPrefs.GetInt ("Level"));
		StopCoroutine (waitforNextLevel ());

	}
	
	
	public void AreYouEnjoying_Yes(){
		
		rateNow.SetActive (true);
		areYouEnjoying.SetActive (false);
	}
	
	public void AreYouEnjoying_No(){
		rateNowPanel.SetActive (false);
		// Keeps Rate at 0, so the prompt appears again at the next qualifying level.
		PlayerPrefs.SetInt ("Rate", 0);
		
	}
	public void RateNow_Yes(){
	
		// Setting Rate to 1 turns off every later rating prompt, because Start shows it only while
		// Rate is 0.
		PlayerPrefs.SetInt ("Rate", 1);
		rateNowPanel.SetActive (false);
		
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.flyingdumptrucksimulator");
		
	}
	
	public void RateNow_No(){
		
		rateNowPanel.SetActive (false);
		PlayerPrefs.SetInt ("Rate", 0);
		
		
		
	}
}
