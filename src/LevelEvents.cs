/// <summary>
/// Level events: each raiser passes its arguments on to every subscriber.
/// </summary>
public static class LevelEvents
{
    /// <summary>
    /// These events are static, so a handler stays subscribed across scenes until it removes
    /// itself; UI_Intro and Weapon add their handlers in OnEnable and remove them in OnDisable.
    /// </summary>
    public static event LevelFinishCall OnLevelFinish;
    public static event StateRequestCall OnStateRequest;
    public static event EnemySpawnCall OnEnemySpawn;
    public static event BossDeathCall OnBossDeath;
    public static event StateUpdateCall OnStateUpdate;
    public static event NewLevelCall OnNewLevelCreate;
    public static event CoinPickUpCall OnCoinPickUp;

    public delegate void LevelFinishCall(bool outcome);
    public delegate Level.LevelStates StateRequestCall();
    public delegate void EnemySpawnCall();
    public delegate void BossDeathCall();
    public delegate void StateUpdateCall(Level.LevelStates state);
    public delegate void NewLevelCall(Level level);
    public delegate void CoinPickUpCall(int coins);

    public static void FinishLevel(bool outcome)
    {
        // An event with no subscribers is null, and invoking it would throw a
        // NullReferenceException; the same check guards every raiser below.
        if (OnLevelFinish != null)
        {
            OnLevelFinish(outcome);
        }
    }

    /// <summary>
    /// Asks the current level for its state; initializing while no level answers.
    /// </summary>
    public static Level.LevelStates RequestState()
    {
        // When several handlers are subscribed, the delegate call returns the value of the last
        // one invoked, and the other results are dropped.
        if (OnStateRequest != null)
        {
            return OnStateRequest();
        }
        // Weapon.Start calls this, so a weapon made while no handler is subscribed sees
        // initializing and gets OnFire(false).
        return Level.LevelStates.initializing;
    }

    public static void SpawnEnemy()
    {
        if (OnEnemySpawn != null)
        {
            OnEnemySpawn();
        }
    }

    public static void BossDied()
    {
        if (OnBossDeath != null)
        {
            OnBossDeath();
        }
    }

    public static void UpdateLevelState(Level.LevelStates state)
    {
        if (OnStateUpdate != null)
        {
            OnStateUpdate(state);
        }
    }

    public static void CreateNewLevel(Level level)
    {
        if (OnNewLevelCreate != null)
        {
            OnNewLevelCreate(level);
        }
    }

    public static void PickUpCoin(int coins)
    {
        if (OnCoinPickUp != null)
        {
            OnCoinPickUp(coins);
        }
    }
}
