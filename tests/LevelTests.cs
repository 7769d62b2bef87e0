using System;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Xunit.Abstractions;

namespace Tests {
    public class LevelTests : GameTest {
        readonly ITestOutputHelper o;
        public LevelTests(ITestOutputHelper o) { this.o = o; }

        static void Enter(int level, params (string key, int value)[] prefs) {
            Load(Scenes.Menu, prefs);
            PlayerPrefs.SetInt("levleguanka", level);
            SceneManager.LoadScene("Level-1");
            Host.Step(2);
        }

        [Fact]
        public void Scratch() {
            Enter(2);
            foreach (var l in Debug.log) o.WriteLine(l);
            Debug.log.Clear();
            Click("Canvas/startBtn");
            Host.Run(5);
            var p = Find("Player");
            o.WriteLine("x " + p.transform.position + " state " + p.GetComponent<Runner>().m_state);
            Host.Run(1.5f);
            o.WriteLine("x " + p.transform.position + " state " + p.GetComponent<Runner>().m_state + " ts " + Time.timeScale);
                        var spike = GameObject.Find("Levle2(Clone)/ci");
            o.WriteLine("spike " + (spike == null ? "null" : spike.transform.position + " " + spike.tag + " " + spike.activeInHierarchy));
            o.WriteLine("flags " + p.GetComponent<CharacterController>().collisionFlags);
            Host.Run(8);
            o.WriteLine("x " + p.transform.position + " state " + p.GetComponent<Runner>().m_state + " ts " + Time.timeScale + " en " + p.GetComponent<Runner>().enabled + " shibai " + GameObject.Find("Canvas/shibaiUI") + " " + PlayerPrefs.GetFloat("xzzuobiao"));
            foreach (var l in Debug.log) o.WriteLine(l);
        }
    }
}
