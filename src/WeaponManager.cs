using UnityEngine;

/// <summary>
/// Gives the player the active weapon (or the default one) and swaps it for picked-up weapons.
/// </summary>
public class WeaponManager : MonoBehaviour {

	public WeaponsBank weaponsBank;
	GameObject currentWeapon;

	void Start ()
	{
		GameObject prefab = weaponsBank.ActiveWeapon;
		if (prefab == null)
		{
			foreach (GameObject weapon in weaponsBank.weapons)
			{
				if (weapon.GetComponent<Weapon>().boughtByDefault)
				{
					prefab = weapon;
					break;
				}
			}
		}
		SpawnWeapon(prefab);
	}

	public void SpawnWeapon (GameObject prefab)
	{
		if (currentWeapon != null)
		{
			Destroy(currentWeapon);
		}
		currentWeapon = Instantiate(prefab, transform) as GameObject;
	}
}
