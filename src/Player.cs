using UnityEngine;

/// <summary>
/// Reports a lost level when destroyed; this class never raises OnDestroyed.
/// </summary>
public class Player : MonoBehaviour, IDestroyable 
{
	public event System.Action OnDestroyed;
	
	public void Destroyed()
	{ 
		LevelEvents.FinishLevel(false);
	}
}
