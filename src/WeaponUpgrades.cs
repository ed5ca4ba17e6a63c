/*
 * Holds three upgrade levels, each set between 0 and 3.
 */
using UnityEngine;

public class WeaponUpgrades : MonoBehaviour {

	[Range (0,3)]public int Power;
	[Range (0,3)]public int Speed;
	[Range (0,3)]public int Area;
}
