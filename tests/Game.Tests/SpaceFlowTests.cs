/*
 * Drives the space scene through GameRun in game time and checks the level's flow: the intro, the
 * enemy waves, the boss chosen by difficulty, winning and losing, enemy fire, coin drops, bonuses
 * and each boss's own behaviour. The constructor subscribes Catch to LevelEvents.OnNewLevelCreate,
 * so the field level holds the Level that the scene creates, and Dispose removes that handler.
 * Start opens the scene with a difficulty and hooks Host.BeforeFrame to record into shots the time
 * of each new Enemy_Ammo object. Tests count and space those times. Boss forces the boss state
 * once the intro is over and returns the boss by its clone name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Game.Tests;
using Xunit;
using Object = UnityEngine.Object;
using S = Level.LevelStates;

public class SpaceFlowTests : IDisposable
{
    /// <summary>
    /// Set by Catch when the scene builds its Level, so tests read it only after Start.
    /// </summary>
    Level level;
    /// <summary>
    /// Each entry is the BeforeFrame time of one distinct ammo object, so the count is the number
    /// of shots and differences between entries are the gaps between them.
    /// </summary>
    readonly List<float> shots = new List<float>(); // when each enemy shot appeared

    /// <summary>
    /// The handler is attached before any GameRun exists, so it sees the Level that Start's scene
    /// creates. xUnit builds a new instance for each test, so level and shots are never shared
    /// between tests.
    /// </summary>
    public SpaceFlowTests() { LevelEvents.OnNewLevelCreate += Catch; }
    public void Dispose() { LevelEvents.OnNewLevelCreate -= Catch; }
    void Catch(Level l) { level = l; }
    static GameObject Find(string name) { return GameRun.Find(name); }
    /// <summary>
    /// Steps the run in 0.1 s steps until done holds or max seconds pass, so max 20 allows at most
    /// 200 steps. It asserts nothing, so callers check the state themselves afterwards.
    /// </summary>
    static void Until(GameRun run, Func<bool> done, float max) { for (float t = 0; t < max && !done(); t += 0.1f) run.Run(0.1f); }

    GameRun Start(string difficulty)
    {
        // The difficulty goes in as a tab-separated preference name and value, the form every
        // GameRun setting here uses.
        var run = new GameRun("Scene - Space", "Difficulty\t" + difficulty);
        var seen = new HashSet<GameObject>();
        // seen makes each ammo object count once, on the first frame it exists, however long it
        // stays active.
        Host.BeforeFrame += t => { foreach (GameObject s in GameObject.FindGameObjectsWithTag("Enemy_Ammo")) if (seen.Add(s)) shots.Add(t); };
        run.Run(0.1f);
        return run;
    }

    // Spawns the boss once the intro is over and waits out its entry path.
    GameObject Boss(GameRun run, string name, float entry = 2.5f)
    {
        // With Start's 0.1 s the clock stands at 3.05 s, just past the intro that the first test
        // shows ending between 3.0 and 3.1 s.
        run.Run(2.95f);
        level.State = S.boss;
        // The default 2.5 s lets the boss finish entering. The Gate test passes 1 s so it can hit
        // the boss while it is still coming in.
        run.Run(entry);
        return Find(name + "(Clone)");
    }

    [Fact]
    public void LevelStartsWavesThenBossWhoseDeathWinsAndOutroLoadsMenu()
    {
        using var run = Start("0");
        Health ship = Find("Player").GetComponent<Health>();
        Assert.Equal(S.start, level.State);
        Assert.Equal(30, level.wavesLeft);
        Assert.True(ship.isInvulnerable);
        // One wave is left so the waves end within the 20 s that Until allows below.
        level.wavesLeft = 1;
        // Vertical is held up from 0.1 s to 3.1 s, across the end of the intro.
        run.Device("0.1 axis Vertical 1", "3.1 axis Vertical 0");
        run.Run(2.9f);
        // At 3.0 s the input has been held for almost 3 s, yet the ship has not moved: the intro
        // keeps it in place and invulnerable.
        Assert.Equal(0f, ship.transform.position.y);
        run.Run(0.1f);
        Assert.Equal(S.waves, level.State);
        Assert.True(ship.transform.position.y > 0.1f);
        Assert.False(ship.isInvulnerable);
        Until(run, () => level.State != S.waves, 20f);
        Assert.Equal(S.boss, level.State);
        Assert.Equal(level.enemiesSpawned - 1, level.enemiesDestroyed);
        Assert.True(level.enemiesSpawned > 3);
        run.Run(2f);
        // At difficulty 0 the boss is Skull, and 1000 damage kills it at once.
        Find("Skull(Clone)").GetComponent<Health>().ReceiveDamage(1000f);
        Assert.Contains("Level won", run.Log);
        // A win raises the difficulty from 0 to 0.01; the loss test below shows a loss leaves it
        // at 0.05.
        Assert.Equal(0.01f, PrefsManager.Difficulty, 4);
        // The outro lasts about 3 s and then loads the menu scene.
        run.Run(3.1f);
        Assert.Equal("Scene - Menu", Application.loadedLevelName);
    }

    [Fact]
    public void BossNeedsNoWaveLeftAndEveryEnemyGone_LowerBossBetweenSteps_LossKeepsDifficulty()
    {
        using var run = Start("0.05");
        level.wavesLeft = 0;
        run.Run(3f);
        // Both destructions below report this same Enemy-tagged object; only the number of calls
        // matters.
        var enemy = new GameObject("E") { tag = "Enemy" };
        LevelEvents.SpawnEnemy();
        LevelEvents.SpawnEnemy();
        level.wavesLeft = 1;
        // The two calls balance the two spawns, even the one with a false flag.
        EventManager.ObjectDestroyed(enemy, true);
        EventManager.ObjectDestroyed(enemy, false);
        Assert.Equal(S.waves, level.State); // all gone, a wave left
        level.wavesLeft = 0;
        LevelEvents.SpawnEnemy();
        // An Obstacle-tagged destruction does not count against the enemy that is left.
        EventManager.ObjectDestroyed(new GameObject("Rock") { tag = "Obstacle" }, true);
        Assert.Equal(S.waves, level.State); // no wave left, an enemy left
        EventManager.ObjectDestroyed(enemy, true);
        Assert.Equal(S.boss, level.State);
        Assert.NotNull(Find("Skull(Clone)")); // the one boss below 0.05
        Find("Player").GetComponent<Health>().ReceiveDamage(10f);
        Assert.Contains("Level lost", run.Log);
        Assert.Equal(S.end, level.State);
        Assert.Equal(0.05f, PrefsManager.Difficulty, 4);
    }

    [Fact]
    public void OnlyUnlockedFightersFollowTheirPathAttackWhileWaitingAndLeaveAtItsEnd()
    {
        using var run = Start("0");
        var kinds = new HashSet<Enemy.Types>();
        // Records the type of every enemy on every frame, so any kind spawned even briefly is
        // caught.
        Host.BeforeFrame += t => { foreach (GameObject e in GameObject.FindGameObjectsWithTag("Enemy")) kinds.Add(e.GetComponent<Enemy>().type); };
        run.Run(4.4f); // the first spawned at 3.52, on its way
        GameObject first = GameObject.FindGameObjectWithTag("Enemy");
        List<WavePoint> p = Find("Fighter Path High(Clone)").GetComponent<WavePath>().points;
        Vector3 at = first.transform.position;
        Assert.NotEqual(p[0].position, at);
        // The distances to both ends add up to the segment length, to 3 decimals, so the enemy
        // lies on the straight line from p[0] to p[1].
        Assert.Equal((p[0].position - p[1].position).magnitude, (p[0].position - at).magnitude + (at - p[1].position).magnitude, 3);
        Assert.Empty(shots);
        run.Run(1.5f);
        // At 5.9 s it has reached p[1], and while it waits there it fires.
        Assert.True(first.transform.position == p[1].position);
        Assert.NotEmpty(shots);
        // After waiting it moves on to the end of its path and is deactivated.
        Until(run, () => !first.activeSelf, 6f);
        Assert.Contains(first.name + " left the game", run.Log);
        run.Run(14.2f - Time.time); // the spawner has drawn a locked kind by now
        // The set holds only Fighter, so every kind drawn so far that was not Fighter was never
        // spawned.
        Assert.Equal(new[] { Enemy.Types.Fighter }, kinds);
    }

    [Fact]
    public void EnemyPatternHitsTheShipAndFiresAgainAfterRateOfFire()
    {
        using var run = Start("0");
        run.Run(3.45f);
        Find("Enemy Spawner").SetActive(false); // the first enemy alone fires
        Find("Fighter Path High(Clone)").GetComponent<WavePath>().points[1].waitTimer = 10f; // and keeps attacking where it waits
        run.Run(6f);
        Assert.True(Find("Player").GetComponent<Health>().health < 5f);
        // In 6 s the lone enemy gives two patterns of three shots.
        Assert.Equal(6, shots.Count);
        // Shots 0 to 2 form one burst of about a quarter of a second.
        Assert.InRange(shots[2] - shots[0], 0.2f, 0.3f);
        Assert.InRange(shots[3] - shots[2], 2.7f, 2.9f); // the pattern ends, rateOfFire 2, the build-up 0.6
    }

    [Fact]
    public void AttackStoppedOnTheWayAndStartedAgainRunsOneLoop()
    {
        using var run = Start("0");
        run.Run(3.45f);
        Find("Enemy Spawner").SetActive(false);
        List<WavePoint> p = Find("Fighter Path High(Clone)").GetComponent<WavePath>().points;
        p[0].attackWhileWaiting = true; // and not while moving on, so its routine still waits when p[1] starts another
        p[1].waitTimer = 10f;
        // Ten seconds hold one burst fired on the way and then several patterns at p[1].
        run.Run(10f);
        Assert.Equal(12, shots.Count); // a burst of 3 on the way, then one every 3 s where it waits
    }

    [Fact]
    public void DestroyedEnemiesDropCoinsByTypeThatCountWhenTheShipTouchesThem()
    {
        using var run = Start("0");
        EnemySpawner s = Find("Enemy Spawner").GetComponent<EnemySpawner>();
        // Counts the active coins in the pool, which are the ones dropped and not yet collected.
        Func<int> coins = () => GameRun.Children(Find("Pools").transform).Count(t => t.name == "Coin(Clone)" && t.gameObject.activeSelf);
        // The totals add up: a fighter drops 1, a frigate 3 more, a cruiser 10 more. Dropped at x
        // -4, they stay on the field.
        foreach (var (prefab, total) in new[] { (s.fighters[0], 1), (s.frigates[0], 4), (s.cruisers[0], 14) })
        {
            EventManager.ObjectDestroyed(Object.Instantiate(prefab, new Vector3(-4f, 0f, 0f), Quaternion.identity), true);
            Assert.Equal(total, coins());
        }
        // Coins on the field are not counted until the ship touches them.
        Assert.Equal(0, PrefsManager.Coins);
        EventManager.ObjectDestroyed(Object.Instantiate(s.bosses[0], new Vector3(4f, 0f, 0f), Quaternion.identity), true);
        run.Run(2f); // the boss's 40 fly into the ship
        // 14 earlier coins plus the boss's 40 make 54, and none are left on the field.
        Assert.Equal(54, PrefsManager.Coins);
        Assert.Equal(0, coins());
    }

    [Fact]
    public void FireblastBonusLaunchesItsSpiralAndHeldWeaponDropSwapsTheWeapon()
    {
        using var run = Start("0");
        Transform ship = Find("Player").transform;
        // Moving the bonus onto the ship makes it pick the bonus up on the next frame.
        Find("Fireblast Bonus").transform.position = ship.position;
        run.Run(0.1f);
        Assert.Equal(20, GameRun.Children(Find("Pools").transform).Count(t => t.name == "Fireblast - Ammo(Clone)" && t.gameObject.activeSelf));
        // A drop placed on the ship and made to hold weapon 1 is collected during the 2 s below.
        GameObject drop = Object.Instantiate(Find("Drop").GetComponent<Drop>().dropableObject.gameObject, ship.position, Quaternion.identity);
        drop.GetComponent<DropableObject>().objectToHold = Find("Weapons Bank").GetComponent<WeaponsBank>().weapons[1];
        run.Run(2f);
        // The ship's children show that the new weapon took the old one's place next to the
        // companions.
        Assert.Equal(new[] { "Defenders", "Drones", "Laser(Clone)" }, GameRun.Children(ship).Select(t => t.name));
    }

    [Theory]
    [InlineData("Skull", "0")]
    [InlineData("Spinner", "0.1")]
    [InlineData("Shamash", "0.2")]
    [InlineData("Gate", "0.3")]
    public void BossPickedByDifficultyRunsItsPhasesFiresAndDies(string name, string difficulty)
    {
        using var run = Start(difficulty);
        GameObject boss = Boss(run, name);
        boss.GetComponent<Health>().isInvulnerable = true; // the ship's fire would end the fight within its first phase
        // Each boss has a script named after it, and the phase field is read by reflection so one
        // test covers all four types.
        Component script = boss.GetComponents<MonoBehaviour>().First(c => c.GetType().Name == name);
        Func<int> phase = () => (int)script.GetType().GetField("phase").GetValue(script);
        // Waits up to 30 s for the first phase change, then checks it went to exactly 1.
        Until(run, () => phase() > 0, 30f);
        Assert.Equal(1, phase());
        Assert.NotEmpty(shots);
        boss.GetComponent<Health>().isInvulnerable = false; // Shamash's armour rule has its own test
        boss.GetComponent<Health>().ReceiveDamage(1000f);
        Assert.Contains("Level won", run.Log);
    }

    [Fact]
    public void SkullHoldsTopCentreAndBottomInTheShipsPlane()
    {
        using var run = Start("0");
        GameObject boss = Boss(run, "Skull");
        boss.GetComponent<Health>().isInvulnerable = true;
        Skull skull = boss.GetComponent<Skull>();
        foreach (var (phase, y) in new[] { (Skull.Phase.HoldTop, 0.7f), (Skull.Phase.HoldCenter, 0.5f), (Skull.Phase.HoldBot, 0.3f) })
        {
            Until(run, () => skull.phase == phase, 20f);
            run.Run(3f);
            // After 3 s in each hold phase the boss sits at 70%, 50% and 30% of the viewport
            // height.
            Assert.Equal(y, Camera.main.WorldToViewportPoint(boss.transform.position).y, 2);
            Assert.Equal(0f, boss.transform.position.z);
        }
    }

    [Fact]
    public void ShamashBouncesAtItsOwnSpeed()
    {
        using var run = Start("0.2");
        Shamash shamash = Boss(run, "Shamash").GetComponent<Shamash>();
        Rigidbody2D body = shamash.GetComponent<Rigidbody2D>();
        float fastest = 0f;
        // Keeps the highest speed seen on any frame until Shamash starts aiming.
        Host.BeforeFrame += t => fastest = Math.Max(fastest, body.velocity.magnitude);
        Until(run, () => shamash.phase == Shamash.Phase.Aiming, 40f);
        Assert.Equal(Shamash.Phase.Aiming, shamash.phase);
        Assert.InRange(fastest, 1.2f, 2f * 1.2f * 1.415f); // each axis 1 to 2 units a second, times 1.2
    }

    [Fact]
    public void ShamashStaysInvulnerableUntilAllItsArmourBreaks()
    {
        using var run = Start("0.2");
        GameObject boss = Boss(run, "Shamash");
        Health health = boss.GetComponent<Health>();
        Health[] armour = boss.GetComponentsInChildren<ShamashArmor>().Select(a => a.GetComponent<Health>()).ToArray();
        // Breaks every armour piece except the first.
        foreach (Health part in armour.Skip(1)) part.ReceiveDamage(100f);
        run.Run(0.1f);
        health.ReceiveDamage(1000f);
        // With one piece left, 1000 damage leaves the boss at its full 100 health.
        Assert.Equal(100f, health.health);
        armour[0].ReceiveDamage(100f);
        // One frame passes so the boss registers the last broken piece before the killing blow.
        run.Run(0.1f);
        health.ReceiveDamage(1000f);
        Assert.Contains("Level won", run.Log);
    }

    [Fact]
    public void GateReactorsHoldTheShieldUntilBothBreakThenItComesBack()
    {
        using var run = Start("0.3");
        GameObject gate = Boss(run, "Gate", 1f);
        Gate g = gate.GetComponent<Gate>();
        g.reactorTopHealth.ReceiveDamage(100f); // not yet: the gate is still coming in
        Assert.Equal(25f, g.reactorTopHealth.health);
        run.Run(1.5f);
        // By now the gate is in place, so the hit counts, but the shield stays while the bottom
        // reactor holds.
        g.reactorTopHealth.ReceiveDamage(100f);
        run.Run(0.1f);
        Assert.True(g.shield.activeSelf);
        g.reactorBotHealth.ReceiveDamage(100f);
        run.Run(0.1f);
        Assert.False(g.shield.activeSelf);
        // Ten seconds later the shield and the top reactor are back, and the reactor is at its
        // full 25 health.
        run.Run(10f);
        Assert.True(g.shield.activeSelf && g.reactorTopHealth.gameObject.activeSelf);
        Assert.Equal(25f, g.reactorTopHealth.health);
    }
}
