// The base of every test: a fresh engine, a fresh folder for saved preferences, the scenes of the
// start registered without the signature-checking components (tests begin behind the checks).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests {
    public abstract class GameTest : IDisposable {
        protected readonly string prefsDir = Path.Combine(Path.GetTempPath(), "touchrunner-test-" + Guid.NewGuid().ToString("N"));

        protected GameTest() {
            Host.EchoLog = false;
            Host.Reset(prefsDir);
            Debug.log.Clear();
            StandIn.PluginStandIn.Reset();
            Scenes.TimeUrl = StandIn.TimeServer.Start();
            Scenes.RegisterAll(withChecks: false);
            Host.RegisterScene(Scenes.Menu, () => { Scenes.BuildMenu(false); BehindTheChecks(); });
        }

        /// <summary>What Tongji.Awake sets before its check, on a Tongji whose object is inactive, so its
        /// Awake (and the check in it) never runs; the plugin stand-in still answers to the name "Tongji".</summary>
        static void BehindTheChecks() {
            Tongji.instence = Kit.Obj("Tongji", null, null, null, false).AddComponent<Tongji>();
            using (var c = new AndroidJavaClass("com.zalvirio.xfaman.MainActivity"))
                Tongji._plugin = c.CallStatic<AndroidJavaObject>("getInstance");
        }

        public void Dispose() {
            Host.Reset(prefsDir);
            try { Directory.Delete(prefsDir, true); } catch (IOException) { }
        }

        /// <summary>Loads a scene as the engine does and runs its first frame.</summary>
        protected static void Load(string scene, params (string key, int value)[] prefs) {
            foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
            Host.LoadFirstScene(scene);
            Host.Step();
        }

        protected static GameObject Find(string path) {
            GameObject go = GameObject.Find(path);
            Assert.True(go != null, "no active object " + path);
            return go;
        }

        /// <summary>Clicks a UI button as a player does.</summary>
        protected static void Click(string path) {
            Find(path);
            UIHost.Click(path);
            Host.Step();
        }

        protected static string[] Errors() { return Debug.log.Where(l => l.StartsWith("Error")).ToArray(); }

        /// <summary>The coroutines the engine runs for components of type T: a chain that waits on a new copy of itself keeps growing.</summary>
        protected static int Running<T>() {
            var all = (System.Collections.IList)typeof(Host).Assembly.GetType("UnityEngine.Engine").GetField("coroutines", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            FieldInfo owner = typeof(Coroutine).GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance);
            return all.Cast<object>().Count(c => owner.GetValue(c) is T);
        }
    }
}
