// Stand-in for the PlayerPrefsX helper script: not its code. A bool is kept as a PlayerPrefs int,
// 1 or 0.
using UnityEngine;

public class PlayerPrefsX
{
    public static bool GetBool(string name, bool defaultValue = false)
    {
        return PlayerPrefs.HasKey(name) ? PlayerPrefs.GetInt(name) == 1 : defaultValue;
    }

    public static void SetBool(string name, bool value)
    {
        PlayerPrefs.SetInt(name, value ? 1 : 0);
    }
}
