/*
 * Each property reads or writes PlayerPrefs on every access, with no cached copy, so a value set
 * anywhere is seen at once by every reader. Booleans are stored as 1 or 0 and read as on when
 * unset.
 */
using UnityEngine;

/// <summary>
/// Settings and progress kept in PlayerPrefs. Setting OST, SFX or Control raises its change event.
/// </summary>
public static class PrefsManager
{
    public static float Difficulty
    {
        get { return PlayerPrefs.GetFloat("Difficulty", 0f); }
        set { PlayerPrefs.SetFloat("Difficulty", value); }
    }

    public static int Coins
    {
        get { return PlayerPrefs.GetInt("Coins", 0); }
        set { PlayerPrefs.SetInt("Coins", value); }
    }

    public static int Kills
    {
        get { return PlayerPrefs.GetInt("Kills", 0); }
        set { PlayerPrefs.SetInt("Kills", value); }
    }

    public static bool OST
    {
        // Any stored number other than 1 reads as false.
        get { return PlayerPrefs.GetInt("OST", 1) == 1; }
        set
        {
            PlayerPrefs.SetInt("OST", value ? 1 : 0);
            EventManager.ChangeOST(value);
        }
    }

    public static bool SFX
    {
        get { return PlayerPrefs.GetInt("SFX", 1) == 1; }
        set
        {
            PlayerPrefs.SetInt("SFX", value ? 1 : 0);
            EventManager.ChangeSFX(value);
        }
    }

    public static bool Vibration
    {
        get { return PlayerPrefs.GetInt("Vibration", 1) == 1; }
    }

    public static Controls.Type Control
    {
        // The enum is saved as its integer value, so reordering Controls.Type would change what
        // the saved numbers mean.
        get { return (Controls.Type)PlayerPrefs.GetInt("Control", (int)Controls.Type.Absolute); }
        set
        {
            PlayerPrefs.SetInt("Control", (int)value);
            EventManager.ChangeControls(value);
        }
    }
}
