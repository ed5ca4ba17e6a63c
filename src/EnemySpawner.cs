/*
 * Spawns a level's enemies in response to level state changes. In the waves state, a coroutine
 * repeatedly picks an enemy kind and prefab and a path pattern, avoiding the pattern last used for
 * that kind, and spawns 3 to 5 enemies along it. In the boss state it stops that coroutine and
 * spawns one boss on a copy of bossPath. It learns the current Level from OnNewLevelCreate and
 * reports every spawn through LevelEvents.SpawnEnemy so the level can compare spawned and
 * destroyed counts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BulletMLLib;

public class EnemySpawner : MonoBehaviour
{
    private Level level;

    [Range(0, 1)]
    public float gameDifficulty;

    public GameObject[] fighters;
    /// <summary>
    /// Name of the last fighter pattern, which PickPattern uses to avoid repeating it twice in a
    /// row. The frigate and cruiser fields below work the same way.
    /// </summary>
    private string lastFightersPattern;
    public GameObject[] fighterPatterns;

    public GameObject[] frigates;
    private string lastFrigatesPattern;
    public GameObject[] frigatePatterns;

    public GameObject[] cruisers;
    private string lastCruisersPattern;
    public GameObject[] cruisersPatterns;

    public GameObject[] bosses;
    public GameObject bossPath;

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
        // Difficulty subscribes to this delegate in Awake, which Unity runs before Start for
        // objects in the loaded scene.
        gameDifficulty = GameManager.GameDifficulty();
    }

    void StartSpawning(Level.LevelStates state)
    {

        if (state == Level.LevelStates.waves)
        {
            StartCoroutine(SpawnWaves());
        }
        else if (state == Level.LevelStates.boss)
        {
            BossSpawn();
        }
    }

    void BossSpawn()
    {
        // Stops SpawnWaves so no further waves arrive during the boss fight.
        StopAllCoroutines();
        // A viewport x of 1.5 is half a screen width beyond the right edge, at vertical center.
        GameObject boss = Instantiate(GetLevelBoss(), Camera.main.ViewportToWorldPoint(new Vector2(1.5f, 0.5f)), transform.rotation) as GameObject;
        boss.GetComponent<IPathFollower>().InitializePathMovement((Instantiate(bossPath) as GameObject).GetComponent<WavePath>());
        // Counts the boss as spawned, so it is part of Level's spawned and destroyed comparison.
        LevelEvents.SpawnEnemy();
    }

    IEnumerator SpawnWaves()
    {
        // Needs level to have been set by OnNewLevelCreate before the waves state arrives.
        while (level.wavesLeft > 0)
        {
            // A locked enemy is drawn again in the next frame.
            int kind = Random.Range(0, 3);
            GameObject[] enemies = kind == 0 ? fighters : (kind == 1 ? frigates : cruisers);
            GameObject enemy = enemies[Random.Range(0, enemies.Length)];
            if (enemy.GetComponent<Enemy>().unlockDifficulty > PrefsManager.Difficulty)
            {
                yield return null;
                continue;
            }
            GameObject pattern = kind == 0 ? PickPattern(fighterPatterns, ref lastFightersPattern) : (kind == 1 ? PickPattern(frigatePatterns, ref lastFrigatesPattern) : PickPattern(cruisersPatterns, ref lastCruisersPattern));
            // One path instance is shared by every enemy of the wave.
            WavePath path = (Instantiate(pattern) as GameObject).GetComponent<WavePath>();
            // The wave is removed in the frame its last enemy spawns, so the level cannot count it
            // complete before then.
            for (int i = Random.Range(3, 6); i > 0; i--)
            {
                // Range(3, 6) excludes 6, so a wave has 3 to 5 enemies, each after a 0.5 s wait.
                yield return new WaitForSeconds(0.5f);
                (Instantiate(enemy, path.points[0].position, transform.rotation) as GameObject).GetComponent<IPathFollower>().InitializePathMovement(path);
                LevelEvents.SpawnEnemy();
            }
            level.RemoveWave();
            yield return new WaitForSeconds(3f);
        }
    }

    /// <summary>
    /// Draws until the name differs from the last pick, for example A then B when the last pick was
    /// A. With a single pattern, repeats are allowed. The chosen name is stored through ref for the
    /// next call.
    /// </summary>
    GameObject PickPattern(GameObject[] patterns, ref string lastPattern)
    {
        GameObject pattern = patterns[Random.Range(0, patterns.Length)];
        while (patterns.Length > 1 && pattern.name == lastPattern)
        {
            pattern = patterns[Random.Range(0, patterns.Length)];
        }
        lastPattern = pattern.name;
        return pattern;
    }

    /// <summary>
    /// An exact unlockDifficulty match is returned at once. Otherwise a random boss is chosen from
    /// those unlocked below the current difficulty. For example, difficulty 2 with bosses at 1, 1.5
    /// and 3 picks one of the first two.
    /// </summary>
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
