using UnityEngine;

/// <summary>
/// A player upgrade whose level is kept in PlayerPrefs under its name.
/// </summary>
public class Upgrade
{
    public enum Type
    {
        Armor,
        Defenders,
        Drones
    }

    public string name;
    public int currentLevel;
    public int maxLevel = 3;

    public Upgrade(string name)
    {
        this.name = name;
    }

    public void InitializeUsingPrefsData()
    {
        currentLevel = PlayerPrefs.GetInt(name, 0);
    }

    public int CurrentUpgradeLevel
    {
        get { return currentLevel; }
    }
}
