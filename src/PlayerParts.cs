/*
 * Requests a camera shake with argument 3.5 whenever a level state update reports pause.
 */
using UnityEngine;

public class PlayerParts : MonoBehaviour 
{
	void OnEnable()
	{
		LevelEvents.OnStateUpdate += ChangeBehavior;
	}
	
	void OnDisable()
	{
		LevelEvents.OnStateUpdate -= ChangeBehavior;
	}
	
	void ChangeBehavior(Level.LevelStates state)
	{
		if (state == Level.LevelStates.pause)
		{
			EventManager.BeginCameraShake(3.5f);
		}
	}
}
