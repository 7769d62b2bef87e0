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
            var course = GameObject.FindWithTag("win").transform.parent;
            o.WriteLine(string.Join(",", course.Cast<Transform>().Select(t => t.gameObject.name + ":" + t.position.x + ":" + t.gameObject.activeSelf)));
            o.WriteLine("cam " + GameObject.Find("Camera/Main Camera").transform.position);
            PlayerPrefs.SetInt("levleguanka", 1);
            SceneManager.LoadScene("Level-1");
            Host.Step(2);
            var m = Menuzhengchang.instece; var p = m.player[0];
            UIHost.Click("Canvas/startBtn"); Host.Step();
            for (int i = 0; i < 60*12; i++) { Host.Step(); if (p.m_state == Runner.State.IDLE && p.transform.position.x > 10) break; }
            o.WriteLine("stopped " + p.transform.position);
            Host.Run(0.6f);
            UIHost.Click("Canvas/startBtnJUMP"); Host.Step();
            for (int i = 0; i < 80; i++) { Host.Step(); if (i % 5 == 0) o.WriteLine(p.transform.position + " " + p.m_state + " " + p.enabled); }
            foreach (var l in Debug.log.Where(l => l.StartsWith("Error"))) o.WriteLine(l);
        }
    }
}
