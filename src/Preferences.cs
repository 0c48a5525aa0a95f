using UnityEngine;

/// <summary>
/// Plain class, not a MonoBehaviour, like GameManager. Coins live in PlayerPrefs under
/// AppConstants.Moneyprefix, stored as the float that LockInApps seeds.
/// </summary>
public class Preferences
{
    private static Preferences instance;

    private Preferences()
    {
    }

    public static Preferences Instance
    {
        get {
            if (instance == null)
            {
                instance = new Preferences();
            }

            return instance;
        }
    }

    public int Coins
    {
        get { return (int)PlayerPrefs.GetFloat(AppConstants.Moneyprefix, 0); }
        set { PlayerPrefs.SetFloat(AppConstants.Moneyprefix, value); }
    }
}
