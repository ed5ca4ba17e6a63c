// The host's part: the Space scene as code, creating its objects from the real classes and setting
// their Inspector fields as the scene file would; its prefabs are in SpacePrefabs.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    public static class SpaceScene
    {
        public static void Create()
        {
            // Prefabs.Weapons and SpacePrefabs.Pooled both fill this one list before it becomes
            // the Pools component's pooledPrefabs, so weapons and scene prefabs share one pool.
            var pooled = new List<GameObject>();
            GameObject[] weapons = Prefabs.Weapons(pooled);
            SpacePrefabs.Pooled(pooled);
            Pools pools = Build.Obj("Pools", null, "Pools").Add<Pools>(p => p.pooledPrefabs = pooled.ToArray());
            Build.Obj("Level Manager").Add<LevelManager>();
            Build.Obj("Difficulty").Add<Difficulty>();
            Build.Obj("EventSystem").Add<EventSystem>();
            Build.Obj("OST").Add<AudioSource>(a => a.clip = Build.Sound("Space Theme")).gameObject.Add<OST>();
            // The same bank is handed to the ship's WeaponManager and to Drop, so both read one
            // weapons array.
            WeaponsBank bank = Build.Obj("Weapons Bank").Add<WeaponsBank>(b => b.weapons = weapons);

            // The ship is built after the bank and the pools because its components are given
            // references to them.
            GameObject player = Player(bank, pools);
            // The rig follows the ship; the camera in it shakes about its own resting place.
            GameObject rig = Build.Obj("Camera Rig");
            rig.Add<BoxCollider2D>();
            // The rig's Camera_Control is given the ship's transform to follow.
            rig.Add<Camera_Control>(c => c.shipToTrack = player.transform);
            GameObject camera = Build.Camera();
            // With worldPositionStays set to false, the camera keeps its local placement inside
            // the rig instead of holding on to its world position.
            camera.transform.SetParent(rig.transform, false);
            camera.Add<PerlinShake>();
            // Each effect looks up its shader by name.
            camera.Add<SepiaToneEffect>(e => e.shader = Shader.Find("Hidden/Sepiatone Effect"));
            camera.Add<TwirlEffect>(e => e.shader = Shader.Find("Hidden/Twirl Effect"));
            camera.Add<VortexEffect>(e => e.shader = Shader.Find("Hidden/Vortex Effect"));
            // Shots and obstacles that leave it are removed; it covers the screen wherever the camera follows the ship.
            GameObject area = Build.Obj("Combat Area", null, "Combat Area");
            area.layer = k.Layers.COMBAT_AREA;
            // The trigger is 22 units wide and 15 high.
            area.Add<BoxCollider2D>(c => { c.isTrigger = true; c.size = new Vector2(22f, 15f); });

            // SpacePrefabs.Enemies is passed as the setup callback itself; it is not called here.
            Build.Obj("Enemy Spawner").Add<EnemySpawner>(SpacePrefabs.Enemies);
            // The drop shares the weapons bank with the ship.
            Build.Obj("Drop").Add<Drop>(d => { d.coin = SpacePrefabs.CoinPrefab; d.dropableObject = SpacePrefabs.WeaponDrop(); d.weaponsBank = bank; });
            // Both bonuses sit at the ship's starting x of -5, 2 units above and 2 below it.
            Bonus("Fireblast Bonus", Drop_Control.Drop_TYPES.Fireblast, 2f);
            Bonus("Plasma Spiral Bonus", Drop_Control.Drop_TYPES.Plasma_Spiral, -2f);
            Scenery();
            Interface();
        }

        /// <summary>The ship: immobile and invulnerable until the waves, its weapon spawned from the bank, defenders and drones by upgrade.</summary>
        static GameObject Player(WeaponsBank bank, Pools pools)
        {
            // The ship starts at (-5, 0), and the bonuses are placed relative to this spot.
            GameObject player = Build.Obj("Player", null, "Player").At(-5f, 0f);
            player.layer = k.Layers.PLAYER;
            player.Add<SpriteRenderer>();
            player.Add<Rigidbody2D>();
            player.Add<CircleCollider2D>(c => { c.isTrigger = true; c.radius = 0.4f; });
            player.Add<Animator>();
            player.Add<SpriteOutline>();
            player.Add<Controls>();
            // Five points of health; on death the big explosion prefab is used as its effect.
            player.Add<Health>(h => { h.health = 5f; h.effectsOnDeath = new List<GameObject> { SpacePrefabs.BigExplosion }; });
            player.Add<Player>();
            player.Add<PlayerParts>();
            player.Add<WeaponManager>(w => w.weaponsBank = bank);
            player.Add<Fireblast>(f => f.pools = pools);
            player.Add<Plasma_Spiral>(p => p.pools = pools);

            GameObject defenders = Build.Obj("Defenders", player.transform);
            GameObject drones = Build.Obj("Drones", player.transform);
            var ring = new GameObject[3];
            var swarm = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                // The three defenders are 120 degrees apart: i=1 gives 2.094 radians, which places
                // it at about (-0.4, 0.69) from the ship.
                float angle = i * 2f * Mathf.PI / 3f;
                ring[i] = Build.Obj("Defender " + (i + 1), defenders.transform, "Defender").At(0.8f * Mathf.Cos(angle), 0.8f * Mathf.Sin(angle));
                ring[i].Add<SpriteRenderer>();
                ring[i].Add<CircleCollider2D>(c => { c.isTrigger = true; c.radius = 0.15f; });
                ring[i].Add<Health>(h => h.health = 3f);
                // The orbit radius matches the 0.8 used for their starting places.
                ring[i].Add<Defender>(d => d.orbitRadius = 0.8f);
                // They start inactive, and DefendersController is the only holder of the array.
                ring[i].SetActive(false);
                // The drones line up behind the ship at x -0.3, with y of -0.5, 0 and 0.5.
                swarm[i] = Build.Obj("Drone " + (i + 1), drones.transform).At(-0.3f, 0.5f * i - 0.5f);
                swarm[i].Add<SpriteRenderer>();
                swarm[i].Add<Drone>(d => d.objectToOrbit = player.transform);
                swarm[i].SetActive(false);
            }
            defenders.Add<DefendersController>(c => c.defenders = ring);
            drones.Add<DronesController>(c => c.drones = swarm);
            return player;
        }

        /// <summary>A bonus the ship picks up by touching it, within the ship's reach above or below its start.</summary>
        static void Bonus(string name, Drop_Control.Drop_TYPES type, float y)
        {
            GameObject bonus = Build.Obj(name).At(-5f, y);
            bonus.Add<SpriteRenderer>();
            bonus.Add<Rigidbody2D>();
            bonus.Add<CircleCollider2D>(c => { c.isTrigger = true; c.radius = 0.3f; });
            bonus.Add<Drop_Control>(d => d.type = type);
        }

        static void Scenery()
        {
            GameObject background = Build.Obj("Background");
            var pictures = new GameObject[3];
            for (int i = 0; i < pictures.Length; i++)
            {
                // All three pictures share one place and start inactive; BackgroudControl holds
                // the array.
                pictures[i] = Build.Obj("Background " + (i + 1), background.transform).At(0f, 0f, 10f);
                pictures[i].layer = k.Layers.BACKGROUND;
                pictures[i].Add<SpriteRenderer>(r => r.sprite = Build.Sprite("Space " + (i + 1)));
                pictures[i].SetActive(false);
            }
            background.Add<BackgroudControl>(b => b.backgrounds = pictures);
            // The asteroid area stands at x 10.5, with scales from 0.5 to 1.5 and a spawn rate of
            // 4.
            Build.Obj("Asteroid Area").At(10.5f, 0f).Add<AsteroidAreaControl>(a => { a.asteroidArray = SpacePrefabs.Asteroids(); a.minScale = 0.5f; a.maxScale = 1.5f; a.spawnRate = 4f; });
            // The level area scrolls left at one unit a second, carrying its obstacles through the combat area.
            GameObject level = Build.Obj("Level Area");
            // The pace comes from width over time: -60 units in 60 seconds.
            level.Add<LevelArea>(l => { l.levelTime = 60f; l.levelWidth = -60f; });
            // As a child of the level area, the obstacle moves with it and starts at (14, 3.5).
            SpacePrefabs.Rock(Build.Obj("Obstacle", level.transform).At(14f, 3.5f), 0.6f, 1000f).Add<Spin>();
        }

        static void Interface()
        {
            GameObject canvas = Build.UI("Canvas", null);
            GameObject select = Build.UI("Control Select", canvas.transform);
            // Both buttons are children of the select object and are handed to FirstControlSelect.
            select.Add<FirstControlSelect>(f => { f.relative = Build.Button("Relative", select.transform); f.absolute = Build.Button("Absolute", select.transform); });
            GameObject cinema = Build.UI("Cinema Lines", canvas.transform);
            // The intro and the outro last 3 each, and CinemaLines receives both.
            UI_Intro intro = Build.UI("Intro", cinema.transform).Add<UI_Intro>(i => i.introLength = 3f);
            UI_Outro outro = Build.UI("Outro", cinema.transform).Add<UI_Outro>(o => o.outroLength = 3f);
            cinema.Add<CinemaLines>(c => { c.intro = intro; c.outro = outro; });
            // Build.Label returns a component, so its GameObject is taken in order to add more
            // components.
            GameObject note = Build.Label("Notification", canvas.transform).gameObject;
            note.Add<Animator>();
            note.Add<Notification_UI>();
            GameObject popup = Build.Label("Get Ready PopUp", canvas.transform, "GET READY").gameObject;
            popup.Add<Animator>(a => a.clip = Build.Clip(2f, 2f, "DestroyMe"));
            popup.Add<PopUp_Behavior>();
        }
    }
}
