// The host's part of the game: registers the three scenes of k.Scenes as code, loads one and runs the
// player loop for the given seconds of game time, with the device's input read from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string scene = args.Length > 0 ? args[0] : k.Scenes.SCENE___SPLASH;
            float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 60f;
            Start(scene);
            if (Console.IsInputRedirected) Device.Read(Console.In);
            Host.Run(seconds);
        }

        /// <summary>Applies the settings, registers the scenes and loads the first one.</summary>
        public static void Start(string scene)
        {
            Host.Reset();
            Device.Clear();
            Settings.Apply();
            Register(k.Scenes.SCENE___SPLASH, 0, Scenes.Splash);
            Register(k.Scenes.SCENE___MENU, 1, Scenes.Menu);
            Register(k.Scenes.SCENE___SPACE, 2, SpaceScene.Create);
            Trace.Follow();
            Host.LoadScene(scene);
        }

        static void Register(string name, int index, Action build)
        {
            Host.RegisterScene(name, index, () => { Debug.Log("Scene loaded: " + name); build(); });
        }
    }

    /// <summary>Prints what the level does, so that a run can be followed from its output.</summary>
    static class Trace
    {
        static bool following;

        static Vector3 shipWas, shipShown;

        public static void Follow()
        {
            Host.BeforeFrame += ShowShip;
            if (following) return;
            following = true;
            LevelEvents.OnStateUpdate += state => Debug.Log("Level state: " + state);
            LevelEvents.OnLevelFinish += won => Debug.Log(won ? "Level won" : "Level lost");
            LevelEvents.OnEnemySpawn += () => Debug.Log(LevelEvents.RequestState() == Level.LevelStates.boss ? "Boss spawned: " + Array.Find(GameObject.FindGameObjectsWithTag("Enemy"), e => e.GetComponent<Boss>() != null).name : "Enemy spawned");
            LevelEvents.OnCoinPickUp += coins => Debug.Log("Coin picked up");
            EventManager.OnObjectDestoyedByPlayer += (obj, byPlayer) => Debug.Log(obj.name + (byPlayer ? " destroyed by the player" : " left the game"));
            EventManager.OnScoreUpdate += score => Debug.Log("Score +" + score);
            EventManager.OnDropPickupEvent += type => Debug.Log("Bonus picked up: " + type);
        }

        // Where the ship comes to rest after it moved.
        static void ShowShip(float time)
        {
            GameObject ship = GameObject.FindGameObjectWithTag("Player");
            if (ship == null) return;
            Vector3 now = ship.transform.position;
            if (now == shipWas && now != shipShown) Debug.Log("Ship at " + (shipShown = now));
            shipWas = now;
        }
    }

    /// <summary>What a run points at this machine, from the environment.</summary>
    public static class Settings
    {
        /// <summary>GAME_PROMO_URL: when set, AdMobCacheHere uses the promo XML at that URL.</summary>
        public static string PromoUrl;

        public static void Apply()
        {
            Host.PrefsPath = Environment.GetEnvironmentVariable("GAME_PREFS") ?? "PlayerPrefs.txt";
            Application.bundleIdentifier = Environment.GetEnvironmentVariable("GAME_BUNDLE_ID") ?? "com.example.shooter";
            PromoUrl = Environment.GetEnvironmentVariable("GAME_PROMO_URL");
            string seed = Environment.GetEnvironmentVariable("GAME_SEED");
            if (seed != null) UnityEngine.Random.InitState(int.Parse(seed, CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// The device: lines "&lt;seconds&gt; click &lt;object name&gt;", "&lt;seconds&gt; axis Horizontal|Vertical &lt;value&gt;",
    /// "&lt;seconds&gt; touch &lt;x&gt; &lt;y&gt;", "&lt;seconds&gt; touch off", "&lt;seconds&gt; tilt &lt;x&gt;", applied when game time reaches them.
    /// </summary>
    public static class Device
    {
        static readonly List<KeyValuePair<float, string[]>> pending = new List<KeyValuePair<float, string[]>>();

        public static void Read(System.IO.TextReader input)
        {
            string line;
            while ((line = input.ReadLine()) != null) Add(line);
        }

        public static void Clear()
        {
            pending.Clear();
            Host.BeforeFrame += Apply;
        }

        public static void Add(string line)
        {
            string[] parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2) return;
            pending.Add(new KeyValuePair<float, string[]>(float.Parse(parts[0], CultureInfo.InvariantCulture), parts));
        }

        static void Apply(float time)
        {
            foreach (KeyValuePair<float, string[]> entry in pending.ToArray())
            {
                if (entry.Key > time + 1e-4f) continue;
                pending.Remove(entry);
                Debug.Log("Device: " + string.Join(" ", entry.Value, 1, entry.Value.Length - 1));
                Do(entry.Value);
            }
        }

        static void Do(string[] parts)
        {
            string rest = parts.Length > 2 ? parts[2] : string.Empty;
            string[] values = rest.Split(' ');
            switch (parts[1])
            {
                case "click":
                    GameObject target = GameObject.Find(rest);
                    if (target == null) Debug.LogWarning("No active object named " + rest + " to click");
                    else ExecuteEvents.Execute(target, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
                    break;
                case "axis":
                    Input.SetAxis(values[0], Number(values[1]));
                    break;
                case "touch":
                    if (values[0] == "off") Input.ReleaseTouch();
                    else Input.SetTouch(new Vector2(Number(values[0]), Number(values[1])));
                    break;
                case "tilt":
                    Input.acceleration = new Vector3(Number(values[0]), 0f, 0f);
                    break;
            }
        }

        static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
    }
}
