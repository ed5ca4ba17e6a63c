using UnityEngine;
using System.Collections;

/// <summary>
/// Plays out the intro when the level starts, then moves the level on to its waves.
/// </summary>
public class UI_Intro : MonoBehaviour {

	public float introLength = 3f;
	private Level level;

	void OnEnable() {
		LevelEvents.OnNewLevelCreate += GetLevel;
		LevelEvents.OnStateUpdate += CheckState;
	}

	void OnDisable() {
		LevelEvents.OnNewLevelCreate -= GetLevel;
		LevelEvents.OnStateUpdate -= CheckState;
	}

	void GetLevel(Level level) {
		this.level = level;
	}

	void CheckState(Level.LevelStates state) {
		if (state == Level.LevelStates.start) {
			StartCoroutine(PlayIntro());
		}
	}

	IEnumerator PlayIntro() {
		yield return new WaitForSeconds(introLength);
		level.NextState();
	}
}
