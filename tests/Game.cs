using System;
using System.IO;
using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Loads the player's scenes and drives them with the player's commands, capturing what they print.</summary>
    static class Game
    {
        /// <summary>A fresh engine with the scene loaded; returns what its first frame printed.</summary>
        public static string Start(string scene = "MainScene", bool online = false) => Capture(() =>
        {
            EngineHost.Reset();
            Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            Scenes.Register();
            SceneManager.LoadSceneAsync(scene);
            EngineHost.Frame();
        });

        public static string Run(params string[] commands) => Capture(() =>
        {
            foreach (var c in commands) Commands.Run(c);
        });

        public static string Capture(Action action)
        {
            var old = Console.Out;
            var sw = new StringWriter();
            Console.SetOut(sw);
            try { action(); }
            finally { Console.SetOut(old); }
            return sw.ToString();
        }

        public static GameObject Find(string name) => Commands.Find(name);
        public static T Get<T>(string name) => Find(name).GetComponent<T>();
        public static string ParentOf(string name) => Find(name).transform.parent?.name;
        public static bool On(string name) => Find(name).activeSelf;

        /// <summary>Counts, each frame from the next on, whether a condition holds: it sees what happens inside a command.</summary>
        public static Probe Watch(Func<bool> check)
        {
            var p = new GameObject("Probe").AddComponent<Probe>();
            p.check = check;
            return p;
        }
    }

    class Probe : MonoBehaviour
    {
        public Func<bool> check;
        public int yes, no;
        void LateUpdate() { if (check()) yes++; else no++; }
    }
}
