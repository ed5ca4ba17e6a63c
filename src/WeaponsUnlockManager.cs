/*
 * Coordinates the weapon panels under this object so that at most one is selected and the weapons
 * bank knows its active weapon. Awake gathers the panels and Start subscribes to their click
 * events and draws each one. A click marks only the clicked panel as selected, then redraws every
 * panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponsUnlockManager : MonoBehaviour {

	List <WeaponUnlockPanel> weaponsPanels = new List<WeaponUnlockPanel> ();
	public WeaponsBank weaponBank;

	void Awake ()
	{
		CacheComponents ();
	}

	void CacheComponents ()
	{
		// Without arguments this skips inactive children, so their panels are never gathered.
		foreach (WeaponUnlockPanel panel in this.GetComponentsInChildren<WeaponUnlockPanel>()){
			weaponsPanels.Add (panel);
		}
	}

	void Start ()
	{
		InitializePanels ();
	}

	// The handlers are added once, in Start, so they stay while the menu is hidden.
	void OnDestroy ()
	{
		foreach (WeaponUnlockPanel item in weaponsPanels){
			item.OnPanelClicked -= ActivateSelected;
		}
	}

	void InitializePanels ()
	{
		bool foundSelected = false;

		foreach (WeaponUnlockPanel item in weaponsPanels) {
			item.OnPanelClicked += ActivateSelected;
			Debug.Log(item.name + "is subscribed");
			// Only selections of weapons not bought by default count here.
			if (item.IsSelected && !item.weapon.boughtByDefault){ Debug.Log ("Found selected"); foundSelected = true;}
			item.SetButtonState (weaponBank);
		}

		// If no such selection exists, the first panel with a weapon bought by default is redrawn
		// again.
		if (!foundSelected) { SelectDefault(); }
	}

	void SelectDefault ()
	{
		foreach (WeaponUnlockPanel item in weaponsPanels) {
			if (item.weapon.boughtByDefault){
				item.SetButtonState(weaponBank);
				break;
			}
		}
	}

	void ActivateSelected (WeaponUnlockPanel panel)
	{
		foreach (WeaponUnlockPanel item in weaponsPanels) 
		{
			if (item == panel) { 
				item.IsSelected = true;
				// The bank is updated before the redraw loop because SetButtonState reads
				// ActiveWeapon.
				weaponBank.ActiveWeapon = item.weapon.gameObject;
				Debug.Log ("Found selected");
			}
			else { item.IsSelected = false; }
		}

		foreach (WeaponUnlockPanel item in weaponsPanels) 
		{item.SetButtonState (weaponBank); }
	}
}
