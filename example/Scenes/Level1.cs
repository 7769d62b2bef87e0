// Scene "Level-1" (see Scenes.cs): the HUD canvas with Menuzhengchang, the two runners, the camera,
// the kit's menu states, Btnchuanzhi, the transition overlay and GameControlleres, which
// instantiates the chosen level ("levleguanka") from one course prefab per level of the level table.
// The sound player (Audioyinyue) and the lives timer (TestTime) are not here: they come from the
// main menu (DontDestroyOnLoad), which is how the game enters this scene.
//
// The course: x runs from the start (0) to the goal (50); the ground's top is y 0 and a runner
// standing on it is at y 1 (the middle of its controller). Every level has coins at x 6-9, a
// checkpoint at 14 and the goal at 50; the plain levels (1, 2, 10, 12-29) a spike at 22; and the
// level pieces are in their own levels:
//   1  the tutorial hint at 20, with the jump button      3  gravity flip under a ceiling, and back
//   4  wings, then a spring                                5  teleport, leaf
//   6  a DamagableTrigger at 10, before the checkpoint     7  second-runner pickup, and its removal
//   8  moving obstacles, spawner, spinners, hint signs     9  a hint       11  story talk (brother)
//   30 the last single-runner level: its goal (Sanshiguan) plays the winning talk
//   31-40 two runners from the start.
using UnityEngine;
using UnityEngine.UI;

namespace Example {
    public static partial class Scenes {
        /// <summary>
        /// Sizes the levels array. LevelCourse gets n from 1 to this count, so levels[n - 1] holds
        /// Levle n.
        /// </summary>
        public const int LevelCount = 40;

        public static void BuildLevel1() {
            // ---- camera, start marker, revive light, talk bubble ----
            GameObject camRoot = Kit.Obj("Camera", null, new Vector3(5, 3, -20));
            // FollowPlayer's player is set later, once the runners exist.
            camRoot.Add<FollowPlayer>();
            GameObject mainCam = Kit.Obj("Main Camera", camRoot.transform, Vector3.zero, "MainCamera");
            mainCam.Add<Camera>();
            // At y 1, the middle of a runner standing on the ground. It goes to both
            // Menuzhengchang and Btnchuanzhi as playerstartpos.
            GameObject startPos = Kit.Obj("playerstartpos", null, new Vector3(0, 1, 0));
            GameObject fuhuoguang = Kit.Obj("fuhuoguang", null, new Vector3(0, 23, 0));

            GameObject duihua = Kit.Obj("duihua", null, new Vector3(0, 5, 0));
            // The bubble is a child of duihua and carries the shengliduihua Animator.
            // Shengliduihua's two TextMesh objects are children of the bubble, so they move with
            // its animation.
            GameObject bubble = Kit.Obj("duihua", duihua.transform);
            Kit.Animator(bubble, "shengliduihua");
            duihua.Add<Shengliduihua>(s => {
                s.text = Kit.Obj("text", bubble.transform).AddComponent<TextMesh>();
                s.ying = Kit.Obj("ying", bubble.transform).AddComponent<TextMesh>();
            });

            // ---- the HUD canvas (screen space overlay: world position = screen pixels) ----
            GameObject canvas = Kit.UI("Canvas", null, new Vector3(640, 360, 0));
            canvas.Add<Canvas>();
            Transform c = canvas.transform;
            // Menuzhengchang lives on the canvas. The buttons below call it through lambdas that
            // capture m and make the call only when clicked.
            Menuzhengchang m = canvas.AddComponent<Menuzhengchang>();

            // The top row sits at y 320: jindu at x 0, jinbi at -400, xin2 at -580 and the pause
            // button at 580.
            GameObject jindu = Kit.UI("jindu", c, new Vector3(0, 320, 0));
            m.jindu = jindu.transform;
            m.julis = Kit.Text("julis", jindu.transform, "0%");
            m.jindutiao = Kit.Image("jindutiao", jindu.transform);
            GameObject jinbi = Kit.UI("jinbi", c, new Vector3(-400, 320, 0));
            m.jinbi = jinbi.transform;
            m.jinbiTex = Kit.Text("jinbiTex", jinbi.transform);
            m.xin = Kit.Image("xin", jinbi.transform).gameObject;
            GameObject xin2 = Kit.UI("xin2", c, new Vector3(-580, 320, 0));
            m.xin2 = xin2.transform;
            m.fuhuotex = Kit.Text("fuhuotex", xin2.transform);
            Button zanting = Kit.Button("zanting", c, () => m.Zantingfang());
            zanting.transform.localPosition = new Vector3(580, 320, 0);
            m.zantingBtn = zanting;
            // zanting, zantingBtn and zanting2 are one button, seen as GameObject, Button and
            // Transform.
            m.zanting = zanting.gameObject;
            m.zanting2 = zanting.transform;
            // The four markers ending in xia mirror the top row at y -320 with the same x values
            // and hold no content of their own.
            m.jinduPOS = Kit.UI("jinduPOS", c, new Vector3(0, -320, 0)).transform;
            m.jinbixia = Kit.UI("jinbixia", c, new Vector3(-400, -320, 0)).transform;
            m.xinxia = Kit.UI("xinxia", c, new Vector3(-580, -320, 0)).transform;
            m.zantingxia = Kit.UI("zantingxia", c, new Vector3(580, -320, 0)).transform;

            // countdown and attempts
            m.daoshu = Kit.Image("daoshu", c);
            // This is the same TiaoZhan and TiaoZhanOUT pair as the countdown in BuildJinbi, with
            // tu1 to tu3 matching its ci1 to ci3.
            m.daoshuani = Kit.Animator(m.daoshu.gameObject, "TiaoZhan", "TiaoZhanOUT");
            m.tu1 = LevelSprite("1"); m.tu2 = LevelSprite("2"); m.tu3 = LevelSprite("3");
            GameObject tiaozhan = Kit.UI("tiaozhan", c);
            m.tiaozhanami = Kit.Animator(tiaozhan, "TiaoZhan", "TiaoZhanOUT2");
            m.tiaozhancishu = Kit.Text("tiaozhancishu", tiaozhan.transform);
            m.startBtn = Kit.Button("startBtn", c, () => m.Kaishigame()).gameObject;
            m.shou = Kit.Image("shou", c).gameObject;
            // The tutorial jump button and fuhuoquedong3 start inactive (last argument false),
            // while startBtn starts active.
            m.startBtnJUMP = Kit.Button("startBtnJUMP", c, () => m.KaishigameJump(), false).gameObject;
            m.fuhuoquedong3 = Kit.Button("fuhuoquedong3", c, () => m.Fuhuotiaoyue3(), false).gameObject;
            // Here cishucu and cishubuzu are empty inactive panels, unlike the gym versions that
            // hold buttons.
            m.cishucu = Kit.UI("cishucu", c, null, false);
            m.cishubuzu = Kit.UI("cishubuzu", c, null, false);
            m.DuihuaUI = Kit.Image("DuihuaUI", c, false).gameObject;
            m.duihuaneirong = Kit.Text("duihuaneirong", m.DuihuaUI.transform);
            m.Winduihua = Kit.Image("Winduihua", c, false).gameObject;

            // pause panel (moved on screen by its animation)
            GameObject zantingUI = Kit.UI("zantingUI", c);
            // The pause panel stays active. Its five buttons call Guanbizanting, FanhuiMenu,
            // RstartGame, FanhuiJianshen and FanhuiShop.
            m.zantingami = Kit.Animator(zantingUI, "Pause", "PauseIn");
            Kit.Button("jixu", zantingUI.transform, () => m.Guanbizanting());
            Kit.Button("fanhui", zantingUI.transform, () => m.FanhuiMenu());
            Kit.Button("chongxin", zantingUI.transform, () => m.RstartGame());
            Kit.Button("jianshen", zantingUI.transform, () => m.FanhuiJianshen());
            Kit.Button("shangdian", zantingUI.transform, () => m.FanhuiShop());

            // results panel (failure and win)
            GameObject shibai = Kit.UI("shibaiUI", c, null, false);
            Transform s = shibai.transform;
            m.shibaiUI = shibai;
            m.shibaiami = Kit.Animator(shibai, "shibaiIN");
            m.gameJindu = Kit.Text("gameJindu", s);
            m.shuomings = Kit.Text("shuomings", s);
            m.jindutiaos = Kit.Image("jindutiaos", s);
            m.gaizhang = Kit.Image("gaizhang", s);
            m.zhushenglostui = Kit.Image("zhushenglostui", s);
            m.win = LevelSprite("win"); m.lose = LevelSprite("lose"); m.winen = LevelSprite("winen"); m.loseen = LevelSprite("loseen");
            m.winzhu = LevelSprite("winzhu"); m.lostzhu = LevelSprite("lostzhu");
            m.tiaozhancoloren = Kit.Text("tiaozhancoloren", s);
            m.tiaozhancolorenzh = Kit.Text("tiaozhancolorenzh", s);
            m.tiaozhanshu = Kit.Text("tiaozhanshu", s);
            m.jindushu = Kit.Text("jindushu", s);
            m.levelguan = Kit.Text("levelguan", s);
            m.bencijinbiTex = Kit.Text("bencijinbiTex", s);
            m.amantalk = Kit.Text("amantalk", s);
            m.fenxianghua = Kit.Text("fenxianghua", s);
            m.fanhuiBtns = Kit.Button("fanhuiBtns", s, () => m.FanhuiMenu(), false).gameObject;
            m.RestartBtn = Kit.Button("RestartBtn", s, () => m.RstartGame(), false).gameObject;
            m.fuhuoBtn = Kit.Button("fuhuoBtn", s, () => m.FuhuoBtbnds(), false).gameObject;
            m.fanhuiBtns2 = Kit.Button("fanhuiBtns2", s, () => m.FanhuiMenu(), false).gameObject;
            m.RestartBtn2 = Kit.Button("RestartBtn2", s, () => m.RstartGame(), false).gameObject;
            // xiayiguan is the text label inside RestartBtn2.
            m.xiayiguan = Kit.Text("xiayiguan", m.RestartBtn2.transform);
            m.fenxiangBtn = Kit.Button("fenxiangBtn", s, () => m.Fenxiangfa(), false).gameObject;
            m.shipinbofang = Kit.Button("shipinbofang", s, () => m.Bofangchengg(), false).gameObject;
            m.shipintext = Kit.Text("shipintext", m.shipinbofang.transform);
            m.shopBtn = Kit.Button("shopBtn", s, () => m.Openshop()).gameObject;
            // shibaiTex is a child of the canvas, not of shibaiUI, so its visibility does not
            // depend on the results panel.
            GameObject shibaiTex = Kit.Image("shibaiTex", c).gameObject;
            m.shibaiTex = Kit.Animator(shibaiTex, "TiaoZhan", "TiaoZhanOUT2");
            m.shibaineirong = Kit.Text("shibaineirong", shibaiTex.transform);

            // first clear: the panel, its button and the reward animation
            m.firstgameUI = Kit.Image("firstgameUI", c, false).gameObject;
            Kit.Button("lingqu", m.firstgameUI.transform, () => m.ShengliGame());
            GameObject reward = Kit.UI("donghuaUIfirst", c, null, false);
            // DIyiciyidong gets its own jinbi and xin images. Its targets are the HUD jinbi group
            // and the xin2 group.
            reward.Add<DIyiciyidong>(d => {
                d.jinbi = Kit.Image("jinbi", reward.transform).gameObject;
                d.xin = Kit.Image("xin", reward.transform).gameObject;
                d.jinbitag = jinbi.transform;
                d.xintag = xin2.transform;
            });
            m.donghuaUIfirst = reward;

            // leaf flight, revive dialog, bullet comments, tap circle
            m.shu = Kit.UI("shu", c, null, false);
            m.shu1 = Kit.Image("shu1", m.shu.transform);
            m.guang = Kit.Image("guang", m.shu.transform);
            // This is the same xin2 transform that DIyiciyidong uses as xintag.
            m.shuPOS = xin2.transform;
            GameObject fuhuiUI = Kit.Image("fuhuiUI", c, false).gameObject;
            // The OK and next buttons start inactive and call back into the DuihuaKuangUI being
            // set up, captured as d.
            fuhuiUI.Add<DuihuaKuangUI>(d => {
                d.tu = Kit.Image("tu", fuhuiUI.transform);
                d.text = Kit.Text("text", fuhuiUI.transform);
                d.okbtnobj = Kit.Button("ok", fuhuiUI.transform, () => d.OkBtn(), false).gameObject;
                d.nextbtnobj = Kit.Button("next", fuhuiUI.transform, () => d.NextBtn(), false).gameObject;
                d.fuqin = LevelSprite("fuqin");
            });
            m.fuhuiUI = fuhuiUI;
            m.fuhuoguang = fuhuoguang;
            GameObject danmu = Kit.UI("danmu", c, null, false);
            m.danmu = danmu;

            // One TapCircle is created here and shared by both runners through LevelRunner.
            TapCircle tap = Kit.Image("tapCircle", c).gameObject.AddComponent<TapCircle>();

            // in-level shop, with the lives display
            GameObject shop = Kit.UI("shop", c, null, false);
            m.shop = shop;
            m.shopami = Kit.Animator(shop, "shop", "shopIN");
            m.shopvaule = Kit.UI("shopvaule", shop.transform).AddComponent<Scrollbar>();
            m.jinbiTex2 = Kit.Text("jinbiTex2", shop.transform);
            Kit.Button("guanbi", shop.transform, () => m.CloseShop());
            Xianshi xianshi = shop.AddComponent<Xianshi>();
            xianshi.ranliao = Kit.Text("ranliao", shop.transform);
            xianshi.daojishi = Kit.Text("daojishi", shop.transform);
            // The shipin button calls Xianshi.Payranliao. The same object also goes to Btnchuanzhi
            // as shipin1.
            GameObject shipin = Kit.Button("shipin", shop.transform, () => xianshi.Payranliao()).gameObject;
            xianshi.goumaiBtn = shipin.GetComponent<Button>();
            // fanhuiBtn is found by the name guanbi, the close button built above under the shop.
            // Renaming that button makes Find return null, and the GetComponent call then throws.
            xianshi.fanhuiBtn = shop.transform.Find("guanbi").GetComponent<Button>();

            // the transition overlay, over everything
            m.beijing = Kit.Overlay(c, "Yincang");
            m.beijingse = m.beijing.GetComponent<Animator>();

            // ---- the runners ----
            Runner player = LevelRunner("Player", "Player", tap, true);
            Runner player2 = LevelRunner("Player2", "Untagged", tap, false);
            m.player = new[] { player, player2 };
            m.playerstartpos = startPos;
            camRoot.GetComponent<FollowPlayer>().player = player.transform;

            // ---- the kit's menu states, the HUD helper ----
            GameObject states = Kit.Obj("GameStates");
            GameObject play = Kit.Obj("PlayState", states.transform);
            // PauseState is the only state given a position, (0.5, 0.5, 0).
            GameObject pause = Kit.Obj("PauseState", states.transform, new Vector3(0.5f, 0.5f, 0));
            GameObject result = Kit.Obj("ResultState", states.transform);
            // The IDs are 0, 1 and 2. Play and pause reference each other, while ResultState holds
            // no link.
            play.Add<BasePlayState>(p => { p.m_stateID = 0; p.pauseStateGO = pause; });
            pause.Add<BasePauseState>(p => { p.m_stateID = 1; p.playState = play; });
            result.Add<BaseResultState>(r => r.m_stateID = 2);

            GameObject hud = Kit.Obj("Btnchuanzhi");
            hud.Add<Btnchuanzhi>(b => {
                // playGameStateGO and playState are the same object, and win and deaed both get
                // the results panel's Animator.
                b.playGameStateGO = play;
                b.playState = play;
                b.pausesds = m.zantingami;
                b.win = m.shibaiami;
                b.deaed = m.shibaiami;
                // julis is a TextMesh under the Btnchuanzhi object, while jindu and zuigaojindu
                // are Texts on the canvas.
                b.julis = Kit.Obj("julis", hud.transform).AddComponent<TextMesh>();
                b.jindu = Kit.Text("jinduText", c);
                b.zuigaojindu = Kit.Text("zuigaojindu", c);
                b.playerstartpos = startPos;
                b.playerrenwu = player.gameObject;
                b.shipin1 = shipin;
                b.shipin2 = m.shipinbofang;
            });

            // ---- the levels ----
            GameObject prefabs = Kit.Obj("Prefabs", null, null, null, false);
            GameObject yanhua = Kit.Obj("yanhua", prefabs.transform);
            yanhua.AddComponent<ParticleSystem>();
            GameObject danmuText = Kit.Text("danmuneirong", prefabs.transform).gameObject;
            danmuText.AddComponent<Danmuneiorng>();
            // DanmuCon gets danmuText as its template and a start point at x 700. The
            // danmuendrtpos marker mirrors it at -700 and is kept only as a named child.
            danmu.Add<DanmuCon>(d => {
                d.danmu = danmuText;
                d.danmustartpos = Kit.UI("danmustartpos", danmu.transform, new Vector3(700, 0, 0)).transform;
                Kit.UI("danmuendrtpos", danmu.transform, new Vector3(-700, 0, 0));
            });
            // The obstacle template is tagged ci, has a unit box and a gravity-free Rigidbody,
            // moves through Movepengxs with isleft set, and carries NewDaici. Level 8's spawner
            // receives it as obj.
            GameObject mover = Kit.Obj("zhangaiyidong", prefabs.transform, null, "ci");
            Kit.Box(mover, Vector3.one);
            mover.Add<Rigidbody>(r => r.useGravity = false);
            mover.Add<Movepengxs>(p => p.isleft = true);
            mover.AddComponent<NewDaici>();

            var levels = new GameObject[LevelCount];
            // levels[0] is Levle1. Every course gets the same yanhua, mover, Main Camera and
            // runner 0.
            for (int i = 0; i < LevelCount; i++) levels[i] = LevelCourse(i + 1, prefabs.transform, yanhua, mover, mainCam, player);
            Kit.Obj("GameControlleres").Add<GameControlleres>(g => g.Levels = levels);
        }

        /// <summary>
        /// A sprite carrying only a name.
        /// </summary>
        static Sprite LevelSprite(string name) { return new Sprite { name = name }; }

        /// <summary>A runner with the children the scripts look for: Runner/GameObject/stickman (its
        /// animations) with the wings (chibang), and houlou (the trail).</summary>
        static Runner LevelRunner(string name, string tag, TapCircle tap, bool active) {
            // The active flag makes Player2 start inactive. Both runners start at (0, 1, 0).
            GameObject go = Kit.Obj(name, null, new Vector3(0, 1, 0), tag, active);
            go.transform.rotation = Quaternion.Euler(0, 90, 0);
            // With height 2 and the runner at y 1, the controller's bottom rests on the ground top
            // at y 0.
            go.Add<CharacterController>(cc => { cc.height = 2; cc.radius = 0.5f; });
            go.AddComponent<AudioSource>();
            go.AddComponent<Damagable>();
            Runner r = go.AddComponent<Runner>();
            GameObject stickman = Kit.Obj("stickman", Kit.Obj("GameObject", Kit.Obj("Runner", go.transform).transform).transform);
            // The clip fields below read back the names given here, so these five names and the
            // indexer keys must match.
            r.m_animation = Kit.Clips(stickman, "idle", "walk", "run", "jump", "win");
            r.idleAnimation = r.m_animation["idle"].clip;
            r.walk = r.m_animation["walk"].clip;
            r.runAnimation = r.m_animation["run"].clip;
            r.jumpPoseAnimation = r.m_animation["jump"].clip;
            r.winAnimation = r.m_animation["win"].clip;
            r.fei = Kit.Clips(Kit.Obj("chibang", stickman.transform, null, null, false), "run", "jump");
            r.par = Kit.Obj("par", go.transform).AddComponent<ParticleSystem>();
            GameObject houlou = Kit.Obj("houlou", go.transform);
            houlou.AddComponent<ParticleSystem>();
            houlou.AddComponent<Siwangdaimafangxiang>();
            r.tapCircle = tap;
            // An empty array, not null, so any loop over guns runs zero times.
            r.guns = new SimpleGun[0];
            // Under one frame: the tutorial jump button's second, delayed jump (Menuzhengchang.KaishigameJump,
            // Invoke of 0.001 s) must find the cooldown of its first one over.
            r.jumpCooldownTime = 0.01f;
            // The level runner's gravity, the value NewDaici sets back on a death.
            r.gravity = 50;
            r.jumpHeight = 2;
            r.moveSpeed = 10;
            return r;
        }

        /// <summary>
        /// Puts a box at (x, y, 0) under the parent. The tag stays null unless one is given.
        /// </summary>
        static GameObject LevelPiece(string name, Transform parent, float x, float y, Vector3 size, bool trigger, string tag = null) {
            GameObject go = Kit.Obj(name, parent, new Vector3(x, y, 0), tag);
            Kit.Box(go, size, trigger);
            return go;
        }

        /// <summary>The stand-in figure of the brother and the idle runners: daoju/Runner/GameObject/stickman (with the wings).</summary>
        static GameObject LevelFigure(string name, Transform parent, float x, string tag = null) {
            // The figure stands at y 0. Its stickman sits one level deeper than a runner's, under
            // daoju, and gets only idle and jump clips plus Renwudaoju.
            GameObject go = Kit.Obj(name, parent, new Vector3(x, 0, 0), tag);
            GameObject stickman = Kit.Obj("stickman", Kit.Obj("GameObject", Kit.Obj("Runner", Kit.Obj("daoju", go.transform).transform).transform).transform);
            Kit.Clips(stickman, "idle", "jump");
            stickman.AddComponent<Renwudaoju>();
            Kit.Obj("chibang", stickman.transform, null, null, false);
            return go;
        }

        /// <summary>The level prefab of level n (see the top of this file), a template under the inactive holder.</summary>
        static GameObject LevelCourse(int n, Transform holder, GameObject yanhua, GameObject mover, GameObject cam, Runner player) {
            GameObject root = Kit.Obj("Levle" + n, holder);
            Transform t = root.transform;
            root.AddComponent<LevelYouhua>();
            // For example, n = 11 has no spike and n = 12 has one. Levels 3 to 9, 11 and 30 to 40
            // have none.
            bool spike = n == 1 || n == 2 || n == 10 || (n >= 12 && n <= 29);
            // Ten pieces centred at x -5, 5, … 85, each 10 wide, cover x -10 to 90 with their top
            // at y 0.
            for (int x = -5; x <= 85; x += 10) LevelPiece("di", t, x, -0.5f, new Vector3(10, 1, 6), false);

            // The group sits at x 6 and the coins at local 0, 1.5 and 3, so they end up at x 6,
            // 7.5 and 9, at y 1.
            GameObject coins = Kit.Obj("jinbis", t, new Vector3(6, 0, 0));
            for (int i = 0; i < 3; i++) {
                GameObject coin = LevelPiece("jinbi", coins.transform, 1.5f * i, 1, new Vector3(0.8f, 0.8f, 2), true);
                coin.AddComponent<AudioSource>();
                coin.AddComponent<Jinbiami>();
                coin.AddComponent<Zhzuanjinbi>();
            }
            GameObject fuhuodian = Kit.Obj("fuhuodian", t, new Vector3(14, 1, 0));
            // The trigger capsule is 12 high around y 1, so it reaches from y -5 to 7.
            // yidongweizhi sits 3 above the checkpoint and silenzhun 8 above it.
            fuhuodian.Add<CapsuleCollider>(cc => { cc.isTrigger = true; cc.height = 12; cc.radius = 0.5f; });
            Kit.Obj("yidongweizhi", fuhuodian.transform, new Vector3(0, 3, 0));
            Kit.Obj("silenzhun", fuhuodian.transform, new Vector3(0, 8, 0));
            fuhuodian.AddComponent<Fuhuodian>();
            // The spike is a solid unit box from y 0 to 1 at x 22, tagged ci.
            if (spike) LevelPiece("ci", t, 22, 0.5f, Vector3.one, false, "ci").AddComponent<NewDaici>();

            // The goal trigger is 20 high around y 1, spanning y -9 to 11 at x 50, and is tagged
            // win.
            GameObject goal = LevelPiece("win", t, 50, 1, new Vector3(1, 20, 6), true, "win");
            // Only level 30 uses Sanshiguan. Either kind gets the shared yanhua as
            // effectOnCollect, and ChunkManager gets the goal as winobj.
            if (n == 30) goal.Add<Sanshiguan>(g => g.effectOnCollect = yanhua);
            else goal.Add<PatrolEnemy>(g => g.effectOnCollect = yanhua);
            root.Add<ChunkManager>(k => k.winobj = goal);

            // Level 1's hint sits at x 20 and those of levels 9 and 11 at x 12. tishiID is the
            // level number.
            if (n == 1 || n == 9 || n == 11) LevelPiece("tishi", t, n == 1 ? 20 : 12, 2, new Vector3(1, 4, 6), true).Add<Level1TS>(l => l.tishiID = n);
            // Level 11 puts didi at x 20; level 30 puts it at x 56, past the goal at 50. The
            // Animator with didiJUMP goes on the figure's root object.
            if (n == 11 || n == 30) LevelFigure("didi", t, n == 11 ? 20 : 56, "didi").Add<Didid>(d => d.ID = n).gameObject.AddComponent<Animator>().AddState("didiJUMP", 1);
            switch (n) {
                case 3:
                    // The flip trigger spans y 0 to 10 at x 20 and is the only one tagged
                    // Fanzhongli. The eight ceiling pieces cover x 20 to 36 at y 8 to 9. huifu at
                    // x 32 has the same component but no tag.
                    LevelPiece("fanzhuan", t, 20, 5, new Vector3(1, 10, 6), true, "Fanzhongli").AddComponent<Fanzhongli>();
                    for (int x = 21; x <= 35; x += 2) LevelPiece("ding", t, x, 8.5f, new Vector3(2, 1, 6), false);
                    LevelPiece("huifu", t, 32, 5, new Vector3(1, 10, 6), true).AddComponent<Fanzhongli>();
                    break;
                case 4:
                    GameObject wings = LevelPiece("chibang", t, 16, 1, new Vector3(1, 2, 6), true);
                    wings.AddComponent<Chibang>();
                    Kit.Obj("yumao", wings.transform);
                    // The spring is a 6-high trigger at x 26 with its own Animator, sound source
                    // and Tanhuang. Tanhuang's par and teng are the spring's children.
                    GameObject spring = LevelPiece("tanhuang", t, 26, 1, new Vector3(2, 6, 6), true);
                    Kit.Animator(spring, "tanhuang");
                    spring.AddComponent<AudioSource>();
                    spring.Add<Tanhuang>(h => {
                        h.par = Kit.Obj("par", spring.transform).AddComponent<ParticleSystem>();
                        h.teng = Kit.Obj("teng", spring.transform);
                    });
                    break;
                case 5:
                    GameObject door = LevelPiece("shunyi", t, 16, 2, new Vector3(1, 4, 6), true);
                    // pos is local to the door, so the teleport target lies at x 30, y 2.
                    Kit.Obj("pos", door.transform, new Vector3(14, 0, 0));
                    door.AddComponent<Shunyidaima>();
                    LevelPiece("shuye", t, 36, 1, new Vector3(1, 2, 6), true).Add<Shuyecontro>(l => l.shuID = 5);
                    break;
                case 6:
                    // Level 6's only extra piece, at x 10, ahead of the checkpoint at 14.
                    LevelPiece("shui", t, 10, 0.5f, new Vector3(1, 1, 6), true).AddComponent<DamagableTrigger>();
                    break;
                case 7:
                    // The trigger box goes on the figure's root through p.gameObject inside the
                    // initializer. The exit at x 46 lies just before the goal.
                    LevelFigure("shuangren", t, 10).Add<Shuangrenp>(p => Kit.Box(p.gameObject, new Vector3(1, 4, 6), true));
                    GameObject leave = LevelPiece("likai", t, 46, 2, new Vector3(1, 4, 6), true);
                    Kit.Obj("CFXM3 Pulse", Kit.Obj("CFXM3_Vortex_Air (Yellow)", leave.transform).Add<ParticleSystem>().transform).AddComponent<ParticleSystem>();
                    Kit.Obj("daoju", leave.transform);
                    leave.AddComponent<Shuangrenp>();
                    break;
                case 8:
                    // kaishi stands at x -3, behind the start.
                    LevelFigure("kaishi", t, -3).AddComponent<Kaishipalyer>();
                    GameObject lift = Kit.Obj("shengjiang", t, new Vector3(20, 6, 0));
                    LevelPiece("15x15roadyidong", lift.transform, 0, 0, Vector3.one, false);
                    lift.Add<ZhangaiMove>(z => { z.yidong = 2; z.speed = 2; });
                    LevelPiece("qiang", t, 26, 6, Vector3.one, false);
                    LevelPiece("qiang", t, 34, 6, Vector3.one, false);
                    // huitou sits at x 30, between the qiang pieces at 26 and 34, all at y 6. It
                    // moves by Newzhangai at speed 3 with a gravity-free Rigidbody.
                    GameObject back = LevelPiece("huitou", t, 30, 6, Vector3.one, false);
                    back.Add<Rigidbody>(r => r.useGravity = false);
                    back.Add<Newzhangai>(z => z.speed = 3);
                    LevelPiece("xiaoshi", t, 36, 12, Vector3.one, false, "xiaoshi");
                    GameObject spawner = Kit.Obj("jiazai", t, new Vector3(44, 12, 0));
                    Kit.Obj("qidian", spawner.transform);
                    // qidian sits at the spawner's origin, (44, 12). Jiazaihengyi spawns copies of
                    // the shared mover template.
                    spawner.Add<Jiazaihengyi>(j => { j.obj = mover; j.speeds = 4; j.shuaxin = 1; });
                    GameObject glow = Kit.Obj("xuanzhuan", t, new Vector3(12, 4, 0));
                    glow.AddComponent<Rotator>();
                    Kit.Obj("Glow", glow.transform).AddComponent<ParticleSystem>();
                    glow.AddComponent<xuanzhuanling>();
                    Kit.Obj("guang", t, new Vector3(13, 4, 0)).AddComponent<Xuanzhuanguang>();
                    Kit.Obj("shu", t, new Vector3(14, 4, 0)).AddComponent<Xuanzhuanshu>();
                    GameObject wheel = Kit.Obj("lunzi", t, new Vector3(15, 4, 0));
                    // The wheel gets runner 0's transform and a ParticleSystem added on the wheel
                    // itself.
                    wheel.Add<Xuanzhuandsadsa>(w => { w.player = player.transform; w.par = wheel.AddComponent<ParticleSystem>(); });
                    GameObject signs = Kit.Obj("tishiUI", t, new Vector3(10, 3, 0));
                    Kit.Obj("near", signs.transform, Vector3.zero);
                    // far sits 50 beyond near, at x 60. YouhuaUI gets the Main Camera object as
                    // cam.
                    Kit.Obj("far", signs.transform, new Vector3(50, 0, 0));
                    signs.Add<YouhuaUI>(y => y.cam = cam);
                    break;
            }
            return root;
        }
    }
}
