using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Example;
using Xunit;
using Xunit.Abstractions;

namespace Tests {
    public class GymScratch : GameTest {
        readonly ITestOutputHelper o;
        public GymScratch(ITestOutputHelper o) { this.o = o; }
        static void Survivors() {
            Host.Build(() => {
                GameObject a = new GameObject("audios"); a.tag = "audios";
                AudioSource src = a.AddComponent<AudioSource>();
                a.AddComponent<Audioyinyue>();
                var ay = a.GetComponent<Audioyinyue>();
                ay.Audioss = src;
                foreach (var f in typeof(Audioyinyue).GetFields()) if (f.FieldType == typeof(AudioClip)) f.SetValue(ay, new AudioClip(f.Name, 0.3f));
                new GameObject("TestTime").AddComponent<TestTime>();
            });
            Host.Step();
            UnityEngine.Object.DontDestroyOnLoad(Audioyinyue.instence.gameObject);
        }
        void Dump() { foreach (var l in Debug.log) o.WriteLine(l); }
        [Fact]
        public void Jinbi() {
            PlayerPrefs.SetInt("cishu", 3);
            Survivors();
            Host.LoadFirstScene("JINBI"); Host.Step();
            o.WriteLine("stage " + PlayerPrefs.GetInt("jinbilevel"));
            Host.Run(1);
            Click("Canvas/kaishi");
            var p = GameObject.Find("Player");
            for (int i = 0; i < 700; i++) {
                Host.Step();
                if (p.transform.position.x > 13 && p.transform.position.x < 14 ) { Host.TouchDown(new Vector2(600, 300)); Host.Step(); Host.TouchUp(); }
                if (p.transform.position.x > 29 && p.transform.position.x < 30 ) { Host.TouchDown(new Vector2(600, 300)); Host.Step(); Host.TouchUp(); }
                if (i % 20 == 0) o.WriteLine(Time.time + " " + p.transform.position + " coins " + PlayerPrefs.GetInt("jinbishu") + " " + GameObject.Find("Canvas/jindu/julis").GetComponent<Text>().text);
            }
            o.WriteLine("chenggong " + GameObject.Find("Canvas/chenggongUI"));
            Click("Canvas/chenggongUI/lingqu");
            Host.Run(8);
            o.WriteLine("coins " + PlayerPrefs.GetInt("jinbishu") + " " + GameObject.Find("Canvas/shibaiUI/bencijinbi").GetComponent<Text>().text + " " + GameObject.Find("Canvas/shibaiUI/jindushu").GetComponent<Text>().text);
            o.WriteLine("zhumen " + GameObject.Find("Canvas/shibaiUI/zhumen/cishucu"));
            Click("Canvas/shibaiUI/zhumen/cishucu/fanhui");
            Host.Run(1);
            o.WriteLine("scene " + SceneManager.GetActiveScene().name + " " + PlayerPrefs.GetInt("isexittili"));
            Dump();
        }
        [Fact]
        public void Tili() {
            PlayerPrefs.SetInt("cishu", 3); PlayerPrefs.SetInt("MAX_FUEL", 5); PlayerPrefs.SetInt("leijixin", 99);
            Survivors();
            Host.LoadFirstScene("TILI"); Host.Step();
            Host.Run(1);
            o.WriteLine("ts " + Time.timeScale + " " + GameObject.Find("Canvas/tiaozhanUI/tiaozhancishu").GetComponent<Text>().text + " | " + GameObject.Find("Canvas/xin/xinshu").GetComponent<Text>().text+ " | " + GameObject.Find("Canvas/tilishangxian").GetComponent<Text>().text);
            Click("Canvas/tiaozhanUI/cishucu/kaishi");
            var p = GameObject.Find("Player");
            Host.TouchDown(new Vector2(100, 300)); Host.Run(0.3f); Host.TouchUp(); Host.Step();
            o.WriteLine(p.transform.position + " " + GameObject.Find("Canvas/xin/xinshu").GetComponent<Text>().text);
            Host.TouchDown(new Vector2(1000, 300)); Host.Run(0.65f); Host.TouchUp(); Host.Step();
            o.WriteLine(p.transform.position + " " + GameObject.Find("Canvas/xin/xinshu").GetComponent<Text>().text + " max " + PlayerPrefs.GetInt("MAX_FUEL") + " fuel " + TestTime.instence.Fuel+ " cishu " + PlayerPrefs.GetInt("cishu"));
            for (int i = 0; i < 20; i++) { Host.Run(0.5f); o.WriteLine(Time.time + " " + SceneManager.GetActiveScene().name + " " + (p ? p.transform.position.ToString() : "gone")); }
            Dump();
        }
        [Fact]
        public void Jump() {
            Survivors();
            Host.LoadFirstScene("JUMP"); Host.Step();
            Host.Run(0.5f);
            var p = GameObject.Find("Player");
            var b = GameObject.Find("Canvas/xuli");
            Host.MouseDown(new Vector3(1000, 100, 0)); UIHost.PointerDown(b);
            for (int i = 0; i < 8; i++) { Host.Run(0.5f); o.WriteLine(p.transform.position + " " + GameObject.Find("Canvas/jindutiao/jindushu").GetComponent<Text>().text); }
            Host.MouseUp(); UIHost.PointerUp(b); UIHost.PointerClick(b);
            for (int i = 0; i < 8; i++) { Host.Run(0.3f); o.WriteLine(p.transform.position + " " + GameObject.Find("Canvas/jindutiao/jindushu").GetComponent<Text>().text); }
            Host.MouseDown(new Vector3(1000, 100, 0)); UIHost.PointerDown(b);
            Host.Step(2); o.WriteLine(p.transform.position + " " + GameObject.Find("Canvas/jindutiao/jindushu").GetComponent<Text>().text);
            Dump();
        }
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void JinbiFail(bool overPit) {
            PlayerPrefs.SetInt("cishu", 1);
            Survivors();
            Host.LoadFirstScene("JINBI"); Host.Step();
            Click("Canvas/kaishi");
            var p = GameObject.Find("Player");
            for (int i = 0; i < 900; i++) {
                Host.Step();
                if (overPit && p.transform.position.x > 13 && p.transform.position.x < 14 ) { Host.TouchDown(new Vector2(600, 300)); Host.Step(); Host.TouchUp(); }
                if (i % 30 == 0) o.WriteLine(Time.time + " ts " + Time.timeScale+ " " + p.transform.position + " coins " + PlayerPrefs.GetInt("jinbishu") + " " + GameObject.Find("Canvas/jindu/julis").GetComponent<Text>().text + " shibai " + GameObject.Find("Canvas/shibaiUI") + " runner " + GameObject.Find("Player/Runner") + " zhumen " +  GameObject.Find("Canvas/shibaiUI/zhumen/cishubuzu")+ GameObject.Find("Canvas/shibaiUI/zhumen/cishucu"));
            }
            o.WriteLine(GameObject.Find("Canvas/shibaiUI/cishu").GetComponent<Text>().text + " " + GameObject.Find("Canvas/shibaiUI/jindushu").GetComponent<Text>().text + " " + GameObject.Find("Canvas/shibaiUI/gaizhang").GetComponent<Image>().sprite);
            Dump();
        }
    }
}