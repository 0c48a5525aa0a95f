/*
 * Holds PlayerPrefs key names and in-app product ids as compile-time strings. Several other
 * scripts write the same literals directly instead of reading these fields, so changing a value
 * here does not change the key those scripts use.
 */
using UnityEngine;

public class AppConstants : MonoBehaviour {

    // ===========================================================
    // Constants
    // ===========================================================
    public const string KEY = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
    public const string Mode2D = "Mode2Unlocked";
    public const string IS_FIRST_TIME = "isFirstTime";
    public const string RATING_DIALOG = "rating_dialog";
    public const string REMOVE_ADS = "cts_unlock_remove_ads";
    public const string TRACK_COUNTER_STRING = "trackcounter";
	public const string TRACK_COUNTER_MODE2 = "trackcountermode2";
    public const string Moneyprefix = "Money";
    public const string Fuelvalue = "Fuelvalue";
    public const string WheelValue = "WheelValue";
    public const string EnginValue = "EnginValue";
    /// <summary>
    /// Holds the same string as REMOVE_ADS, so both names refer to one stored flag.
    /// </summary>
    public const string requestDataString = "cts_unlock_remove_ads";
    public const string unlockEverything = "UnlockEverything";
    public const string unlockLEvels = "UnlockLevels";
    public const string unlockLEvels2 = "UnlockLevels2";
    public const string unlockGuns = "UnlockGuns";


    public const string BUY_200_COINS = "buy_200_coins";
    public const string BUY_300_COINS = "buy_300_coins";
    public const string BUY_500_COINS = "buy_500_coins";
    public const string BUY_1000_COINS = "buy_1000_coins";
    public const string BUY_THIRD_TYRE = "BUY_THIRD_TYRE";
    public const string BUY_FOTH_TYRE = "BUY_FOTH_TYRE";
    /// <summary>
    /// The value is THIRD_TYR, which is the exact key LockInApps seeds, so the two must stay in
    /// step.
    /// </summary>
    public const string THIRD_TYRE = "THIRD_TYR";
    public const string FOTH_TYRE = "FOTH_TYRE";
    public const string SECONDCAR = "SECONDCAR";
    public const string THIRDCAR = "THIRDCAR";

    /// <summary>
    /// Contains one entry, the same id as REMOVE_ADS.
    /// </summary>
    public static string[] productList =
           {
            "cts_unlock_remove_ads"
        };




}
