/*
 * Mutes or unmutes the attached audio source to follow the music setting.
 */
using UnityEngine;

public class OST : MonoBehaviour 
{
	void OnEnable()
	{
		EventManager.OnOSTstateChange += ChangeOST_State;
		
		// This applies the saved setting at once, before any change event arrives.
		ChangeOST_State(PrefsManager.OST);
	}
	
	void OnDisable()
	{
		EventManager.OnOSTstateChange -= ChangeOST_State;
	}
	
	void ChangeOST_State(bool newState)
	{
		GetComponent<AudioSource>().mute = !newState;
	}
}
