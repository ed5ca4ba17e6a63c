/*
 * Mutes or unmutes the attached audio source to follow the sound effects setting.
 */
using UnityEngine;

public class SFX : MonoBehaviour 
{

	void OnEnable()
	{
		EventManager.OnSFXstateChange += ChangeSFX_State;
		
		// This applies the saved setting at once, before any change event arrives.
		ChangeSFX_State(PrefsManager.SFX);
	}
	
	void OnDisable()
	{
		EventManager.OnSFXstateChange -= ChangeSFX_State;
	}
	
	void ChangeSFX_State(bool newState)
	{
		GetComponent<AudioSource>().mute = !newState;
	}
}
