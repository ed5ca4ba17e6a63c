/*
 * Checks the player's side of the space scene, with each test starting its own GameRun of it:
 * keyboard and touch movement, the active weapon and its rate of fire, hits on enemies and on the
 * ship, companions, scenery and camera, the asteroid field, pooled effects and image effects.
 * Preferences go in as tab-separated name and value pairs, and input as timed Device lines. The
 * helpers find scene objects by name and list the active pooled objects under Pools by name
 * prefix. They also measure directions in degrees and step the run until a condition holds.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Game.Tests;
using Xunit;

public class SpacePlayerTests
{
    const string Space = "Scene - Space";
    static Transform T(string name) { return GameRun.Find(name).transform; }
    /// <summary>
    /// Only active children count, because pooled objects stay under Pools while inactive.
    /// </summary>
    static Transform[] Pooled(string name) { return GameRun.Children(T("Pools")).Where(t => t.name.StartsWith(name) && t.gameObject.activeSelf).ToArray(); }
    static float Angle(Vector3 v) { return Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg; }
    /// <summary>
    /// Wraps an angle into -180 to 180: 350 gives (890 % 360) - 180 = -10, and -350 gives 10.
    /// </summary>
    static float Turn(float degrees) { return (degrees + 540f) % 360f - 180f; }
    /// <summary>
    /// At most 2000 steps of 0.02 s, so 40 s of game time; after that the assert fails the test if
    /// done still does not hold.
    /// </summary>
    static void Until(GameRun run, Func<bool> done) { for (int i = 0; i < 2000 && !done(); i++) run.Run(0.02f); Assert.True(done()); }

    [Fact]
    public void KeyboardMovesShipInPlayAreaAnimatorFollows()
    {
        using var run = new GameRun(Space);
        Transform ship = T("Player");
        run.Device("0 axis Horizontal 1", "0 axis Vertical -1");
        run.Run(2.9f);
        // At 2.9 s the ship is still at its start point, although both axes have been held since
        // 0.
        Assert.Equal(new Vector3(-5f, 0f, 0f), ship.position);
        run.Run(0.2f);
        Assert.Equal(-8f, ship.GetComponent<Animator>().GetFloat("Speed"), 3);
        run.Run(2f);
        // After the intro the ship stops at the play area's corner (5, -3), and the animator's
        // Speed goes back to 0 once it can no longer move.
        Assert.Equal(new Vector3(5f, -3f, 0f), ship.position);
        Assert.Equal(0f, ship.GetComponent<Animator>().GetFloat("Speed"));
    }

    [Fact]
    public void TouchFollowsControlTypeAndItsChange()
    {
        using var run = new GameRun(Space, "Control\t1");
        Transform ship = T("Player");
        // Relative: 1 px a frame moves it tenfold (720 px = 10 units); a still finger, not at all.
        for (int i = 0; i <= 20; i++) run.Device(FormattableString.Invariant($"{3.1 + 0.02 * i:0.00} touch {640 + i} 360"));
        run.Run(3.5f);
        // Twenty 1 px steps at 100/720 units each move the ship from -5 to about -2.222.
        float x = -5f + 20 * 100f / 720f;
        Assert.Equal(x, ship.position.x, 3);
        run.Run(0.5f);
        // The finger stays put from 3.5 s on, and so does the ship.
        Assert.Equal(x, ship.position.x, 3);
        PrefsManager.Control = Controls.Type.Absolute; // toward one unit right of the finger
        run.Run(1f);
        // The finger is at 660 px, 20 px right of 640, so 20 * 10 / 720 ≈ 0.278 units, and the
        // ship settles one unit further right, at about 1.278.
        Assert.Equal(new Vector3(20 * 10f / 720f + 1f, 0f, 0f), ship.position);
    }

    [Fact]
    public void ActiveWeaponFiresInWavesOrBossStillnessRaisesRate()
    {
        using var run = new GameRun(Space, "ActiveWeapon\tLaser");
        run.Run(2.9f);
        var point = T("Player").GetComponentInChildren<WeaponShootingPoint>();
        var particles = point.GetComponent<ParticleSystem>();
        Assert.StartsWith("Laser", point.transform.parent.name);
        // At 2.9 s the intro is still on and the weapon has not fired.
        Assert.Equal(0, particles.emitted);
        run.Run(0.3f);
        var shots = Pooled("Laser Shot");
        // The first 0.3 s of waves give three shots and six particles.
        Assert.Equal(3, shots.Length);
        Assert.Equal(6, particles.emitted);
        // The three shots have different angles, all within one degree of straight ahead.
        Assert.Equal(3, shots.Select(s => s.rotation.eulerAngles.z).Distinct().Count());
        Assert.All(shots, s => Assert.InRange(Turn(s.rotation.eulerAngles.z), -1f, 1f));
        // Pausing stops emission for the whole second below.
        LevelEvents.UpdateLevelState(Level.LevelStates.pause);
        int emitted = particles.emitted;
        run.Run(1f);
        Assert.Equal(emitted, particles.emitted);
        LevelEvents.UpdateLevelState(Level.LevelStates.boss);
        run.Run(0.2f);
        Assert.True(particles.emitted > emitted);
        point.gameObject.SetActive(false); // while it fires
        point.gameObject.SetActive(true);
        emitted = particles.emitted;
        // After being turned off and on, the point needs a new state update before it fires again.
        LevelEvents.UpdateLevelState(Level.LevelStates.boss);
        run.Run(0.2f);
        Assert.True(particles.emitted > emitted);
        // Still since the start, the interval is down to a third; moving 4 s restores it.
        Assert.Equal(0.5f / 3f, point.rateOfFire, 3);
        // The input changes direction about every 0.9 s, so the ship keeps moving for about 4 s
        // instead of resting at an edge.
        run.Device("5 axis Horizontal 1", "6 axis Horizontal -1", "6.9 axis Horizontal 1", "7.8 axis Horizontal -1", "8.7 axis Horizontal 1");
        run.Run(4.6f);
        Assert.Equal(0.5f, point.rateOfFire, 2);
    }

    [Fact]
    public void ShotsDamageAndKillEnemyDeathCountsAndScores()
    {
        using var run = new GameRun(Space);
        Health enemy = null;
        // Waits for the first enemy whose health has dropped below 3, meaning a shot has just hit
        // it.
        Until(run, () => (enemy = GameObject.FindGameObjectsWithTag("Enemy").Select(e => e.GetComponent<Health>()).FirstOrDefault(h => h.health < 3f)) != null);
        var material = enemy.GetComponent<SpriteRenderer>().material;
        // The hit sets the blink alpha to 0.1, and it is back to 0 after 0.06 s.
        Assert.Equal(0.1f, material.GetColor("_BlinkColor").a, 3);
        Assert.Equal(200f / 3f, enemy.GetComponent<EnemyInfo>().bar.sizeDelta.x, 2);
        run.Run(0.06f);
        Assert.Equal(0f, material.GetColor("_BlinkColor").a);
        Until(run, () => !enemy.gameObject.activeSelf);
        // The log shows the enemy's Score value, and the kill count rises to one.
        Assert.Contains("Score +" + enemy.GetComponent<Score>().score, run.Log);
        Assert.Equal(1, PrefsManager.Kills);
        Assert.Contains(Pooled("Explosion"), t => t.position == enemy.transform.position);
        // An obstacle's death tells its IDestroyable, which posts its score, but counts no kill.
        var rock = T("Obstacle").GetComponent<Health>();
        rock.gameObject.AddComponent<Score>().score = 7;
        rock.ReceiveDamage(rock.health);
        Assert.Contains("Obstacle as obstacle was destroyed!", run.Log);
        Assert.Contains("Score +7", run.Log);
        Assert.Equal(1, PrefsManager.Kills);
    }

    [Theory]
    [InlineData("1", true)]
    [InlineData("0", false)]
    public void PlayerHitUpdatesBarShakesVibratesBlinks(string vibration, bool vibrates)
    {
        // Armor 2 adds two points to the ship's 5 of health.
        using var run = new GameRun(Space, "Vibration\t" + vibration, "Armor\t2");
        run.Run(3.1f);
        float bar = 0f, shake = 0f;
        EventManager.HealthBarCall onBar = h => bar = h;
        EventManager.CameraShakeCall onShake = d => shake = d;
        EventManager.OnHealthBarUpdate += onBar;
        EventManager.OnCameraShakeEvent += onShake;
        GameRun.Find("Player").GetComponent<Health>().ReceiveDamage(1f);
        EventManager.OnHealthBarUpdate -= onBar;
        EventManager.OnCameraShakeEvent -= onShake;
        Assert.Equal(6f, bar); // 5 and 2 of armor, less 1
        Assert.Equal(0.5f, shake);
        // The Vibration preference alone decides whether the hit calls Handheld.Vibrate.
        Assert.Equal(vibrates, run.Log.Contains("Handheld.Vibrate"));
        var collider = GameRun.Find("Player").GetComponent<Collider2D>();
        run.Run(1.9f);
        // The collider is still off at 1.9 s after the hit and back on by 2.1 s.
        Assert.False(collider.enabled);
        run.Run(0.2f);
        Assert.True(collider.enabled);
    }

    [Fact]
    public void CompanionsByUpgradeOrbitAndLeaveOnLoss()
    {
        using var run = new GameRun(Space, "Defenders\t2", "Drones\t3");
        run.Run(1f);
        Transform ship = T("Player");
        GameObject[] defenders = T("Defenders").GetComponent<DefendersController>().defenders, drones = T("Drones").GetComponent<DronesController>().drones;
        // Defenders 2 activates the first two of the three defenders.
        Assert.Equal(new[] { true, true, false }, defenders.Select(d => d.activeSelf));
        Func<GameObject, float> angle = c => Angle(c.transform.position - ship.position);
        float before = angle(defenders[0]), droneBefore = angle(drones[0]);
        run.Run(0.1f);
        // In 0.1 s defenders turn 30 degrees and drones 10, so 300 and 100 degrees a second.
        Assert.Equal(30f, Turn(angle(defenders[0]) - before), 0);
        Assert.Equal(10f, Turn(angle(drones[0]) - droneBefore), 0);
        Assert.All(defenders.Take(2), d => Assert.Equal(0.8f, (d.transform.position - ship.position).magnitude, 2));
        Assert.All(drones, d => Assert.Equal(0.3f, (d.transform.position - ship.position).magnitude, 2));
        LevelEvents.FinishLevel(true);
        // A win keeps all five companions, 2 defenders and 3 drones, and a loss removes them all.
        Assert.Equal(5, defenders.Concat(drones).Count(d => d.activeSelf));
        LevelEvents.FinishLevel(false);
        Assert.Equal(0, defenders.Concat(drones).Count(d => d.activeSelf));
    }

    [Fact]
    public void SceneryNotificationCameraShakeAndTracking()
    {
        using var run = new GameRun(Space);
        Transform cam = Camera.main.transform;
        run.Run(1f);
        // Exactly one background is active.
        Assert.Single(GameRun.Children(T("Background")), t => t.gameObject.activeSelf);
        Assert.Equal(-1f, T("Level Area").position.x, 2);
        Assert.Equal(90f, T("Obstacle").rotation.eulerAngles.z, 1); // Obstacle 40 + Spin 50 degrees a second
        EventManager.UpdateNotificationText("Wave 2");
        var note = GameRun.Find("Notification");
        Assert.Equal("Wave 2", note.GetComponent<UnityEngine.UI.Text>().text);
        Assert.True(note.GetComponent<Animator>().IsTriggerSet("Show"));

        EventManager.BeginCameraShake(0.5f);
        // The shake moves the camera away from its rest point at once.
        Assert.NotEqual(new Vector3(0f, 0f, -10f), cam.position);
        run.Run(0.1f);
        EventManager.BeginCameraShake(0.5f); // while the first one runs
        run.Run(0.6f);
        Assert.True(cam.position == new Vector3(0f, 0f, -10f)); // the shake and Camera_Control's lift are over
        // No fight shakes. It moves while the ship (-3.16 before clamping) is off the middle half.
        cam.GetComponent<PerlinShake>().enabled = false;
        run.Device("3.1 axis Vertical -1", "6 axis Vertical 1");
        run.Run(2.1f);
        // Held down from 3.1 s, the ship is off the middle half, and by 3.1 s of run time the
        // camera has followed it to about -0.68.
        Assert.InRange(cam.position.y, -0.7f, -0.66f);
        cam.parent.GetComponent<Camera_Control>().limit = 0.2f;
        run.Run(5.2f);
        // With the limit at 0.2, the camera stops at 0.2 after the ship moves up from 6 s.
        Assert.Equal(0.2f, cam.position.y, 3);
    }

    [Fact]
    public void AsteroidFieldAbove03SpawnsAndAsteroidsLeave()
    {
        using var run = new GameRun(Space, "Difficulty\t0.3");
        Environment.SetEnvironmentVariable("GAME_SEED", "2"); // draws the field on; GameRun resets it
        run.Start(Space);
        run.Run(0.1f);
        // At exactly 0.3 the field never appears; 0.31 is just above the threshold.
        Assert.Null(GameRun.Find("Asteroid Area"));
        PrefsManager.Difficulty = 0.31f;
        run.Start(Space);
        Func<GameObject[]> asteroids = () => GameObject.FindGameObjectsWithTag("Obstacle").Where(o => o.name.StartsWith("Asteroid")).ToArray();
        run.Run(3f);
        // The first asteroid appears between 3.0 and 3.1 s.
        Assert.Empty(asteroids());
        run.Run(0.1f);
        GameObject first = Assert.Single(asteroids());
        float x = 0f;
        // Keeps the last x seen before the asteroid is destroyed.
        Until(run, () => { if (first) x = first.transform.position.x; return !first; });
        // The asteroid is removed near x -11.3 to -12, to the left of the play area.
        Assert.InRange(x, -12f, -11.3f);
    }

    [Fact]
    public void EffectsSoundPoolExplosionOutlineImageEffects()
    {
        using var run = new GameRun(Space);
        run.Run(3.06f);
        var flash = Pooled("Muzzle Flash")[0].gameObject;
        Assert.True(flash.GetComponent<AudioSource>().isPlaying);
        // The flash plays one of its own listed sounds.
        Assert.Contains(flash.GetComponent<AudioSource>().clip, flash.GetComponent<Effect>().sfxToUse);
        flash.transform.SetParent(T("Player"));
        run.Run(0.1f);
        Assert.False(flash.activeSelf);
        // When the effect ends, the flash returns to Pools even after being reparented to the
        // ship, and is deactivated.
        Assert.Same(T("Pools"), flash.transform.parent);

        var explosion = T("Pools").GetComponent<Pools>().GetObjectFromPool("Explosion");
        explosion.SetActive(true);
        run.Run(0.48f);
        // The explosion is still active at 0.48 s and gone by 0.52 s.
        Assert.True(explosion.activeSelf);
        run.Run(0.04f);
        Assert.False(explosion.activeSelf);

        var sprite = GameRun.Find("Player").GetComponent<SpriteRenderer>();
        var block = new MaterialPropertyBlock();
        sprite.GetPropertyBlock(block);
        // SpriteOutline sets _Outline to 1 while enabled and to 0 once disabled.
        Assert.Equal(1f, block.GetFloat("_Outline"));
        sprite.GetComponent<SpriteOutline>().enabled = false;
        sprite.GetPropertyBlock(block);
        Assert.Equal(0f, block.GetFloat("_Outline"));

        // Not public: the material that an image effect makes from its shader when the camera renders it.
        GameObject cam = Camera.main.gameObject;
        Func<ImageEffectBase, Material> material = e => (Material)typeof(ImageEffectBase).GetField("effectMaterial", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(e);
        Assert.All(cam.GetComponents<ImageEffectBase>(), e => Assert.Same(e.shader, material(e).shader));
        // The twirl material's _CenterRadius holds the centre 0.5, 0.5 and the radius 0.3, 0.3.
        Assert.Equal(new Vector4(0.5f, 0.5f, 0.3f, 0.3f), material(cam.GetComponent<TwirlEffect>()).GetVector("_CenterRadius"));
    }
}
