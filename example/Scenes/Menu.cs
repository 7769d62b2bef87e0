// Scene builder of the main menu "Menu" (see Scenes.cs), build index 0. Sound (the "music" and
// "audios" sources), the lives timer (TestTime), the sound player (Audioyinyue) and, with the
// checks, the music's and the plugin's signature checks (Musicbeijing, Tongji); the daily reset
// (Wangluoshijian), the iOS purchase plugin (IOSIAP), the chat of the two brothers (DuihuaDaima),
// the level map the view moves over, and "Canvas" with the menu (Zhujiemian), the shop
// (ShopController), the level map control (UIlevelkongzhi) and the screens of jiemianUI: main,
// settings, gym, shop and level select (the level table).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Example {
    public static partial class Scenes {
        /// <summary>Levels in the level table, as many as Level-1's GameControlleres.Levels; the last
        /// MenuExtraLevels (from 31, the two-runner levels) show once "jialevle" is 1.</summary>
        public const int MenuLevels = 40, MenuExtraLevels = 10;
        /// <summary>The game's Android package, the value its signature checks compare with.</summary>
        const string MenuPackage = "com.zalvirio.xfaman";

        public static void BuildMenu(bool withChecks) {
            // Sound, lives and plugins first: the texts' Awake reads TestTime's fonts.
            // The sound objects and the lives timer live on (DontDestroyOnLoad): they are found again when the menu is entered again.
            if (GameObject.FindWithTag("music") == null) {
                GameObject music = Kit.Obj("music", null, null, "music");
                AudioSource musicSource = music.Add<AudioSource>(s => { s.clip = new AudioClip("beijing", 120); s.loop = true; });
                // The game's signature hash is not in the scripts: o2 stays empty.
                if (withChecks) music.Add<Musicbeijing>(m => { m.music = musicSource; m.o1 = MenuPackage; m.o2 = ""; });
            }
            if (GameObject.FindWithTag("audios") == null) {
                GameObject audios = Kit.Obj("audios", null, null, "audios");
                AudioSource sfx = audios.Add<AudioSource>();
                audios.Add<Audioyinyue>(a => {
                    a.Audioss = sfx;
                    foreach (var f in typeof(Audioyinyue).GetFields())
                        if (f.FieldType == typeof(AudioClip)) f.SetValue(a, new AudioClip(f.Name, 0.3f));
                });
            }
            if (Object.FindObjectOfType<TestTime>() == null) Kit.Obj("TestTime").Add<TestTime>(t => { t.zhfont = new Font("zh"); t.enfont = new Font("en"); t.enfont2 = new Font("en2"); });
            if (withChecks) Kit.Obj("Tongji").Add<Tongji>(t => { t.o1 = MenuPackage; t.o2 = ""; });
            Kit.Obj("Wangluoshijian").Add<Wangluoshijian>(w => w.timeURL = TimeUrl);
            IOSIAP iap = Kit.Obj("IOSIAP").Add<IOSIAP>();
            Kit.Obj("Main Camera", Kit.Obj("Camera", null, new Vector3(0, 1, -10)).transform, Vector3.zero, "MainCamera").Add<Camera>();

            // The brother on the main screen and the little brother.
            GameObject aman = Kit.Obj("aman", null, new Vector3(-3, 0, 0));
            Animation didiAnim = Kit.Obj("xiaodi", aman.transform, new Vector3(2, 0, 0)).Add<Animation>();
            AnimationClip idle = new AnimationClip("idle", 1), didi = new AnimationClip("didi", 1);
            didiAnim.AddClip(idle, "idle");
            didiAnim.AddClip(didi, "didi");

            // The level map: a marker per level for the brother, one per level from 31 for the little
            // brother, the two figures and the map's camera.
            GameObject map = Kit.Obj("LevelMap", null, new Vector3(0, 100, 0), null, false);
            Transform gegedian = Kit.Obj("gegedian", map.transform).transform;
            Transform dididian = Kit.Obj("dididian", map.transform).transform;
            for (int i = 1; i <= MenuLevels; i++) Kit.Obj("" + i, gegedian, new Vector3(4 * i, 0, 0));
            for (int i = MenuLevels - MenuExtraLevels + 1; i <= MenuLevels; i++) Kit.Obj("" + i, dididian, new Vector3(4 * i, -1, 0));
            GameObject gege = Kit.Obj("gege", null, new Vector3(4, 100, 0), null, false);
            GameObject didiFigure = Kit.Obj("didi", null, new Vector3(4, 99, 0), null, false);
            GameObject mapCam = Kit.Obj("LevelCamera", null, new Vector3(0, 101, -10), null, false);
            mapCam.Add<Camera>();

            GameObject canvasGo = Kit.UI("Canvas", null);
            canvasGo.Add<Canvas>();
            Transform canvas = canvasGo.transform;
            Zhujiemian z = canvasGo.Add<Zhujiemian>();
            ShopController shop = canvasGo.Add<ShopController>();
            canvasGo.Add<UIlevelkongzhi>(u => {
                u.cam = mapCam; u.gege = gege.transform; u.didi = didiFigure.transform;
                u.gegedian = gegedian; u.dididian = dididian;
                u.gegepos = new List<Transform>();
                u.didipos = new List<Transform>();
            });
            Xianshi lives = canvasGo.Add<Xianshi>();
            z.aman = aman;
            z.amanpos = Kit.Obj("amanpos", null, aman.transform.position).transform;
            z.amanout = Kit.Obj("amanout", null, new Vector3(-15, 0, 0)).transform;
            z.playerui1 = gege; z.playerui2 = didiFigure; z.uilevel = map; z.canmasd = mapCam;

            // Main screen.
            GameObject main = MenuScreen("Main", canvas, true, "zhujiemian", "zhujiemianOUT");
            Transform m = main.transform;
            // Their chat bubbles, shown only with the main screen.
            DuihuaDaima chat = Kit.Obj("Duihua", m, new Vector3(-3, 3, 0)).Add<DuihuaDaima>(d => { d.playerdidi = didiAnim; d.idle = idle; d.didi = didi; });
            chat.duihua1 = MenuBubble(chat.transform, "qipao1", "duihuachu", "duihua", out chat.neirong1, out chat.neirongen1);
            chat.duihua2 = MenuBubble(chat.transform, "qipao2", "duihua2chu", "duihua2", out chat.neirong2, out chat.neirongen2);
            z.duihuadaima = chat;
            z.jinbitex = Kit.Text("jinbi", m);
            z.jinbitex.gameObject.Add<Zitizhuanh>();
            z.tiaozhancishu = Kit.Text("tiaozhan", m);
            lives.ranliao = Kit.Text("tili", m);
            lives.daojishi = Kit.Text("daojishi", m);
            Button start = Kit.Button("Kaishi", m, z.OpenLevelUi);
            Kit.Text("Text", start.transform).gameObject.Add<YuanText>(y => y.texKey = "STARTGAME");
            start.gameObject.Add<Dianjzibianse>();
            Kit.Button("Shezhi", m, z.SettingOn);
            Kit.Button("Jianshen", m, z.JianshenStart);
            Kit.Button("Shangdian", m, z.OpenShop);
            Kit.Button("Book", m, z.OpenBook);
            Kit.Button("Tuichu", m, z.TuichuGma);
            Image logo = Kit.Image("logo", m);
            logo.gameObject.Add<Biaotilogo>(b => {
                b.logo = logo; b.zhlogo = new Sprite { name = "logo_zh" }; b.enlogo = new Sprite { name = "logo_en" };
                b.guang = Kit.UI("guang", logo.transform);
                b.logostartpos = Kit.UI("guangstart", logo.transform, new Vector3(-100, 0, 0)).transform;
                b.logoenpos = Kit.UI("guangend", logo.transform, new Vector3(100, 0, 0)).transform;
            });

            // Settings screen; its language panel slides in over a dim background.
            GameObject set = MenuScreen("Settings", canvas, false, "shezhiIN", "shezhi");
            Transform s = set.transform;
            z.musicon = Kit.Button("musicon", s, z.MusicConOff).gameObject;
            z.musicoff = Kit.Button("musicoff", s, z.MusicConOn).gameObject;
            z.audioon = Kit.Button("audioon", s, z.AudioConOff).gameObject;
            z.audiooff = Kit.Button("audiooff", s, z.AudioConOn).gameObject;
            z.shengyes = Kit.Button("shengyes", s, z.ShengdianYes).gameObject;
            z.shengno = Kit.Button("shengno", s, z.ShengdianNo, false).gameObject;
            Kit.Button("Yuyan", s, z.ShezhiBtn);
            Kit.Button("Fanhui", s, z.SettingOff);
            z.beijing = Kit.UI("yuyanbeijing", s, null, false);
            GameObject yuyan = Kit.UI("yuyan", s);
            z.shezhgui = Kit.Animator(yuyan, "shezhisOUT", "shezhisIN");
            Settings sets = z.sets = yuyan.Add<Settings>();
            sets.zhongwenxuan = Kit.UI("xuan", Kit.Button("Zhongwen", yuyan.transform, sets.Zhongwen).transform);
            sets.yingwenxuan = Kit.UI("xuan", Kit.Button("Yingwen", yuyan.transform, sets.Yingwen).transform);
            Kit.Button("Guanbi", yuyan.transform, z.Tuichushezhi);

            // Gym screen.
            GameObject gym = MenuScreen("Gym", canvas, false, "jianshenIN", "jianshen");
            Kit.Button("TILI", gym.transform, z.Tilijianshen);
            Kit.Button("JUMP", gym.transform, z.Jumpjianshenfang);
            Kit.Button("JINBI", gym.transform, z.Jinbishenfang);
            Kit.Button("Fanhui", gym.transform, z.JianshenClose);

            // Shop screen: offers, the gift pack, the confirm dialog and its panels.
            GameObject shopUi = MenuScreen("Shop", canvas, false, "shopIN", "shop");
            Transform p = shopUi.transform;
            z.jinbitex2 = Kit.Text("jinbi", p);
            z.shopvaule = Kit.UI("huadong", p).AddComponent<Scrollbar>();
            shop.tiaozhanTex = Kit.Text("tiaozhan", p);
            shop.tilixianshi = Kit.Text("tili", p);
            shop.xinshangxian = Kit.Text("shangxian", p);
            string[] offers = { "fuhuo", "cishu", "jinbi01", "jinbi02", "jinbi03", "tiaoyue" };
            for (int i = 0; i < offers.Length; i++) { int id = i; Kit.Button(offers[i], p, () => shop.GoumaiBtn(id)); }
            Kit.Button("ios", p, () => iap.BuyProductClick(MenuPackage + ".product001"));
            shop.libaoBtn = Kit.Button("libao", p, shop.OpenLibaoBtn).gameObject;
            Kit.Button("Fanhui", p, z.CloseShop);
            shop.libaoUI = Kit.UI("libaoUI", p, null, false);
            Kit.Button("Goumai", shop.libaoUI.transform, shop.GouamiLibaoBtn);
            Kit.Button("Guanbi", shop.libaoUI.transform, shop.CloseLibaoUI);
            shop.duihuak = Kit.UI("duihuak", p, null, false);
            Transform d = shop.duihuak.transform;
            shop.biaoti = Kit.Text("biaoti", d);
            shop.goumaineirong = Kit.Text("neirong", d);
            shop.tiaozhan = Kit.Text("cishu", d);
            Kit.Button("Yes", d, shop.Yesgoumai);
            Kit.Button("No", d, shop.Nogoumai);
            shop.tuaizhanUI = Kit.UI("tiaozhanUI", p, null, false);
            Kit.Button("Guanbi", shop.tuaizhanUI.transform, shop.TiaozhanGuanbi);
            shop.JinbibuzuUI = Kit.UI("buzuUI", p, null, false);
            shop.jinbibzuUITEX = Kit.Text("Text", shop.JinbibuzuUI.transform);
            Kit.Button("Guanbi", shop.JinbibuzuUI.transform, shop.Guanbibuzujinbi);
            shop.waitUI = Kit.UI("waitUI", p, null, false);
            shop.waitUI.Add<Waitdaima>(w => w.xianshi = Kit.Text("Text", shop.waitUI.transform));

            // Level select: the level table (a button per level, pages of ten) and the start.
            GameObject levels = MenuScreen("Levels", canvas, false, "LevelUIIN", "LevelUIOUT");
            GameObject table = Kit.UI("Table", levels.transform);
            Transform content = Kit.UI("content", table.transform).transform;
            var buttons = new GameObject[MenuLevels];
            for (int i = 0; i < MenuLevels; i++) {
                buttons[i] = Kit.Button("Level-" + (i + 1), content, null).gameObject;
                buttons[i].Add<TableShape>();
            }
            table.Add<ShapesTable>(t => { t.shapesManager = buttons; t.jialevel = MenuExtraLevels; });
            var pointers = new GameObject[MenuLevels / 10];
            for (int i = 0; i < pointers.Length; i++) pointers[i] = Kit.UI("dian" + (i + 1), table.transform, null, i == 0);
            table.Add<ScrollSlider>(c => { c.content = content; c.pointers = pointers; });
            Kit.Button("Kaishi", levels.transform, z.StartGame);
            Kit.Button("Fanhui", levels.transform, z.CloseLevelUI);

            z.jiemianUI = new[] { main, set, gym, shopUi, levels };
            z.guodu = Kit.Image("guodu", canvas, false);
        }

        /// <summary>A screen of jiemianUI: its Animator plays its in and out states.</summary>
        static GameObject MenuScreen(string name, Transform canvas, bool active, params string[] states) {
            GameObject go = Kit.UI(name, canvas, null, active);
            Kit.Animator(go, states);
            return go;
        }

        /// <summary>A chat bubble: its Animator, the Chinese and the English text.</summary>
        static Animator MenuBubble(Transform parent, string name, string hidden, string shown, out TextMesh zh, out TextMesh en) {
            GameObject go = Kit.Obj(name, parent);
            zh = Kit.Obj("neirong", go.transform).AddComponent<TextMesh>();
            zh.gameObject.Add<TextMeshXianshi>();
            en = Kit.Obj("neirongen", go.transform).AddComponent<TextMesh>();
            en.gameObject.Add<TextMeshXianshi>();
            return Kit.Animator(go, hidden, shown);
        }
    }
}
