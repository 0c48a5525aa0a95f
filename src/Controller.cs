/*
 * Runs one round of a sniper level and keeps the shared GameManager state in step with it. Start
 * resets that state and activates the chosen gun. Update checks each frame for a loss (health at
 * or below zero) or a win (kills reaching the level threshold), and the IsFirstTime latch lets
 * only one of them fire. gameOver, gameWin and pauseGame each set gameStatus and then call
 * showDialog, which picks the visible texts and starts a coroutine that hides the HUD and shows
 * dialogBox. Only the pause path then stops time, which resumeBtn undoes; a rewarded-video event
 * can revive the player after a loss.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using GameAnalyticsSDK;
using UnityEngine.SceneManagement;                  // Needed to Load Scenes.

public class Controller : MonoBehaviour
{
	public bool isAccelEnabled;
	public bool isBreakEnabled;
	public bool isDriveEnabled;
	/// <summary>
	/// Reset to false in Start.
	/// </summary>
	private bool isFuelReserve;


	public GameObject
		MiniMap,
		FPSCanvas,
		SupportDialog,
		RateUsBtn,
		MoreFunBtn,
		SupportUsBtn;
    
	public GameObject[] cameraArray;
	public GameObject dashBoard;
   
	public GameObject dialogBox;
	public GameObject gameOverText;
	public GameObject winText;
	public GameObject pauseText;
	public GameObject nextLevelBtn;
	public GameObject resumeBtnObj;
	private GameObject gameStop;

	public GameObject frontWheel;
	public GameObject rareWheel;

	public Text MissionText;

	private GameObject helpDialog1;
	private GameObject helpScreen;
	private GameObject level;

	/// <summary>
	/// Set from Time.timeSinceLevelLoad when the round starts, and again when the third box is
	/// collected in loadBoxes.
	/// </summary>
	private float initialTime;
	private float timerTime;
	private float lapTime;

	private float seconds;
	private float fraction;
	private string gameStatus;
	/// <summary>
	/// One-shot latch so gameOver or gameWin runs once per round instead of every frame.
	/// </summary>
	private bool IsFirstTime;

	public GameObject[] guns;

	public GameObject CFCanvas;

	public Text Instruction;

	public Text EnemiesKilledText;

	public GameObject GameoverSound;
	public GameObject WInSound;

	void Start ()
	{
		GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start,
			"Level: " + GameManager.Instance.currentLevel.ToString());

		AdmobBigBannerAd.Instance.hideBigBanner(); 
      
		GameManager.Instance.player = FindObjectOfType<FPSPlayer>().gameObject;
		print ("player: " + GameManager.Instance.player);

		for (int i = 0; i < guns.Length; i++) 
		{
			// GunSelected is 1-based, so GunSelected 2 activates guns[1] and deactivates every
			// other gun; it must lie between 1 and guns.Length or the indexing throws.
			if (i == GameManager.Instance.GunSelected - 1) 
			{
				guns [i].SetActive (true);
			} 
			else 
			{
				guns [i].SetActive (false);
			}
		} 

		GameManager.Instance.player.GetComponent<FPSPlayer> ().gunMesh = guns [GameManager.Instance.GunSelected - 1];

		IsFirstTime = true;
		GameManager.Instance.NumOfEnemiesHit = 0;
		GameManager.Instance.PlayerHealth = 150;
		Time.timeScale = 1.0f;
		isAccelEnabled = false;
		isBreakEnabled = false;
		isDriveEnabled = true;
		AudioListener.pause = false;
		GameManager.Instance.currentCamera = 1;
		GameManager.Instance.countingStatus = false;
		GameManager.Instance.pauseStatus = false;
		GameManager.Instance.gameoverStatus = false;
		GameManager.Instance.startTimer = false;
		GameManager.Instance.numBoxes = 0;
      
		// Always replaced by a scene lookup, unlike the fields below, which are only looked up
		// when nothing was assigned in the inspector.
		dashBoard = GameObject.Find ("DashBoard");
      
		if (dialogBox == null) 
		{
			dialogBox = GameObject.Find ("DialogBox");
		}

		if (gameOverText == null) 
		{
			gameOverText = GameObject.Find ("GameOverText");
		}

		if (resumeBtnObj == null) 
		{
			resumeBtnObj = GameObject.Find ("ResumeBtn");
		}

		if (winText == null) 
		{
			winText = GameObject.Find ("WinText");
		}

		if (pauseText == null) 
		{
			pauseText = GameObject.Find ("PauseText");
		}
        
		frontWheel = GameObject.Find ("WheelFR");
		rareWheel = GameObject.Find ("WheelRL");
		helpDialog1 = GameObject.Find ("HelpDialog1");

		if (nextLevelBtn == null) 
		{
			nextLevelBtn = GameObject.Find ("NextButton");
		}
		helpScreen = GameObject.Find ("HelpScreen");
      
		lapTime = 180;
		timerTime = 30.0f;
		isFuelReserve = false;
      
		GameManager.Instance.isGameStart = false;
		GameManager.Instance.startTimer = true;
		initialTime = Time.timeSinceLevelLoad;
		GameManager.Instance.countingStatus = true;
		GameManager.Instance.isAttackPos = true;
      
		// GameObject.Find only returns active objects, so the dialog is hidden only after every
		// lookup above has run.
		if (dialogBox) {
			dialogBox.SetActive (false);
		}
      
		// The round starts once its state is reset: the enemies wait for this.
		GameManager.Instance.isGameStart = true;
	}
  
    
	void Update ()
	{
		// Health is checked before kills, so if both conditions hold in the same frame the round
		// is lost and gameWin never runs.
		if ((GameManager.Instance.PlayerHealth <= 0) && IsFirstTime == true) 
		{
			print ("health: calling game over" + GameManager.Instance.PlayerHealth);
			IsFirstTime = false;
			gameOver ();
		}
      
		if ((GameManager.Instance.NumOfEnemiesHit >= GameManager.Instance.LevelThreshold) && IsFirstTime == true) 
		{
			IsFirstTime = false;

			gameWin ();
		}
      
		// With 3 kills and a threshold of 10 this shows "3/10".
		EnemiesKilledText.text = GameManager.Instance.NumOfEnemiesHit + "/" + GameManager.Instance.LevelThreshold;
	}
   
	IEnumerator hideHelpScreen ()
	{
		
		// Slides the help screen aside; mode 1 then starts the timer and hides the boxes, while
		// other modes show helpDialog1 for two seconds and slide it back up.
		animateDialog (helpScreen, new Vector3 (-8.7f, 0, 2));
		GameManager.Instance.pauseStatus = false;

		if (GameManager.Instance.selectedMode == 1) 
		{
			GameManager.Instance.startTimer = true;  
			GameObject.Find ("Boxes").SetActive (false);
		} 
		else 
		{
			yield return new WaitForSeconds (1);
			animateDialog (helpDialog1, new Vector3 (0, 0.93f, 6));
			yield return new WaitForSeconds (2);
			animateDialog (helpDialog1, new Vector3 (0, 2.6f, 6));
		}
	}


	public void UpdateEnemyCount ()
	{
		// Update compares this counter with LevelThreshold to decide the win.
		GameManager.Instance.NumOfEnemiesHit++; 
	}

	void OnEnable ()
	{
		// Paired with the unsubscribe in OnDisable, so the static event holds this handler only
		// while the object is enabled.
		ConsoliAds.onRewardedVideoAdCompletedEvent += onRewardedVideoCompleted;
	}

	void OnDisable ()
	{
		ConsoliAds.onRewardedVideoAdCompletedEvent -= onRewardedVideoCompleted;
	}

	/// <summary>
	/// Revive path. Health is only raised when it is zero or below, so a revive never lowers it.
	/// showDialog hid these texts and buttons, so they are re-enabled for later dialogs, and the
	/// round resumes as from the pause dialog, with its HUD back. IsFirstTime is re-armed so win
	/// and loss can fire again.
	/// </summary>
	public void onRewardedVideoCompleted()
	{
		if (GameManager.Instance.PlayerHealth <= 0) {
			GameManager.Instance.PlayerHealth = 25;
		}
     
		Time.timeScale = 1.0f;
		GameManager.Instance.startTimer = true;
		GameManager.Instance.gameoverStatus = false;
		GameManager.Instance.countingStatus = true;
		gameStatus = null;

		winText.SetActive (true);
		pauseText.SetActive (true);
		resumeBtnObj.SetActive (true);
		nextLevelBtn.SetActive (true);
		dialogBox.SetActive (false);
		resumeBtn ();
		IsFirstTime=true;
	}

	public void pauseButton ()
	{
		pauseGame ();
		// The interstitial is shown only when the remove-ads flag is unset and the ad singleton
		// exists; the same check guards the game-over and win ads.
		if (!PlayerPrefsX.GetBool ("cts_unlock_remove_ads", false)) {
			if (ConsoliAds.Instance) {
				ConsoliAds.Instance.ShowInterstitial (2);
			}
		}
	}

	void AccelDown ()
	{
		// While paused or after the round ends, presses and releases are dropped, so the flag
		// keeps whatever value it had before.
		if (!isGamePaused ()) {
			isAccelEnabled = true;
		}
	}

	void AccelUp ()
	{
		if (!isGamePaused ()) {
			isAccelEnabled = false;
		}
	}
	void BreakDown ()
	{
		if (!isGamePaused ()) {
			isBreakEnabled = true;
		}
	}
	void BreakUp ()
	{
		if (!isGamePaused ()) {
			isBreakEnabled = false;
		}
	}
	void DriveForward ()
	{
		if (!isGamePaused ()) {
			// Toggles drive and slides the "Nob" object over half a second to the upper local
			// height when drive is on and to the lower one when it is off.
			isDriveEnabled = !isDriveEnabled;
			if (isDriveEnabled) {
				iTween.MoveTo (GameObject.Find ("Nob"), iTween.Hash ("position", new Vector3 (3.38f, 0.28f, 6.916002f), "islocal", true, "easeType", iTween.EaseType.easeInOutExpo, "time", .5f));
			} else {
				iTween.MoveTo (GameObject.Find ("Nob"), iTween.Hash ("position", new Vector3 (3.38f, -0.53f, 6.916002f), "islocal", true, "easeType", iTween.EaseType.easeInOutExpo, "time", .5f));
			}
		}
	}

	void SetCurrentCamera ()
	{
		if (!isGamePaused ()) {
			// currentCamera starts at 1, so the first call makes it 2 (even) and enables
			// cameraArray[0] with the dashboard at x = -8; the next call makes it 3 (odd) and
			// switches back.
			GameManager.Instance.currentCamera += 1;
			if ((GameManager.Instance.currentCamera % 2) == 0) {
				cameraArray [0].GetComponent<Camera> ().enabled = true;
				cameraArray [1].GetComponent<Camera> ().enabled = false;
				dashBoard.transform.localPosition = new Vector3 (-8.0f, 0, 6);
			} else if ((GameManager.Instance.currentCamera % 2) == 1) {
				cameraArray [0].GetComponent<Camera> ().enabled = false;
				cameraArray [1].GetComponent<Camera> ().enabled = true;
				dashBoard.transform.localPosition = new Vector3 (0, 0, 6);
			}
		}
	}
	void DriveBack ()
	{
		// Unlike the other inputs, this one ignores the pause state.
		isDriveEnabled = false;
	}
	void gameOver ()
	{
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Fail,
			"Level: " + GameManager.Instance.currentLevel.ToString ());

		print ("here");
		GameManager.Instance.startTimer = false;
		// gameoverStatus makes isGamePaused true, which blocks all guarded driving and camera
		// input.
		GameManager.Instance.gameoverStatus = true;
		GameManager.Instance.countingStatus = false;
		gameStatus = "gameover";
		if (GameoverSound) {
			GameoverSound.GetComponent<AudioSource> ().Play ();
		}
		print ("here game over");
		showDialog ();
		if (!PlayerPrefsX.GetBool ("cts_unlock_remove_ads", false)) {
			if (ConsoliAds.Instance) {
				ConsoliAds.Instance.ShowInterstitial (3);
			}
		}
	}
	void gameWin ()
	{
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Complete,
			"Level: " + GameManager.Instance.currentLevel.ToString ());
     

		Debug.Log ("GameWin");
		gameStatus = "win";
		// Each win adds 200 coins, and winning level 10 also unlocks mode 2.
		Preferences.Instance.Coins += 200;

		if (GameManager.Instance.currentLevel == 10) {
			PlayerPrefs.SetInt ("Mode2Unlocked", 1);
		}
		GameManager.Instance.gameoverStatus = true;
		if (WInSound) {
			WInSound.GetComponent<AudioSource> ().Play ();
		}
		// The level is advanced before the progress counter is updated, and replayBtn undoes this
		// step when a won level is replayed.
		GameManager.Instance.currentLevel++;

		if (GameManager.Instance.isMode2) {
			int count = PlayerPrefs.GetInt ("trackcountermode2", 0);
			// The stored counter rises by at most one per win, is capped at 10, and rises only
			// when the new level is above it. For example, with a count of 3, winning level 3
			// gives currentLevel 4, so the count becomes 4; replaying level 2 afterwards gives 3,
			// which is not above 4, so nothing changes.
			if ((count < 10) && (GameManager.Instance.currentLevel > count)) {
				count++;
				PlayerPrefs.SetInt ("trackcountermode2", count);
				print ("win mode2: " + PlayerPrefs.GetInt ("trackcountermode2", 0));
			}
		} else {
			int count = PlayerPrefs.GetInt ("trackcounter", 0);
			if ((count < 10) && (GameManager.Instance.currentLevel > count)) {
				count++;
				PlayerPrefs.SetInt ("trackcounter", count);
				print ("win mode1: " + PlayerPrefs.GetInt ("trackcounter", 0));
			}
		}
     
		showDialog ();
		if (!PlayerPrefsX.GetBool ("cts_unlock_remove_ads", false)) {
			if (ConsoliAds.Instance) {
				ConsoliAds.Instance.ShowInterstitial (4);
			}
		}
	}
	void pauseGame ()
	{
		gameStatus = "pause";
		GameManager.Instance.pauseStatus = true;
		showDialog ();
	}
	void showDialog ()
	{
		// gameStatus picks which texts and buttons the shared dialog shows; the matching resets
		// happen in resumeBtn and onRewardedVideoCompleted.
		if (gameStatus == "gameover") {
			winText.SetActive (false);
			pauseText.SetActive (false);
			resumeBtnObj.SetActive (false);
			nextLevelBtn.SetActive (false);
			Instruction.enabled = true;

			Instruction.text = "Try to snipe enemies with headshots";
			StartCoroutine (ShowDialogue ());  
		} else if (gameStatus == "win") {
			gameOverText.SetActive (false);
			nextLevelBtn.SetActive (true);
			pauseText.SetActive (false);
			resumeBtnObj.SetActive (false);
			Instruction.enabled = true;
			Instruction.text = "Well Done !! .. You got excellent sniping skills";
			Debug.Log ("Current Level " + GameManager.Instance.currentLevel);
			// currentLevel has already been advanced, so 11 means level 10 was just won; there is
			// no next level, and the support button appears in its place.
			if (GameManager.Instance.currentLevel == 11) {
				nextLevelBtn.SetActive (false);
				if (SupportUsBtn) {
					SupportUsBtn.SetActive (true);
				}
			}
			StartCoroutine (ShowDialogue ()); 
		} else if (gameStatus == "pause") {
			winText.SetActive (false);
			gameOverText.SetActive (false);
			nextLevelBtn.SetActive (false);
			Instruction.enabled = true;
			Instruction.text = "Master Your sniping skills by killing enemies with headshots";
			StartCoroutine (ShowDialogue2 ()); 
		}
	}

	IEnumerator ShowDialogue ()
	{
		// Two seconds of scaled time pass before the HUD gives way to the dialog. Time is not
		// stopped on this path, because only ShowDialogue2 starts showDialogafterwait.
		yield return new WaitForSeconds (2);
		if (MiniMap) {
			MiniMap.SetActive (false);
		}
		if (FPSCanvas) {
			FPSCanvas.SetActive (false);
		}
		if (CFCanvas) {
			CFCanvas.SetActive (false);
		}
		dialogBox.SetActive (true);
	}

	IEnumerator ShowDialogue2 ()
	{
		// The pause dialog appears after half a second instead of two.
		yield return new WaitForSeconds (.5f);
		if (MiniMap) {
			MiniMap.SetActive (false);
		}
		if (FPSCanvas) {
			FPSCanvas.SetActive (false);
		}
		if (CFCanvas) {
			CFCanvas.SetActive (false);
		}
		dialogBox.SetActive (true);
		// Time stops once the dialog is in place, so the round waits behind it.
		StartCoroutine (showDialogafterwait ());
	}

	public void hideFeedBackBtn ()
	{
		if (GameManager.Instance.currentLevel >= 2) {
		}
	}
	public void showFeedBackBtn ()
	{
		if (GameManager.Instance.currentLevel >= 2) {
		}
	}
	public void resumeBtn () // This is for Resume..
	{
       
		GameManager.Instance.pauseStatus = false;
		// Undoes the time stop applied by stopEnvironment once the pause dialog finished sliding
		// in.
		Time.timeScale = 1.0f;
		AudioListener.pause = false;
		dialogBox.SetActive (false);
		if (MiniMap) {
			MiniMap.SetActive (true);
		}
		if (FPSCanvas) {
			FPSCanvas.SetActive (true);
		}
		if (CFCanvas) {
			CFCanvas.SetActive (true);
		}
		// The pause hid the win and game-over texts and the next button; a later dialog needs them.
		resetFinalDialog ();
	}
 
	public void mainMenuBtn ()
	{
		SceneManager.LoadScene ("MainMenu");
	}
  
	public void replayBtn () // This is for replay button
	{
		// gameWin has already advanced the level, so it is stepped back to reload the same level.
		// Reloading the scene runs Start again, which resets the round state.
		if (gameStatus == "win") {
			GameManager.Instance.currentLevel--;
		}
		Application.LoadLevel (Application.loadedLevel);
	}
	public void NextBtn ()
	{
		SceneManager.LoadScene ("SelectionScene");
	}

	void resetFinalDialog ()
	{
		winText.SetActive (true);
		gameOverText.SetActive (true);
		pauseText.SetActive (true);
		nextLevelBtn.SetActive (true);
	}
	public bool isGamePaused ()
	{
		// True both while the pause dialog is up and after a win or loss.
		if (GameManager.Instance.pauseStatus || GameManager.Instance.gameoverStatus) {
			return true;
		}
		return false;
	}
	IEnumerator  loadBoxes (int num)
	{
		Debug.Log ("Box number " + num);
		// Hides the object named "Box" plus the number, so 2 hides "Box2"; the lookup fails if
		// that object is already inactive.
		GameObject.Find ("Box" + num).SetActive (false);
		GameManager.Instance.numBoxes++;
		GameObject.Find ("BoxSound").GetComponent <AudioSource> ().Play ();
		// Collecting the third box resets the count, shows HelpDialog2 for two seconds, then
		// starts the timer and restarts initialTime from that moment.
		if (GameManager.Instance.numBoxes == 3) {
			GameManager.Instance.numBoxes = 0;
			animateDialog (GameObject.Find ("HelpDialog2"), new Vector3 (0, 0.93f, 6));
			yield return new WaitForSeconds (2);
			animateDialog (GameObject.Find ("HelpDialog2"), new Vector3 (0, 2.6f, 6));
			GameManager.Instance.startTimer = true;
			initialTime = Time.timeSinceLevelLoad;
			GameManager.Instance.countingStatus = true;
		}
	}
  
	IEnumerator showNotification (GameObject gameObj)
	{
		// Slides the object to local x = 0, then back out to x = -8 after two seconds.
		animateDialog (gameObj, new Vector3 (0, 0, 6));
		yield return new WaitForSeconds (2);
		animateDialog (gameObj, new Vector3 (-8, 0, 6));
	}
	void animateDialog (GameObject gameObj, Vector3 points)
	{
		// Positions are local to the parent, and each move lasts half a second with exponential
		// easing.
		iTween.MoveTo (gameObj, iTween.Hash ("position", points, "islocal", true, "easeType", iTween.EaseType.easeInOutExpo, "time", .5f));
	}
  
  
	void stopEnvironment ()
	{
		Debug.Log ("Stop Environment called!");
		// This is the onComplete callback of the dialog tween in showDialogafterwait, so time
		// freezes only after the dialog has reached its place.
		Time.timeScale = 0;
  
		if (gameStatus == "pause") {
			if (!PlayerPrefsX.GetBool ("cts_unlock_remove_ads", false)) {
			}
           
		} else {
			if (!PlayerPrefsX.GetBool ("cts_unlock_remove_ads", false)) {
			}

		}
	}
	void resumeEnvironment ()
	{
		Time.timeScale = 1;
	}
	void levelMapIndicator ()
	{
		GameManager.Instance.ZoomInOutModifier (GameObject.Find ("Pin"), .5f, 40, 1, 40);
	}
	IEnumerator showDialogafterwait ()
	{
		// In the pause path the wait is zero seconds, so the slide starts on the next frame.
		if (gameStatus == "pause") {
			yield return new WaitForSeconds (0.0f);
		} else {
			yield return new WaitForSeconds (3);
		}
     
		// The tween calls stopEnvironment on this object when it finishes.
		iTween.MoveTo (dialogBox, iTween.Hash ("position", new Vector3 (0, 0, 0), "islocal", true, "easeType", iTween.EaseType.easeInOutExpo, "time", .5f, "onComplete", "stopEnvironment", "oncompletetarget", gameObject));
	}
 
	void OnApplicationPause (bool pauseStatus)
	{
	} 

	public void rateUsBtn ()
	{
	}

	public void moreFunBtn ()
	{
	}

	public void supportGame ()
	{
		SupportDialog.SetActive (true);
	}

	public void giveDonation ()
	{
		SupportDialog.SetActive (false);
		// The support dialog is closed before the purchase request is sent.
		Purchaser.Instance.BuyInapp (1);
	}

	public void noThanksBtn ()
	{
		//  hide the dialog box..
		SupportDialog.SetActive (false); 
	}
}
