/*
 * Drives the main menu, with isMainMenuEnable acting as a gate: opening the help, exit or rating
 * dialog clears it, and menu buttons check it before acting. Start looks up panels by name when
 * they are not assigned. It shows the rating prompt on every menu visit after the first in a run,
 * and shows banner and interstitial ads unless the remove-ads flag is set. A successful purchase
 * while enabled unlocks every paid item by writing the same PlayerPrefs keys the other screens
 * read.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using ControlFreak2;
public class MainMenuScript : MonoBehaviour {

    public GameObject helpScreen,ExitDialog;
	private bool isMainMenuEnable;
	public GameObject RateUs;
	private GameObject ModeSelect;

	public GameObject UnlockEverythingPanel;

	public GameObject StorePanel;
	void OnEnable()
	{
		
		// The offer panel is shown until UnlockEverything is stored as 1.
		if (PlayerPrefs.GetInt ("UnlockEverything", 0) == 0) 
		{
			UnlockEverythingPanel.SetActive (true);
		}

		Purchaser.PurchaseSuccessful+= EverythingUnlocked;

		
	}

	void OnDisable()
	{
		Purchaser.PurchaseSuccessful-= EverythingUnlocked;
	}


	public void EverythingUnlocked()
	{
		

		// Track counters of 20 and 10 open that many buttons on the level screen, and UnlockGuns
		// set to 1 lets the gun screen run its own refresh in Update.
		PlayerPrefs.SetInt ("Vehicle" + 2, 1);
		PlayerPrefs.SetInt ("Vehicle" + 3,1);
		PlayerPrefsX.SetBool ("cts_unlock_remove_ads", true);
		PlayerPrefs.SetInt ("trackcounter", 20);
		PlayerPrefs.SetInt ("trackcountermode2", 10);
		PlayerPrefs.SetInt ("UnlockGuns",1);
		PlayerPrefs.SetInt ("UnlockLevels",1);
		PlayerPrefs.SetInt ("UnlockEverything",1);

		UnlockEverythingPanel.SetActive (false);
	}

	public void UnlockEverything()
	{
		Purchaser.Instance.BuyInapp (1);
	}

	void Start()
	{
		Time.timeScale = 1;
		// GameObject.Find only returns active objects, so these fallbacks need the objects active
		// when the scene starts.
		if(!helpScreen)
		{
			helpScreen = GameObject.Find ("HelpScreen");
		}
		
		helpScreen.SetActive (false);
		
		if(!ExitDialog)
		{
			ExitDialog = GameObject.Find ("ExitDialog");
		}
		
		
		

		if (!RateUs)
		{
			RateUs = GameObject.Find ("RateUs");
		}
		ModeSelect = GameObject.Find ("ModeSelect");
		
		isMainMenuEnable = true;
		ExitDialog.SetActive (false);
		RateUs.SetActive (false);
		// IsFirstTime lives in GameManager memory, so the prompt appears when returning to the
		// menu within a run, not on the first visit after launch.
		if (!GameManager.Instance.IsFirstTime)
		{
			RateUs.SetActive(true);
			isMainMenuEnable = false;
		}
		GameManager.Instance.IsFirstTime = false;
        // The banner is hidden first and shown again only while ads are not removed.
        ConsoliAds.Instance.HideBanner();
		if(!PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
		{
			ConsoliAds.Instance.ShowBanner(0);
		
			ConsoliAds.Instance.ShowInterstitial(0);
		}
	}
	void Update () {
		
		
		if (Application.platform == RuntimePlatform.Android)
		{
			if (CF2Input.GetKey(KeyCode.Escape))
			{
				
				
				// Clearing the gate blocks the other menu buttons until NoButtonUp restores it.
				ExitDialog.SetActive (true);
				isMainMenuEnable = false;
				
			}
		}
	}

	public void RaceBtnUp()
	{
        if (isMainMenuEnable) {
			isMainMenuEnable = false;
			SceneManager.LoadScene("VehicleSelection");
		}
	}

	public void SelectMode(int mode)
	{
		GameManager.Instance.selectedMode = mode;
	}

	public void HelpBtnUp()
	{
		if (isMainMenuEnable) {
			isMainMenuEnable = false;
			
			helpScreen.SetActive (true);
		}
	}



	public void StoreBtnUp()
	{
		StorePanel.SetActive (true);

	}

	public void MoreFun()
	{
		Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");

	}


	


	public void HideHelpScreen()
	{
		isMainMenuEnable = true;
		helpScreen.SetActive (false);
	}

	public void HideModeScreen()
	{
		isMainMenuEnable = true;
		animateDialog (ModeSelect,new Vector3(-8f, 0f, 0f));
	}

	public void YesButtonUp()
	{
		Application.Quit ();
	}

	public void NoButtonUp()
	{
		ExitDialog.SetActive(false);
		isMainMenuEnable = true;
	}

	public void HideUpdateScreen()
	{
		animateDialog (GameObject.Find ("NewUpdate"), new Vector3(-8f, 0f, 0f));
		isMainMenuEnable = true;
	}

    
	public void SendEmail()
	{
		isMainMenuEnable = true;
		RateUs.SetActive (false);
		string addressTo = ConsoliAds.Instance.SupportEmail();
		
		string subject = MyEscapeURL ("Feedback: Army Commando Sniper 3D | 1.0.6 | Google Play");
		string body = MyEscapeURL(string.Empty);
		Application.OpenURL ("mailto:" + addressTo + "?subject=" + subject + "&body=" + body);
	}

	
	string MyEscapeURL (string url)
	{
		// EscapeURL encodes spaces as +, which a mailto link does not read as a space, so they
		// become %20.
		return WWW.EscapeURL(url).Replace("+","%20");
	}


	public void RateUsBtn()
	{
		
		if (isMainMenuEnable) {
			// The gate stays open after rating, unlike after the other dialogs.
			isMainMenuEnable = true;
			RateUs.SetActive(false);
			// Stores the current local time as text in the device's culture format.
			PlayerPrefs.SetString("RatingDate", DateTime.Now.ToString());
			Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
		}
	
	}
	public void RateUsBtnDG()
	{
		
		isMainMenuEnable = true;
		RateUs.SetActive(false);
		PlayerPrefs.SetString("RatingDate", DateTime.Now.ToString());
		
	}
	
	public void RemoveAdsUp()
	{
		if (isMainMenuEnable) {
			
			// A success of any purchase while this menu is enabled reaches EverythingUnlocked
			// through the shared event.
			Purchaser.Instance.BuyInapp (0);
			
		}
		
	}
	
	
	
	public void remove_ads()
	{
		if (!PlayerPrefsX.GetBool ("cts_unlock_remove_ads")) {
			
			PlayerPrefsX.SetBool("cts_unlock_remove_ads", true);
			
		}	
	}
	
	
	
	
	void animateDialog(GameObject gameObj,Vector3 points)
	{
		// Moves in local space with a bouncing ease over half a second.
		iTween.MoveTo(gameObj,iTween.Hash("position",points,"islocal",true,"easeType",iTween.EaseType.easeOutBounce,"time",0.5f));
	}
	
	

	public void RestoreBtnUp()
	{
	}

	public void RateUsNo()
	{
		// Slides the prompt to local x -900 instead of deactivating it.
		iTween.MoveTo(RateUs,iTween.Hash("x",-900,"islocal",true,"easeType",iTween.EaseType.easeOutBounce,"time",0.5f));
		isMainMenuEnable = true;
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		Debug.Log("Game is exit from MainMenu  scene****************************");
	}
}
