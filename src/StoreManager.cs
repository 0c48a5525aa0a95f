/*
 * Starts in-app purchases from store buttons and grants the reward when Purchaser reports success.
 * UnlockBtn stores the pressed button index in inappID and maps it to a Purchaser product index.
 * ProductPurchased, which is subscribed only while this component is enabled, then picks the
 * reward by that stored index. The coin total lives in Preferences and is copied to CoinsText.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StoreManager : MonoBehaviour {

    public Text CoinsText;
    /// <summary>
    /// Button index from the last UnlockBtn call, 0 by default. Each success event is credited to
    /// whichever button was pressed last.
    /// </summary>
    int inappID;

	void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled store leaves no handler on the
        // static event.
        Purchaser.PurchaseSuccessful += ProductPurchased;
    }

	void OnDisable()
    {
        Purchaser.PurchaseSuccessful -= ProductPurchased;
    }
   public void ProductPurchased()
    {
        print("Yo!!");
        // Branches on the button index, not the product index. Button 3 buys product 7 but gets
        // 2500 coins, while button 7 buys product 1 and gets this full bundle.
        if (inappID == 7)
        {
            PlayerPrefs.SetInt("Vehicle" + 2, 1);
            PlayerPrefs.SetInt("Vehicle" + 3, 1);
            PlayerPrefsX.SetBool("cts_unlock_remove_ads", true);
            PlayerPrefs.SetInt("trackcounter", 20);
            PlayerPrefs.SetInt("trackcountermode2", 10);
            PlayerPrefs.SetInt("UnlockGuns", 1);
            PlayerPrefs.SetInt("UnlockLevels", 1);
            PlayerPrefs.SetInt("UnlockEverything", 1);
        }
        else if (inappID == 0)
        {
            // Buttons 0 to 3 add 1000, 1500, 2000 or 2500 coins and refresh the label.
            Preferences.Instance.Coins += 1000;
            CoinsText.text = Preferences.Instance.Coins.ToString();
        }
        else if (inappID == 1)
        {
            Preferences.Instance.Coins += 1500;
            CoinsText.text = Preferences.Instance.Coins.ToString();
        }
        else if (inappID == 2)
        {
            Preferences.Instance.Coins += 2000;
            CoinsText.text = Preferences.Instance.Coins.ToString();
        }
        else if (inappID == 3)
        {
            Preferences.Instance.Coins += 2500;
            CoinsText.text = Preferences.Instance.Coins.ToString();
        }
        else if (inappID == 5)
        {
            PlayerPrefs.SetInt("trackcountermode2", 10);
            PlayerPrefs.SetInt("trackcounter", 20);
            PlayerPrefs.SetInt("UnlockLevels", 1);
        }
        else if (inappID == 6)
        {
            PlayerPrefs.SetInt("Vehicle" + 2, 1);
            PlayerPrefs.SetInt("Vehicle" + 3, 1);
            PlayerPrefs.SetInt("Vehicle" + 4, 1);
            PlayerPrefs.SetInt("UnlockGuns", 1);
        }

        else if (inappID == 4)
        {
            PlayerPrefsX.SetBool("cts_unlock_remove_ads", true);
        }
       
       
    }

	// Use this for initialization
	void Start () {
        // Shows the saved coin total when the store opens.
        CoinsText.text = Preferences.Instance.Coins.ToString();
	}
	
	public void UnlockBtn(int x)
    {
            inappID = x;
        // Maps button to product as 0 to 4, 1 to 5, 2 to 6, 3 to 7, 4 to 0, 5 to 2, 6 to 3 and 7
        // to 1. Any other value sets inappID but starts no purchase.
        switch (x)
        {
            case 0:
                Purchaser.Instance.BuyInapp(4);
                break;
            case 1:
                Purchaser.Instance.BuyInapp(5);
                break;
            case 2:
                Purchaser.Instance.BuyInapp(6);
                break;
            case 3:
                Purchaser.Instance.BuyInapp(7);
                break;
            case 4:
                Purchaser.Instance.BuyInapp(0);
                break;
            case 5:
                Purchaser.Instance.BuyInapp(2);
                break;
            case 6:
                Purchaser.Instance.BuyInapp(3);
                break;
            case 7:
                Purchaser.Instance.BuyInapp(1);
                break;

        }

    }
    public void Backbtn()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
