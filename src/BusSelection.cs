/*
 * Runs the gun selection screen: left and right step through the buses array, and each entry's
 * ownership is read from the PlayerPrefs key "Vehicle" plus its 1-based number. Depending on
 * ownership, the UI shows either a price with a buy button or a play button. Buying spends
 * Preferences coins. Choosing an owned entry stores its number in GameManager.GunSelected and
 * loads the next scene asynchronously, while Update drives the progress bar. A paid unlock through
 * Purchaser marks entries 2 to 4 as owned and sets the UnlockGuns flag that Update then handles.
 * Update also keeps the camera following the current entry.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;

/// <summary>
/// Gun selection screen. vehicleNumber is 1-based and activeObjectIdx is 0-based. Left and right
/// keep vehicleNumber equal to activeObjectIdx + 1.
/// </summary>
public class BusSelection : MonoBehaviour {

	public  GameObject[] buses;
	public GameObject[] specs;
	public int[] prices;
	public GameObject lockImage;
	public GameObject buyButton;
	public Text totalEarning;
	public Text price;
	/// <summary>
	/// Static, so it outlives this component; Start resets it to 1 on each load of the scene.
	/// </summary>
	public static int vehicleNumber;
	public int activeObjectIdx = 0;
	public Vector3 cameraOffset;
	public GameObject leftButton;
	public GameObject RightButton;
	public GameObject PlayBtn;
	public GameObject loading;


	public GameObject UnlockGunsPanel;
	public GameObject GunsObject;
	/// <summary>
	/// The handler is added here and removed in OnDisable, so it only fires while the screen is
	/// active. The paid panel covers the guns only when none are unlocked and currentLevel is a
	/// multiple of 3, for example level 3 or 6 but not the default 2.
	/// </summary>
	void OnEnable()
	{
		Purchaser.PurchaseSuccessful+= GunUnlocked;
		if (PlayerPrefs.GetInt ("UnlockGuns", 0) == 0 && GameManager.Instance.currentLevel %3 ==0) 
		{
			UnlockGunsPanel.SetActive (true);
			GunsObject.SetActive (false);

		}
	}

	void OnDisable()
	{
		Purchaser.PurchaseSuccessful-= GunUnlocked;
	}


	/// <summary>
	/// Runs on any successful purchase raised while enabled; it does not check which product was
	/// bought.
	/// </summary>
	public void GunUnlocked()
	{
		

		PlayerPrefs.SetInt ("Vehicle" + 2, 1);
		PlayerPrefs.SetInt ("Vehicle" + 3,1);
		PlayerPrefs.SetInt ("Vehicle" + 4,1);
		PlayerPrefs.SetInt ("UnlockGuns",1);

		UnlockGunsPanel.SetActive (false);
		SetLock ();
		GunsObject.SetActive (true);
	
	}

	private AsyncOperation async;
	public Slider FillBar;
	void Update()
	{

		// On Android the back key leaves for build index 1.
		if (Application.platform == RuntimePlatform.Android)
		{

			if (ControlFreak2.CF2Input.GetKey (KeyCode.Escape)) 
			{
				Application.LoadLevel(1);
			}
			
		}

		if (async != null) {
			FillBar.value = async.progress;
			// Unity holds async progress at 0.9 until the loaded scene activates, so the bar is
			// snapped to full at that point.
			if(async.progress >= 0.9f)
			{
				FillBar.value = 1f;
			}
		}
		// Reads the "UnlockGuns" flag that the gun purchases write. Stage 1 refreshes the lock and
		// hides btn, then moves to 2. Stage 2 keeps btn hidden on every frame.
		if (PlayerPrefs.GetInt ("UnlockGuns") == 1) 
		{
			
			SetLock();
			btn.SetActive(false);
			
			PlayerPrefs.SetInt("UnlockGuns",2);
		}
		
		if (PlayerPrefs.GetInt ("UnlockGuns") == 2) 
		{
			
			
			btn.SetActive(false);
		}
		coinsText.text = Preferences.Instance.Coins.ToString () + "$";
		// The target is 15 units behind the current entry along the camera's forward axis, plus
		// cameraOffset. Each frame covers Time.deltaTime * 5 of the remaining gap, about 8 percent
		// at 60 frames per second.
		cam.transform.position = Vector3.Lerp (cam.transform.position,buses [activeObjectIdx].transform.position + (-cam.transform.forward * 15) + cameraOffset, Time.deltaTime * 5);
		cam.transform.rotation = buses [activeObjectIdx].transform.rotation;
	}
	
	
	public void UnlockGuns()
	{
		Purchaser.Instance.BuyInapp(3);
	}

	void Start()
	{
		Time.timeScale = 1f;
		// Entry 1 is always owned, and vehicleNumber starts at 1 to match activeObjectIdx 0.
		vehicleNumber = 1;
		PlayerPrefs.SetInt ("Vehicle1", 1);
		SetLock ();
		FillBar.value = 0;
		
	}


	public GameObject cam;
	public Text coinsText;
	public GameObject btn;

	void SetLock()
	{
		
		
		// A missing key reads as 0, so unbought entries show their price; any stored value other
		// than 1 or 0 leaves the UI unchanged.
		if (PlayerPrefs.GetInt ("Vehicle" + BusSelection.vehicleNumber) == 1) 
		{
			buyButton.SetActive(false);
			
			PlayBtn.SetActive(true);
			price.text = "Purchased";
			price.gameObject.transform.parent.GetComponent<Image>().enabled = false;
		}
		
		else if(PlayerPrefs.GetInt ("Vehicle" + BusSelection.vehicleNumber) == 0)
		{
			// prices is indexed from 0, so vehicleNumber 3 shows prices[2].
			price.text = string.Empty + prices [BusSelection.vehicleNumber-1].ToString()+"$";
			price.gameObject.transform.parent.GetComponent<Image>().enabled = true;
			buyButton.SetActive(true);
			PlayBtn.SetActive(false);
		}
		
		
		totalEarning.text = string.Empty + Preferences.Instance.Coins.ToString();
		
		
	}
	void SetSpecsAndGun()
	{
		
		// Loops over buses.Length but indexes specs, so specs needs at least as many entries as
		// buses.
		for (int i = 0; i < buses.Length; i++) {
			
			
			specs[i].SetActive(false);
		}
		
		specs [BusSelection.vehicleNumber - 1].SetActive (true);
		
	}

	public void BackButton ()
	{
		SceneManager.LoadScene ("MainMenu");
	}

	public void BuyButton()
	{
		// Needs both enough coins and an entry that is not yet owned. For example, 500 coins and a
		// price of 300 leave 200 coins and store Vehicle3 as 1.
		if (Preferences.Instance.Coins >= prices [BusSelection.vehicleNumber - 1] && PlayerPrefs.GetInt ("Vehicle" + BusSelection.vehicleNumber) == 0) {
			buyButton.SetActive (false);

			Preferences.Instance.Coins = Preferences.Instance.Coins - prices [BusSelection.vehicleNumber - 1];
			
			PlayerPrefs.SetInt ("Vehicle" + BusSelection.vehicleNumber, 1);
			SetLock ();
			
						
						
		} else 
		{
			Debug.Log ("yOU DON HAVE ENOUGH  CASH");
		}
	}

	public void UnlockGunALl()
	{
		Purchaser.Instance.BuyInapp (3);
	}
	public void SelectVehicle()
	{
		print ("vehicle num: " + vehicleNumber);
		
		if (PlayerPrefs.GetInt ("Vehicle" + BusSelection.vehicleNumber) == 1) 
		{
			// Stores the 1-based number, which later scenes read from the GameManager singleton.
			GameManager.Instance.GunSelected = (vehicleNumber);
			
			loading.SetActive(true);
			StartCoroutine(LevelStart());
			
		}
		else
		{
			Debug.Log ("Please puy the Bus first");
		}
	}
	
	IEnumerator LevelStart()
	{
		
		// Keeping the operation in async lets Update read its progress.
		async =   SceneManager.LoadSceneAsync("SelectionScene");
		
		yield return async;
	}

	
	public void LeftFun()
	{
		activeObjectIdx--;
		// Wraps from the first entry to the last; with 4 buses, index 0 goes to 3 and
		// vehicleNumber to 4.
		if (activeObjectIdx == -1) {
			activeObjectIdx =buses.Length-1;		
		}
		vehicleNumber = activeObjectIdx + 1;
		SetLock ();
		SetSpecsAndGun ();
		
	}
	
	public void RightFun()
	{
		activeObjectIdx++;
		
		
		// Wraps past the last entry back to index 0.
		if (activeObjectIdx == buses.Length) {
			activeObjectIdx = 0;
		}
		vehicleNumber = activeObjectIdx + 1;
		SetLock ();
		SetSpecsAndGun ();
	}

}
