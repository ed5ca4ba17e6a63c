using UnityEngine;
using System.Collections.Generic;
using BulletMLLib;

public class EnemySpawner : MonoBehaviour
{
    private Level level;

    [Range(0, 1)]
    public float gameDifficulty;

    public GameObject[] fighters;
    private string lastFrightersPattern;
    public GameObject[] fighterPatterns;

    public GameObject[] frigates;
    private string lastFightersPattern;
    public GameObject[] frigatePatterns;

    public GameObject[] cruisers;
    private string lastCruisersPattern;
    public GameObject[] cruisersPatterns;

    public GameObject[] bosses;

    void OnEnable()
    {
        LevelEvents.OnNewLevelCreate += GetLevel;
        LevelEvents.OnStateUpdate += StartSpawning;
    }

    void OnDisable()
    {
        LevelEvents.OnNewLevelCreate -= GetLevel;
        LevelEvents.OnStateUpdate -= StartSpawning;
    }

    void GetLevel(Level level)
    {
        this.level = level;
    }

    void Start()
    {
        gameDifficulty = GameManager.GameDifficulty();
    }

    void StartSpawning(Level.LevelStates state)
    {

        if (state == Level.LevelStates.waves)
        {
        }
        else if (state == Level.LevelStates.boss)
        {
            BossSpawn();
        }
    }

    void BossSpawn()
    {
        StopAllCoroutines();
        Instantiate(GetLevelBoss(), Camera.main.ViewportToWorldPoint(new Vector2(1.5f, 0.5f)), transform.rotation);
        LevelEvents.SpawnEnemy();
    }

    GameObject GetLevelBoss()
    {
        float currentDifficulty = PrefsManager.Difficulty;

        var list = new List<GameObject>();

        foreach (var item in bosses)
        {
            var itemDifficulty = item.GetComponent<Boss>().unlockDifficulty;

            if (itemDifficulty == currentDifficulty)
            {
                return item;
            }

            if (itemDifficulty < currentDifficulty)
            {
                list.Add(item);
            }
        }

        return list[Random.Range(0, list.Count)];
    }
}
