using UnityEngine;

/// <summary>
/// The weapon prefabs, and the active one kept in PlayerPrefs by name for both scenes.
/// </summary>
public class WeaponsBank : MonoBehaviour {

	public GameObject[] weapons;

	public GameObject ActiveWeapon
	{
		get
		{
			string weaponName = PlayerPrefs.GetString("ActiveWeapon", string.Empty);
			foreach (GameObject weapon in weapons)
			{
				if (weapon.name == weaponName)
				{
					return weapon;
				}
			}
			return null;
		}
		set { PlayerPrefs.SetString("ActiveWeapon", value.name); }
	}

	public GameObject GetRandomPrefab ()
	{
		return weapons[Random.Range(0, weapons.Length)];
	}
}
