/*
 * Creates a level on start and announces it through the level events. A winning outcome raises the
 * saved difficulty by 0.01, and disabling unsubscribes both the manager and the level.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour 
{
	private Level level;
	
	void Awake()
	{
	}

	// Use this for initialization
	void Start () 
	{
		CreateLevel();
	}

	void OnEnable()
	{
		LevelEvents.OnLevelFinish += GetOutcome;
	}

	void OnDisable()
	{
		LevelEvents.OnLevelFinish -= GetOutcome;
		level.UnsubscribeFromEvents();
	}
	
	void GetOutcome(bool outcome)
	{
		if(outcome)
		{
			PrefsManager.Difficulty += 0.01f;
		}
	}
	
	public void CreateLevel()
	{
		level = new Level(30, 0f);
		LevelEvents.CreateNewLevel(level);
	}
}
