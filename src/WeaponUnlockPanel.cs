/*
 * Shows one weapon in the shop menu and keeps its bought and selected flags in PlayerPrefs, keyed
 * by the weapon's prefs key. The manager calls SetButtonState to redraw it as active or inactive.
 * A click buys the weapon if it is unlocked and coins suffice, then raises OnPanelClicked so the
 * manager can make it the active one.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class WeaponUnlockPanel : MonoBehaviour {

	public event Action<WeaponUnlockPanel> OnPanelClicked;

	public Weapon weapon;

	[Header("Display data in")]
		public Text nameTextfield;
		public Text priceTextfield;

	string weaponName = string.Empty;

	public void SetButtonState(WeaponsBank wB)
	{
		// With an active weapon, the panel is selected only when the names match; with none, the
		// stored flag decides.
		if (wB.ActiveWeapon != null)
		{
			if ((IsSelected && wB.ActiveWeapon == null) || wB.ActiveWeapon.name.Equals(weapon.name)) { Select(); } else { Deselect(); }
		} else { if (IsSelected) { Select(); } else { Deselect(); } }
	}

	public bool IsBought
	{
		// Stored as an int because PlayerPrefs has no bool; any value of 1 or more reads as true.
		get { return PlayerPrefs.GetInt(weapon.weaponPrefsKey + "isBought", 0) >= 1;}
		set { PlayerPrefs.SetInt(weapon.weaponPrefsKey + "isBought", (value == true) ? 1 : 0); }
	}

	public bool IsUnlocked
	{
		// Unlocking is not stored; it is checked against the current difficulty on each read.
		get { return PrefsManager.Difficulty >= weapon.difficultyToUnlock; }
	}

	public bool IsSelected
	{
		get { return PlayerPrefs.GetInt(weapon.weaponPrefsKey + "isSelected", 0) >= 1; }
		set { PlayerPrefs.SetInt(weapon.weaponPrefsKey + "isSelected", (value == true) ? 1 : 0); }
	}

	void Select()
	{
		IsSelected = true;

		Debug.Log (weaponName);

		nameTextfield.text = Localisation.GetString(weapon.weaponPrefsKey);
		priceTextfield.text = Localisation.GetString("Active");
		GetComponent<Image> ().color = new Color (1f, 0.2f, 0.2f);
	}

	void Deselect()
	{
		// The text shown depends on whether the weapon is bought, merely unlocked, or still
		// locked.
		GetComponent<Image> ().color = new Color (0.2f, 0.2f, 0.2f, 0.5f);

		if (IsBought) { priceTextfield.text = Localisation.GetString("Inactive"); }
		else {
				if (IsUnlocked) { priceTextfield.text = Localisation.GetString("CoinsToBuy") + ": <i>" + weapon.priceToBuy + "</i>"; }
				else { nameTextfield.text = Localisation.GetString("CompleteMission") + " " + (int) Mathf.Abs(weapon.difficultyToUnlock * 100); priceTextfield.text = string.Empty; }
			}

		IsSelected = false;
	}

	public void OnPointerClick ()
	{
		Debug.Log ("Unlocked? " + IsUnlocked + "\nGot coins? " + (PrefsManager.Coins >= weapon.priceToBuy));

		// All three conditions must hold, so a locked weapon or too few coins leaves the click
		// without effect.
		if (!IsBought && IsUnlocked && PrefsManager.Coins >= weapon.priceToBuy)
		{
			Debug.Log ("Buying " + weaponName);

			PrefsManager.Coins -= weapon.priceToBuy;

			IsBought = true;

			if (OnPanelClicked != null){ Debug.Log ("Sending successfull event"); OnPanelClicked(this); }
			else { Debug.Log ("Nothing is subscribed"); }
		}

		// Clicking a weapon that is already bought also raises the event, so it can be made active
		// again.
		if (IsBought && OnPanelClicked != null)
		{
			Debug.Log ("Sending successfull event"); OnPanelClicked(this);
		}
	}

	void Awake ()
	{
		// On first run, a default weapon becomes both bought and selected, so there is a starting
		// weapon.
		if (weapon.boughtByDefault && !IsBought) { IsBought = IsSelected = true; }

		weaponName = Localisation.GetString(weaponName);
		nameTextfield.text = Localisation.GetString(weapon.weaponPrefsKey);

		GetComponent<Button> ().onClick.AddListener (() => {OnPointerClick ();});
	}
}
