using UnityEngine;
using System;

/// <summary>
/// A weapon the player carries: fires while the level is in waves or boss.
/// </summary>
public class Weapon : MonoBehaviour {

	public string weaponPrefsKey;
	public float difficultyToUnlock;
	public int priceToBuy;
	public bool boughtByDefault;

	public event Action<bool> OnFire;

	void OnEnable ()
	{
		LevelEvents.OnStateUpdate += CheckLevelState;
	}

	void OnDisable ()
	{
		LevelEvents.OnStateUpdate -= CheckLevelState;
	}

	void Start ()
	{
		// A weapon spawned during the level learns the current state here.
		CheckLevelState(LevelEvents.RequestState());
	}

	void CheckLevelState (Level.LevelStates state)
	{
		if (OnFire != null)
		{
			OnFire(state == Level.LevelStates.waves || state == Level.LevelStates.boss);
		}
	}
}
