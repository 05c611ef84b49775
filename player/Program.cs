using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
    /// <summary>The Unity player's part: loads the start scene, runs a frame, then runs stdin's commands.</summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (Array.IndexOf(args, "--online") >= 0)
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Scenes.Register();
            SceneManager.LoadSceneAsync("StartScene");
            EngineHost.Frame();
            string line;
            while ((line = Console.ReadLine()) != null) Commands.Run(line);
        }
    }
}
