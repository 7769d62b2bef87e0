using System;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Xunit.Abstractions;

namespace Tests {
    public class LevelScratch : GameTest {
        readonly ITestOutputHelper o;
        public LevelScratch(ITestOutputHelper o) { this.o = o; }
        [Fact]
        public void S1() {
            Load(Scenes.Menu);
            PlayerPrefs.SetInt("levleguanka", 8);
            SceneManager.LoadScene("Level-1");
            Host.Step(2);
            var sp = GameObject.Find("jiazai").transform;
            for (int i = 0; i < 200; i++) { Host.Step(); if (i % 10 == 0) o.WriteLine(i + ": " + string.Join(",", sp.Cast<Transform>().Select(t => t.gameObject.name + t.position))); }
            foreach (var l in Debug.log.Where(l => l.StartsWith("Error"))) o.WriteLine(l);
        }
    }
}
