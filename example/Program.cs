// The start: plays the engine's part. It starts the time server stand-in, registers the scenes
// (built in code), loads the main-menu scene as the engine loads the first scene, and runs frames
// until the application quits (or, with a number of seconds given, until that much time has run).
using System;
using UnityEngine;

namespace Example {
    public static class Program {
        public static int Main(string[] args) {
            Scenes.TimeUrl = StandIn.TimeServer.Start();
            Scenes.RegisterAll(withChecks: true);
            Host.LoadFirstScene(Scenes.Menu);
            if (Application.isQuitting)
                Console.WriteLine("The game's signature checks (Musicbeijing.Player2, Tongji.getPackageName) refused: " +
                    "the stand-in device's package name and signature are not the game's, so it quits at start.");
            float limit = args.Length > 0 ? float.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture) : float.MaxValue;
            for (float t = 0; t < limit && !Application.isQuitting; t += Host.FrameTime) Host.Step();
            PlayerPrefs.Save();
            Console.WriteLine(Application.isQuitting ? "The application quit." : "Stopped after " + limit + " s.");
            StandIn.TimeServer.Stop();
            return 0;
        }
    }
}
