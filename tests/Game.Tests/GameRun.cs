using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Starts a scene as example/ does, with PlayerPrefs in a fresh file holding the given
    /// "key\tvalue" lines, and keeps what the game logs.
    /// </summary>
    public sealed class GameRun : IDisposable
    {
        readonly StringWriter log = new StringWriter();
        readonly TextWriter console = Console.Out;
        public readonly string PrefsPath = Path.GetTempFileName();

        public GameRun(string scene, params string[] prefs)
        {
            File.WriteAllLines(PrefsPath, prefs);
            Environment.SetEnvironmentVariable("GAME_PREFS", PrefsPath);
            Environment.SetEnvironmentVariable("GAME_SEED", "1");
            Console.SetOut(log);
            Start(scene);
        }

        /// <summary>Starts the game again on the same PlayerPrefs, as a new run of the app.</summary>
        public void Start(string scene) { Example.Program.Start(scene); }
        public void Run(float seconds) { Host.Run(seconds); }
        public void Device(params string[] lines) { foreach (string line in lines) Example.Device.Add(line); }
        public string Log { get { return log.ToString(); } }
        public static GameObject Find(string name) { return GameObject.Find(name); }
        public static Transform[] Children(Transform parent) { return Enumerable.Range(0, parent.childCount).Select(parent.GetChild).ToArray(); }

        public void Dispose()
        {
            Console.SetOut(console);
            Environment.SetEnvironmentVariable("GAME_PROMO_URL", null);
            File.Delete(PrefsPath);
        }
    }
}
