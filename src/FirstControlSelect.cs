/*
 * While enabled, it stores each newly created Level and at once sets that level's state to start.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstControlSelect : MonoBehaviour {
	public Button relative;
	public Button absolute;
	private Level level;

	void OnEnable() {
		LevelEvents.OnNewLevelCreate += GetLevel;
	}

	void OnDisable() {
		LevelEvents.OnNewLevelCreate -= GetLevel;
	}

	void GetLevel(Level level) {
		this.level = level;
		Begin();
	}

	/// <summary>
	/// This runs on each OnNewLevelCreate event.
	/// </summary>
	void Begin() {
		level.State = Level.LevelStates.start;
	}
}
