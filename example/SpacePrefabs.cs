// The host's part: the Space scene's assets (prefabs): the pooled effects, enemy shot, coin and
// blast ammo, the enemies with their path patterns, the four bosses, the asteroids and the weapon drop.
using System.Collections.Generic;
using Pixelnest.BulletML;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds the Space scene's prefabs and keeps the shared effects and enemy shot in static
    /// fields. Pooled sets those fields, and Enemies, Rock and Asteroids read them, so Pooled has
    /// to run first for them to be filled. Pooled also makes the coin and the blast ammo and
    /// appends everything it builds to the list passed in. Enemies fills an EnemySpawner with
    /// ships, WavePath patterns made from WavePoints, four bosses and the boss entry path. Hull
    /// gives enemies, armour parts and reactors their tag, layer, trigger, Health and EnemyInfo
    /// bar. Ship, BossBody and Reactor add Enemy and Score, and Cannon attaches a
    /// BulletSourceScript that fires enemyShot.
    /// </summary>
    public static class SpacePrefabs
    {
        static GameObject enemyShot, explosion, bigExplosion, buildUp;

        /// <summary>The coin that Drop takes from Pools.</summary>
        public static GameObject CoinPrefab { get; private set; }

        /// <summary>The player's and bosses' death effect.</summary>
        public static GameObject BigExplosion { get { return bigExplosion; } }

        /// <summary>Adds what the scripts take from Pools by name; weapons' shots and effects are in pooled already.</summary>
        public static void Pooled(List<GameObject> pooled)
        {
            GameObject hit = Prefabs.Effect("Enemy Hit Effect", 0.2f);
            enemyShot = Prefabs.Shot("Enemy Shot", "Enemy_Ammo", 0f, 0.1f, false, hit);
            explosion = Explosion("Explosion", 0.5f);
            bigExplosion = Explosion("Big Explosion", 1f);
            buildUp = Prefabs.Effect("Enemy Build Up", 0.6f);
            buildUp.GetComponent<Animator>().clip = Build.Clip(0.6f, 0.6f, "FinishedBuildUp", 0.6f, "SetInactive");
            buildUp.Add<BuildUp>();

            CoinPrefab = Build.Prefab("Coin");
            CoinPrefab.Add<SpriteRenderer>();
            CoinPrefab.Add<AudioSource>(a => { a.clip = Build.Sound("Coin"); a.playOnAwake = false; });
            CoinPrefab.Add<SFX>();
            CoinPrefab.Add<Rigidbody2D>();
            CoinPrefab.Add<CircleCollider2D>(c => { c.isTrigger = true; c.radius = 0.3f; });
            CoinPrefab.Add<Coin>();

            // Fireblast and Plasma_Spiral push it themselves: a light body makes their force a few units a second.
            GameObject blast = Prefabs.Shot("Fireblast - Ammo", "Player_Ammo", 0f, 2f, true, pooled.Find(p => p.name == "Hit Effect"));
            blast.GetComponent<Rigidbody2D>().mass = 0.05f;
            blast.Add<Animator>(a => a.clip = Build.Clip(3f, 3f, "DestroyMe"));
            blast.Add<Ammo_Life_Control>();
            pooled.AddRange(new[] { hit, explosion, bigExplosion, buildUp, CoinPrefab, blast });
        }

        /// <summary>An effect whose clip's ExplosionBehavior switches it off when the clip ends.</summary>
        static GameObject Explosion(string name, float length)
        {
            GameObject fx = Prefabs.Effect(name, length);
            fx.GetComponent<Effect>().rotateOnEnable = true;
            var end = ScriptableObject.CreateInstance<ExplosionBehavior>();
            end.gameObject = fx;
            Animator animator = fx.GetComponent<Animator>();
            animator.clip = Build.Clip(length);
            animator.behaviours.Add(end);
            return fx;
        }

        /// <summary>Fills the spawner: each kind with its path patterns, the bosses and their entry path.</summary>
        public static void Enemies(EnemySpawner s)
        {
            s.fighters = new[]
            {
                Ship("Fighter 1", Enemy.Types.Fighter, 0f, 3f, 100, 2f, k.Resources.FIGHTER_1),
                Ship("Fighter 2", Enemy.Types.Fighter, 0f, 3f, 100, 2f, k.Resources.FIGHTER_2)
            };
            s.frigates = new[]
            {
                Ship("Frigate 1", Enemy.Types.Frigate, 0.05f, 6f, 300, 2f, k.Resources.FRIGATE_1),
                Ship("Frigate 2", Enemy.Types.Frigate, 0.1f, 6f, 300, 2f, k.Resources.FRIGATE_2)
            };
            s.cruisers = new[] { Ship("Cruiser", Enemy.Types.Cruiser, 0.15f, 15f, 1000, 1.5f, k.Resources.CRUISER_1) };
            // From off-screen right into the screen, a stop there, then out to the left.
            s.fighterPatterns = new[]
            {
                Path("Fighter Path Straight", true, P(11f, 0f, 5f), P(4f, 0f, 4f, 1.5f, true), P(-12f, 6f)),
                Path("Fighter Path High", true, P(11f, 3.5f, 5f), P(3f, 2f, 4f, 1.5f, true), P(-12f, 3f))
            };
            s.frigatePatterns = new[]
            {
                Path("Frigate Path High", true, P(11f, 2.5f, 3f), P(5f, 2.5f, 2f, 2f, true), P(5f, 0f, 3f, 2f, true), P(-12f, -6f)),
                Path("Frigate Path Sweep", true, P(11f, -2.5f, 2f, 0f, false, true), P(2f, 0f, 2.5f), P(-12f, 5f))
            };
            s.cruisersPatterns = new[]
            {
                Path("Cruiser Path Center", true, P(12f, 0f, 2f), P(5f, 0f, 1.5f, 5f, true), P(-13f, -6f)),
                Path("Cruiser Path Top", true, P(12f, 2f, 2f), P(4f, 2f, 1.5f, 5f, true), P(-13f, 2f))
            };
            s.bosses = new[] { Skull(), Spinner(), Shamash(), Gate() };
            s.bossPath = Path("Boss Path", false, P(14f, 0f, 4f), P(6f, 0f));
        }

        static WavePoint P(float x, float y, float speed = 1f, float wait = 0f, bool attackWhileWaiting = false, bool attackWhileMoving = false)
        {
            return new WavePoint { position = new Vector3(x, y, 0f), speed = speed, waitTimer = wait, attackWhileWaiting = attackWhileWaiting, attackWhileMoving = attackWhileMoving };
        }

        static GameObject Path(string name, bool destroyOnFinish, params WavePoint[] points)
        {
            GameObject path = Build.Prefab(name);
            path.Add<WavePath>(p => { p.points = new List<WavePoint>(points); p.destroyOnFinish = destroyOnFinish; });
            return path;
        }

        static GameObject Ship(string name, Enemy.Types type, float unlock, float health, int score, float rate, string pattern)
        {
            GameObject ship = Hull(Build.Prefab(name), 0.5f, health, explosion);
            ship.Add<Enemy>(e => { e.type = type; e.unlockDifficulty = unlock; e.rateOfFire = rate; e.buildUpEffect = buildUp; e.shootingPattern = Build.Pattern(pattern); });
            ship.Add<Score>(c => c.score = score);
            Cannon(Build.Obj("Cannon", ship.transform).At(-0.6f, 0f), pattern);
            return ship;
        }

        /// <summary>A target of the player's shots: tag Enemy, a trigger, Health with its death effect, and an EnemyInfo bar.</summary>
        static GameObject Hull(GameObject go, float radius, float health, GameObject death)
        {
            go.tag = "Enemy";
            go.layer = k.Layers.ENEMY;
            go.Add<SpriteRenderer>();
            go.Add<CircleCollider2D>(c => { c.isTrigger = true; c.radius = radius; });
            go.Add<Health>(h => { h.health = health; h.effectsOnDeath = new List<GameObject> { death }; h.soundOnDeath = "Explosion"; });
            GameObject info = Build.UI("Info", go.transform).At(0f, radius + 0.3f);
            var bar = (RectTransform)Build.UI("Bar", info.transform).transform;
            bar.sizeDelta = new Vector2(100f, 43f);
            Text level = Build.Label("Level", info.transform, "1"), title = Build.Label("Name", info.transform, go.name);
            go.Add<EnemyInfo>(e => { e.bar = bar; e.lvl = level; e.name = title; });
            return go;
        }

        static BulletSourceScript Cannon(GameObject go, string pattern)
        {
            return go.Add<BulletSourceScript>(b => { b.bulletPrefab = enemyShot; b.xmlFile = Build.Pattern(pattern); });
        }

        /// <summary>A boss: its Enemy follows the entry path (first cannon's pattern), damage spots show as health falls.</summary>
        static GameObject BossBody(string name, float unlock, float health, string pattern)
        {
            GameObject boss = Hull(Build.Prefab(name), 1.2f, health, bigExplosion);
            boss.Add<Rigidbody2D>();
            boss.Add<Animator>();
            boss.Add<Enemy>(e => e.shootingPattern = Build.Pattern(pattern));
            boss.Add<Score>(c => c.score = 5000);
            var spots = new GameObject[3];
            for (int i = 0; i < spots.Length; i++)
            {
                spots[i] = Build.Obj("Damage Spot " + (i + 1), boss.transform).At(0.4f * i - 0.4f, 0.6f - 0.6f * i);
                spots[i].Add<SpriteRenderer>();
                spots[i].SetActive(false);
            }
            boss.Add<Boss>(b => { b.unlockDifficulty = unlock; b.damageSpots = spots; });
            return boss;
        }

        static GameObject Skull()
        {
            GameObject skull = BossBody("Skull", 0f, 150f, k.Resources.SKULL_1);
            BulletSourceScript eye = Cannon(Build.Obj("Eye Cannon", skull.transform).At(-1f, 0.4f), k.Resources.SKULL_1);
            BulletSourceScript head = Cannon(Build.Obj("Head Cannon", skull.transform).At(-0.6f, 1f), k.Resources.SKULL_2);
            BulletSourceScript jaw = Cannon(Build.Obj("Jaw Cannon", skull.transform).At(-0.8f, -0.8f), k.Resources.SKULL_3);
            skull.Add<Skull>(s =>
            {
                s.eyeCannon = eye;
                s.headCannon = head;
                s.jawCannon = jaw;
                s.skullAttack_1 = Build.Pattern(k.Resources.SKULL_1);
                s.skullAttack_2 = Build.Pattern(k.Resources.SKULL_2);
                s.skullAttack_3 = Build.Pattern(k.Resources.SKULL_3);
            });
            return skull;
        }

        static GameObject Spinner()
        {
            GameObject spinner = BossBody("Spinner", 0.1f, 150f, k.Resources.SPINNER_ATTACK_1);
            BulletSourceScript top = Cannon(Build.Obj("Cannon Top", spinner.transform).At(0f, 1f), k.Resources.SPINNER_ATTACK_1);
            BulletSourceScript bot = Cannon(Build.Obj("Cannon Bot", spinner.transform).At(0f, -1f), k.Resources.SPINNER_ATTACK_1);
            spinner.Add<Spinner>(s =>
            {
                s.cannonTop = top;
                s.cannonBot = bot;
                s.spinnerAttack_1 = Build.Pattern(k.Resources.SPINNER_ATTACK_1);
                s.spinnerTopDown = Build.Pattern(k.Resources.SPINNER_TOP_DOWN);
                s.spinnerFreeMovementTop = Build.Pattern(k.Resources.SPINNER_FREE_MOVEMENT_TOP);
                s.spinnerFreeMovementBot = Build.Pattern(k.Resources.SPINNER_FREE_MOVEMENT_BOT);
            });
            return spinner;
        }

        /// <summary>Shamash's Health stays invulnerable until its four armour parts are broken.</summary>
        static GameObject Shamash()
        {
            GameObject shamash = BossBody("Shamash", 0.2f, 100f, k.Resources.MDA_CIRCULAR_SUN);
            shamash.GetComponent<Health>().isInvulnerable = true;
            BulletSourceScript core = Cannon(Build.Obj("Core Cannon", shamash.transform).At(-0.5f, 0f), k.Resources.MDA_CIRCULAR_SUN);
            BulletSourceScript barrel = Cannon(Build.Obj("Barrel Cannon", shamash.transform).At(-1.4f, 0f), k.Resources.ORIGINAL_TWO_CROSS);
            var places = new[] { new Vector2(-1.8f, 0.5f), new Vector2(-1.8f, -0.5f), new Vector2(0f, 1.6f), new Vector2(0f, -1.6f) };
            var parts = new GameObject[places.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = Hull(Build.Obj("Armor " + (i + 1), shamash.transform).At(places[i].x, places[i].y), 0.55f, 20f, explosion);
                parts[i].Add<ShamashArmor>();
            }
            shamash.Add<Shamash>(s =>
            {
                s.coreCannon = core;
                s.barrelCannon = barrel;
                s.ShamashAttack_1 = Build.Pattern(k.Resources.MDA_CIRCULAR_SUN);
                s.ShamashAttack_2 = Build.Pattern(k.Resources.ORIGINAL_TWO_CROSS);
                s.armorParts = parts;
            });
            return shamash;
        }

        /// <summary>Gate: turrets, two reactors (turret enemies) whose loss drops the shield, and the core behind it.</summary>
        static GameObject Gate()
        {
            GameObject gate = BossBody("Gate", 0.3f, 100f, k.Resources.GATE_TURRET_TOP);
            BulletSourceScript top1 = Cannon(Build.Obj("Turret Top 1", gate.transform).At(-1.2f, 2.5f), k.Resources.GATE_TURRET_TOP);
            BulletSourceScript top2 = Cannon(Build.Obj("Turret Top 2", gate.transform).At(-0.6f, 2.8f), k.Resources.GATE_TURRET_TOP_2);
            BulletSourceScript bot1 = Cannon(Build.Obj("Turret Bot 1", gate.transform).At(-1.2f, -2.5f), k.Resources.GATE_TURRET_BOT);
            BulletSourceScript bot2 = Cannon(Build.Obj("Turret Bot 2", gate.transform).At(-0.6f, -2.8f), k.Resources.GATE_TURRET_BOT_2);
            GameObject reactorTop = Reactor(gate, "Reactor Top", 1.9f), reactorBot = Reactor(gate, "Reactor Bot", -1.9f);
            // The shield takes the shots meant for the core until both reactors are down.
            GameObject shield = Build.Obj("Shield", gate.transform, "Enemy").At(-1.6f, 0f);
            shield.Add<SpriteRenderer>();
            shield.Add<CircleCollider2D>(c => { c.isTrigger = true; c.radius = 1.5f; });
            shield.Add<Health>(h => h.isInvulnerable = true);
            GameObject core = Build.Obj("Turret Core", gate.transform).At(-0.6f, 0f);
            SpriteRenderer outline = core.Add<SpriteRenderer>(r => r.color = new Color(1f, 1f, 1f, 0f));
            BulletSourceScript coreCannon = Cannon(core, k.Resources.GATE_TURRET_CORE);
            gate.Add<Gate>(g =>
            {
                g.turretTop_1 = top1;
                g.turretTop_2 = top2;
                g.turretBot_1 = bot1;
                g.turretBot_2 = bot2;
                g.turretReactorTop = reactorTop.GetComponent<BulletSourceScript>();
                g.turretReactorBot = reactorBot.GetComponent<BulletSourceScript>();
                g.reactorTopHealth = reactorTop.GetComponent<Health>();
                g.reactorBotHealth = reactorBot.GetComponent<Health>();
                g.shield = shield;
                g.turretCoreOutline = outline;
                g.turretCore = coreCannon;
            });
            return gate;
        }

        static GameObject Reactor(GameObject gate, string name, float y)
        {
            GameObject reactor = Hull(Build.Obj(name, gate.transform).At(-0.2f, y), 0.6f, 25f, explosion);
            reactor.GetComponent<Health>().isInvulnerable = true;
            reactor.Add<Enemy>(e => { e.type = Enemy.Types.Turret; e.shootingPattern = Build.Pattern(k.Resources.GATE_REACTOR); });
            reactor.Add<Score>(c => c.score = 500);
            Cannon(reactor, k.Resources.GATE_REACTOR);
            return reactor;
        }

        /// <summary>A rotating obstacle that takes shots from both sides and leaves with the combat area.</summary>
        public static GameObject Rock(GameObject go, float radius, float health)
        {
            go.tag = "Obstacle";
            go.layer = k.Layers.OBSTACLES;
            go.Add<SpriteRenderer>();
            go.Add<Rigidbody2D>();
            go.Add<CircleCollider2D>(c => { c.isTrigger = true; c.radius = radius; });
            go.Add<Health>(h => { h.health = health; h.effectsOnDeath = new List<GameObject> { explosion }; });
            go.Add<Obstacle>(o => { o.rotation = true; o.rotationSpeed = 40f; });
            return go;
        }

        public static GameObject[] Asteroids()
        {
            return new[] { Rock(Build.Prefab("Asteroid Small"), 0.4f, 2f), Rock(Build.Prefab("Asteroid Big"), 0.8f, 6f) };
        }

        /// <summary>The rare weapon drop: staying on it fills the bar's five segments, then it hands over its weapon.</summary>
        public static DropableObject WeaponDrop()
        {
            GameObject drop = Build.Prefab("Weapon Drop");
            drop.Add<SpriteRenderer>();
            drop.Add<Animator>();
            drop.Add<Rigidbody2D>();
            drop.Add<BoxCollider2D>(c => c.isTrigger = true);
            CanvasGroup border = Build.UI("Border", drop.transform).Add<CanvasGroup>();
            GameObject bar = Build.UI("Bar", drop.transform);
            for (int i = 0; i < 5; i++) Build.UI("Segment " + (i + 1), bar.transform);
            return drop.Add<DropableObject>(d => { d.border = border; d.bar = (RectTransform)bar.transform; });
        }
    }
}
