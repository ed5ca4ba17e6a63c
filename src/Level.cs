/*
 * Holds one level's progress: waves left, enemies spawned and destroyed, difficulty and state. The
 * constructor subscribes it to static LevelEvents and EventManager events that update these
 * counts, so UnsubscribeFromEvents must be called before dropping an instance, or its handlers
 * keep running. Each assignment through State is broadcast through LevelEvents.UpdateLevelState,
 * which other components use to start spawning and to set player invulnerability. The waves state
 * moves to boss once all waves are spawned and every spawned enemy is destroyed, and boss death
 * ends the level. LevelData is a separate serializable record of per-phase counts.
 */
using UnityEngine;
using System;

public class Level
{
    public enum LevelStates
    {
        initializing,
        start,
        waves,
        boss,
        end,
        pause,
    }

    /// <summary>
    /// Writing this field directly skips the broadcast, so transitions go through State.
    /// </summary>
    public LevelStates state;

    public int wavesLeft;
    public int enemiesSpawned;
    public int enemiesDestroyed;

    public float levelDifficulty;

    private bool playerCanGetBulletHellAchievement = true;

    public Level(int wavesToSpawn, float levelDifficulty)
    {
        wavesLeft = wavesToSpawn;

        Difficulty = levelDifficulty;

        SubscribeToEvents();
    }

    void SubscribeToEvents()
    {
        LevelEvents.OnLevelFinish += LevelFinished;
        LevelEvents.OnStateRequest += ReturnState;
        LevelEvents.OnEnemySpawn += EnemySpawn;
        EventManager.OnObjectDestoyedByPlayer += EnemyDestroyed;
        LevelEvents.OnBossDeath += BossDeathHandler;

    }

    public void UnsubscribeFromEvents()
    {
        LevelEvents.OnLevelFinish -= LevelFinished;
        LevelEvents.OnStateRequest -= ReturnState;
        LevelEvents.OnEnemySpawn -= EnemySpawn;
        EventManager.OnObjectDestoyedByPlayer -= EnemyDestroyed;
        LevelEvents.OnBossDeath -= BossDeathHandler;
    }

    void LevelFinished(bool outcome)
    {
        State = LevelStates.end;
    }

    void BossDeathHandler()
    {
        State = LevelStates.end;
        // The state is set to end before the finish is announced.
        LevelEvents.FinishLevel(true);
    }

    public LevelStates ReturnState()
    {
        return state;
    }

    void EnemySpawn()
    {
        enemiesSpawned++;

    }

    /// <summary>
    /// Only Enemy-tagged objects are counted, and any enemy removed with false blocks the
    /// achievement. The transition check runs on every destroy event.
    /// </summary>
    void EnemyDestroyed(GameObject obj, bool byPlayer)
    {
        if (obj.tag == "Enemy")
        {
            enemiesDestroyed++;

            if (!byPlayer)
            {
                playerCanGetBulletHellAchievement = false;
            }
        }

        // For example, with wavesLeft at 0 and 12 spawned and 12 destroyed, waves moves to boss.
        // EnemySpawner removes a wave only after its last enemy spawns, so the counts cannot match
        // early.
        if (StateComplete())
        {
            if (state == LevelStates.waves)
            {
                State = LevelStates.boss;
            }
        }
    }

    public int GetLevelCount()
    {
        return wavesLeft;
    }

    public int GetDestroyedEnemiesCount()
    {
        return enemiesDestroyed;
    }

    public void RemoveWave()
    {
        wavesLeft--;
    }

    public float Difficulty
    {
        get { return levelDifficulty; }
        set { levelDifficulty = value; }
    }

    public LevelStates State
    {
        get
        {
            return state;
        }

        set
        {
            state = value;
            LevelEvents.UpdateLevelState(state);
        }
    }


    public void NextState()
    {
        Debug.Log(Generic.Next(state));

        // Follows the enum's declaration order, and pause wraps around to initializing.
        State = Generic.Next(state);
    }

    public bool StateComplete()
    {
        return (wavesLeft == 0 && enemiesDestroyed == enemiesSpawned);
    }
}

[System.Serializable]
public class LevelData
{
    public int wavesCount;
    public bool spawnBoss;

    public int shipsSpawned;
    public int shipsDestroyed;

    public float damageTaken;
    public int coinsPickedUp;

    public LevelData(int wavesCount, bool spawnBoss)
    {
        this.wavesCount = wavesCount;
        this.spawnBoss = spawnBoss;
    }

    public bool PhaseComplete()
    {
        // Requires wavesCount to be exactly -1, not 0, together with equal ship counts.
        return wavesCount == -1 && shipsDestroyed == shipsSpawned;
    }
}
