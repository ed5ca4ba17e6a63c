/*
 * Loads the space scene synchronously when CommenceLaunch is called.
 */
using UnityEngine;

	public class LoadTestLevel : MonoBehaviour 
{
	public void CommenceLaunch()
	{
		Application.LoadLevel(k.Scenes.SCENE___SPACE); 
	}
}
