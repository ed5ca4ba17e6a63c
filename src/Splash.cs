/*
 * Waits seven seconds after start, then loads the scene named Game.
 */
using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(OpenNextScreen());
	}

	IEnumerator OpenNextScreen()
	{
		yield return new WaitForSeconds(7);
		Application.LoadLevel("Game");
	}
}
