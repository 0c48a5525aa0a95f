/*
 * Seeds default PlayerPrefs on the first launch: one track open in each mode, ads on, fuel at 250
 * and no money.
 */
using UnityEngine;

public class LockInApps : MonoBehaviour 
{

	void Start()
	{
		// A missing flag reads as false, which marks the first run; setting it true stops this
		// block from running again.
		if (PlayerPrefsX.GetBool("isFirstTime") == false)
			
		{
			
			PlayerPrefsX.SetBool("isFirstTime", true);
			PlayerPrefsX.SetBool("cts_unlock_remove_ads", false);
			PlayerPrefs.SetInt("rating_dialog", 0);
			PlayerPrefs.SetInt("trackcounter", 1);
			PlayerPrefs.SetInt("trackcountermode2", 1);

			PlayerPrefs.SetString("THIRD_TYR","False");
			PlayerPrefs.SetString("FOTH_TYRE","False");
			PlayerPrefs.SetFloat(AppConstants.Fuelvalue,250);
			PlayerPrefs.SetFloat(AppConstants.Moneyprefix,0);
		}
	}
}
