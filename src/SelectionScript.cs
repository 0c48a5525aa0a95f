/*
 * Runs level selection for two modes. SetLevels opens as many track buttons as the stored counter
 * for the current mode, trackcounter or trackcountermode2, and locks the rest. Purchases go
 * through Purchaser, and the modeInapp flag records whether the pending one was for mode 2. The
 * shared success event then either unlocks that mode or raises the counter for the mode on show.
 * Choosing a track stores it in GameManager.currentLevel and loads the Mode1 or Mode2 scene.
 */
using ControlFreak2;
using GameAnalyticsSDK;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectionScript : MonoBehaviour {

	public GameObject LoadingScreen;
	public List<Button> selectionButtons = new List<Button>();
	public List<GameObject> locks = new List<GameObject>();
	public Sprite lockSprite;
	public GameObject UnlocklevelPanel;
	/// <summary>
	/// modeInapp is set just before a mode purchase and cleared by the other purchase calls, so
	/// LevelsUnLocked can tell which reward to give.
	/// </summary>
	bool modeInapp=false,level1InApp=false;
	public Button Mode2;
	public GameObject Mode2Lock;


	void OnEnable()
	{
		Purchaser.PurchaseSuccessful+= LevelsUnLocked;
	}

	public void ShowUnlockPopup()
	{
		// Shown only while levels are locked and currentLevel is even, which includes the
		// GameManager default of 2.
		if (PlayerPrefs.GetInt ("UnlockLevels", 0) == 0 && GameManager.Instance.currentLevel %2 ==0) 
		{
			
			UnlocklevelPanel.SetActive (true);
		}

	}

	void OnDisable()
	{
		Purchaser.PurchaseSuccessful-= LevelsUnLocked;
	}

	public void LevelsUnLocked()
	{
		// Checked first because product 9 is requested both for mode 2 itself and for mode 2
		// levels.
		if(modeInapp==true)
		{
			modeInapp = false;
			PlayerPrefs.SetInt ("Mode2Unlocked", 1);
			Mode2.interactable = true;
			Mode2Lock.SetActive(false);
		}
		else if (GameManager.Instance.isMode2 == false) {
			// 20 opens up to 20 buttons in SetLevels; the mode 2 branch below uses 10.
			PlayerPrefs.SetInt ("trackcounter", 20);
			
			PlayerPrefs.SetInt ("UnlockLevels", 1);
			
			UnlocklevelPanel.SetActive (false);
			SetLevels ();
		} else {
			PlayerPrefs.SetInt ("trackcountermode2", 10);
			
			PlayerPrefs.SetInt ("UnlockLevels2", 1);
			
			UnlocklevelPanel.SetActive (false);
			SetLevels ();
		}

	}

	public void UnlockModes()
	{
		modeInapp = true;
		Purchaser.Instance.BuyInapp (9);
	}
	
	public void UnlockLevels()
	{
		modeInapp = false;
		if (GameManager.Instance.isMode2) {
			Purchaser.Instance.BuyInapp (9);
		} else {
			Purchaser.Instance.BuyInapp (2);
		}
	}

	void Start ()
	{
		if(PlayerPrefs.GetInt("Mode2Unlocked",0)==0)
		{
			Mode2.interactable =false;
			Mode2Lock.SetActive(true);
		}
		else
		{
			Mode2.interactable =true;
			Mode2Lock.SetActive(false);
		}
		
		if (!PlayerPrefsX.GetBool ("cts_unlock_remove_ads")) {
			
			ConsoliAds.Instance.ShowInterstitial(1);
			
		}

		
	}

	public void SetLevels()
	{
		print ("in set levels");

		// Resets every button before the per-mode pass; locks must have at least as many entries
		// as selectionButtons.
		for (int i = 0; i < selectionButtons.Count; i++) 
		{
			locks[i].SetActive(true);
			selectionButtons[i].enabled = true;
		}

		if (GameManager.Instance.isMode2) 
		{

			for (int i = 0; i < selectionButtons.Count; i++) 
			{
				// A button opens when its index is below the counter: a counter of 3 opens indices
				// 0 to 2, and a missing key reads 1, which opens the first track only.
				if (i < PlayerPrefs.GetInt ("trackcountermode2", 1))
				{
					selectionButtons [i].enabled = true;
					locks[i].SetActive(false);
				} 
				else 
				{
					selectionButtons [i].enabled = false;
					locks[i].SetActive(true);
				}
			}
		} else 
		{

			for (int i = 0; i < selectionButtons.Count; i++) 
			{
				if (i < PlayerPrefs.GetInt ("trackcounter", 1))
				{
					selectionButtons [i].enabled = true;
					locks[i].SetActive(false);
				} 
				else 
				{
					selectionButtons [i].enabled = false;
					locks[i].SetActive(true);
				}
			}
		}

	}
	public void UnlockAll()
	{
		modeInapp = false;
		Purchaser.Instance.BuyInapp(2);
	}
	void Update()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (CF2Input.GetKey(KeyCode.Escape)) 
			{  
				// The scene counter is raised before each scene change from this screen.
				RemoveAdPrefab.Instance.SceneCounter ++;
                Application.LoadLevel(1) ;

            }

		}
			
		
	}


	public void TrackBtnUp(int trackNum)
	{
		CustomAnalytics.logLevelCompleted("User started LevelNo ",trackNum.ToString());
		Debug.Log ("Track Number " + trackNum);
		GameManager.Instance.currentLevel = trackNum;
		LoadingScreen.SetActive (true);
		AdmobBigBannerAd.Instance.showBigBanner(BigBannerPosition.Left);

		if (GameManager.Instance.isMode2)
		{

			SceneManager.LoadScene ("Mode2");
		} else 
		{
			SceneManager.LoadScene ("Mode1");
		}
	}

	public void Mode2Clicked()
	{
		GameManager.Instance.isMode2 = true;
        SetLevels();
		print ("mode2: " + PlayerPrefs.GetInt ("trackcountermode2", 1));


	}

	public void BackButton ()
	{
        RemoveAdPrefab.Instance.SceneCounter++;
                SceneManager.LoadScene("VehicleSelection");
    }


	public IEnumerator NewScene(int trackNum)
	{
		
		// Waits five seconds, then stores the track and loads build index 3.
		yield return new WaitForSeconds (5f);
		Debug.Log ("Enter");
		GameManager.Instance.currentLevel = trackNum;
		RemoveAdPrefab.Instance.SceneCounter ++;
		Application.LoadLevel (3);
	}

	public void Mode1Clicked()
	{

		GameManager.Instance.isMode2 = false;
        print ("mode1: " + PlayerPrefs.GetInt ("trackcounter", 1));
        SetLevels ();
	}

	public void BackToGunSelection()
	{
		// Skips the counter when no RemoveAdPrefab instance exists.
		if(RemoveAdPrefab.Instance != null)
		RemoveAdPrefab.Instance.SceneCounter ++;
		SceneManager.LoadScene ("VehicleSelection");
	}
}
