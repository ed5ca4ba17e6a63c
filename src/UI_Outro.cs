using UnityEngine;
using System.Collections;

/// <summary>
/// Plays out the outro when the level finishes, then returns to the menu.
/// </summary>
public class UI_Outro : MonoBehaviour {

	public float outroLength = 3f;

	void OnEnable() {
		LevelEvents.OnLevelFinish += PlayOutro;
	}

	void OnDisable() {
		LevelEvents.OnLevelFinish -= PlayOutro;
	}

	void PlayOutro(bool outcome) {
		StartCoroutine(LoadMenu());
	}

	IEnumerator LoadMenu() {
		yield return new WaitForSeconds(outroLength);
		Application.LoadLevel(k.Scenes.SCENE___MENU);
	}
}
