// Scene builders of the three gym mini-games (see Scenes.cs): "JINBI" (coin run), "TILI" (rising
// ladders) and "JUMP" (charged jump). They hold no objects that survive from the menu: the sound
// player (Audioyinyue) and the lives timer (TestTime) come with the player from the main menu, where
// the game always starts, as they do in the engine.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Example {
    public static partial class Scenes {
        /// <summary>JINBI: the coin run. JinbiCon instantiates the stage of the day (one of five prefabs).</summary>
        public static void BuildJinbi() {
            // Every stage and the yanhua object hang under this holder, made with its last
            // argument false like Level1's inactive template holder. JinbiCon therefore gets
            // template objects, not scene copies, and instantiates from them.
            Transform prefabs = Kit.Obj("Prefabs", null, null, null, false).transform; // the scene's prefab assets
            // One yanhua object serves all five stages. JinbiStage hands it to each goal's
            // PatrolEnemy as effectOnCollect, so a change to it shows in every stage.
            GameObject yanhua = Kit.Obj("yanhua", prefabs);
            var stages = new GameObject[5];
            // Stage i+1 gets 3 + i coins, so JinbiLevel1 has 3 and JinbiLevel5 has 7. Coins sit at
            // x 3 + 1.5·i, so the seventh is at x 12, still on the first ground box, which ends at
            // x 16. Index 0 holds JinbiLevel1.
            for (int i = 0; i < 5; i++) stages[i] = GymParts.JinbiStage("JinbiLevel" + (i + 1), prefabs, 3 + i, yanhua);
            Kit.Obj("JinbiCon").Add<JinbiCon>(c => c.JinbiLevel = stages);

            GameObject canvasGo = Kit.UI("Canvas", null);
            canvasGo.Add<Canvas>();
            Transform canvas = canvasGo.transform;
            // The controller sits on the Canvas object, and its methods are passed straight into
            // the Kit.Button calls below. It must therefore exist before any button that names one
            // of them.
            JinbiUIckongzhi ui = canvasGo.Add<JinbiUIckongzhi>();
            // MakeRunner parents its tap circle to this canvas, so the canvas must be built first.
            // MakeRunner sets gravity 20 but not jumpHeight, which is set here.
            Runner runner = GymParts.MakeRunner(canvas, new Vector3(0, 1, 0));
            runner.jumpHeight = 2;
            // The camera root follows the runner. The Main Camera child sits at the root's local
            // origin and carries the MainCamera tag, which is what Unity's Camera.main looks up.
            GameObject camera = Kit.Obj("Camera", null, new Vector3(5, 3, -10));
            camera.Add<FollowPlayer>(f => f.player = runner.transform);
            Kit.Obj("Main Camera", camera.transform, Vector3.zero, "MainCamera").Add<Camera>();

            ui.playerrenwu = runner.gameObject;
            // qidian stands at (0, 1, 0), the same point the runner is built at, and the
            // controller gets it as playerstartpos.
            ui.playerstartpos = Kit.Obj("qidian", null, new Vector3(0, 1, 0));
            Image jinbi = Kit.Image("jinbi", canvas);
            // The same Image fills both xin and jinbi. Its transform is also Jinbidonghua's
            // jinbitag below, so moving or renaming this image affects all three.
            ui.xin = jinbi.gameObject;
            ui.jinbi = jinbi.transform;
            ui.jinbiTex = Kit.Text("jinbishu", jinbi.transform);
            ui.jindushuzi = Kit.Image("jindu", canvas);
            // jindushuzi and jindu are one object, seen as its Image and as its Transform; julis
            // is its text child.
            ui.jindu = ui.jindushuzi.transform;
            ui.julis = Kit.Text("julis", ui.jindu);
            ui.zantingBtn = Kit.Button("zanting", canvas, ui.ZantingStart);
            ui.zanting2 = ui.zantingBtn.transform;
            ui.zantingUI = Kit.UI("zantingUI", canvas);
            ui.zanting = Kit.Animator(ui.zantingUI, "Pause", "PauseIn");
            Kit.Button("jixu", ui.zantingUI.transform, ui.JixuGameBtn);
            Kit.Button("tuichu", ui.zantingUI.transform, ui.ExitxunlianBtn);

            ui.startBtn = Kit.Button("kaishi", canvas, ui.Kaishigame).gameObject;
            ui.shou = Kit.UI("shou", canvas);
            ui.daosjiimag = Kit.Image("daoshu", canvas);
            // daoshuci and tiaozhanami share the TiaoZhan state but end in different states,
            // TiaoZhanOUT and TiaoZhanOUT2.
            ui.daoshuci = Kit.Animator(ui.daosjiimag.gameObject, "TiaoZhan", "TiaoZhanOUT");
            ui.tiaozhancishu = Kit.Text("tiaozhan", canvas);
            ui.tiaozhanami = Kit.Animator(ui.tiaozhancishu.gameObject, "TiaoZhan", "TiaoZhanOUT2");
            // Only their names tell ci1, ci2 and ci3 apart. Level1 gives Menuzhengchang the same
            // three names as tu1 to tu3.
            ui.ci1 = new Sprite { name = "1" };
            ui.ci2 = new Sprite { name = "2" };
            ui.ci3 = new Sprite { name = "3" };

            // The run summary: texts, stamp, percent bar, then the panel for tries left or none.
            GameObject shibai = Kit.UI("shibaiUI", canvas, null, false);
            ui.shibaiUI = shibai;
            ui.shibaiami = Kit.Animator(shibai, "shibaiIN");
            Transform s = shibai.transform;
            // The field is shjibai but the object is named shibai; a lookup by name must use
            // shibai.
            ui.shjibai = Kit.Text("shibai", s);
            ui.cishu = Kit.Text("cishu", s);
            ui.bencijinbi = Kit.Text("bencijinbi", s);
            ui.amantalk = Kit.Text("amantalk", s);
            ui.jindutiaos = Kit.Image("jindutiao", s);
            ui.jindushu = Kit.Text("jindushu", s);
            ui.gaizhang = Kit.Image("gaizhang", s);
            ui.zhushenglostui = Kit.Image("zhusheng", s);
            ui.tiaozhancoloren = Kit.Text("tiaozhanen", s);
            ui.tiaozhancolorenzh = Kit.Text("tiaozhanzh", s);
            ui.win = new Sprite { name = "win" };
            ui.lose = new Sprite { name = "lose" };
            ui.winen = new Sprite { name = "winen" };
            ui.loseen = new Sprite { name = "loseen" };
            ui.winzhu = new Sprite { name = "winzhu" };
            ui.lostzhu = new Sprite { name = "lostzhu" };
            // zhumen starts inactive and holds two alternatives: cishucu with a continue button
            // and cishubuzu with a shop button. Both carry a fanhui button wired to
            // FanhuiJianshen, so the way back exists in either case.
            ui.zhumen = Kit.UI("zhumen", s, null, false);
            ui.cishucu = Kit.UI("cishucu", ui.zhumen.transform);
            // jixuBTN receives the Text child of the jixu button, not the Button itself.
            ui.jixuBTN = Kit.Text("Text", Kit.Button("jixu", ui.cishucu.transform, ui.JixutiaozhanBtn).transform);
            Kit.Button("fanhui", ui.cishucu.transform, ui.FanhuiJianshen);
            ui.cishubuzu = Kit.UI("cishubuzu", ui.zhumen.transform);
            Kit.Button("shop", ui.cishubuzu.transform, ui.FanhuiShop);
            Kit.Button("fanhui", ui.cishubuzu.transform, ui.FanhuiJianshen);

            // Reached the goal: the reward button, then the 2000-coin animation.
            ui.chenggongUI = Kit.UI("chenggongUI", canvas, null, false);
            Kit.Button("lingqu", ui.chenggongUI.transform, ui.ChenggoangBtn);
            ui.donghuaUI = Kit.UI("donghuaUI", canvas, null, false);
            GameObject jiangli = Kit.Image("jiangli", ui.donghuaUI.transform).gameObject;
            // Jinbidonghua gets jiangli both as the object and, through its transform, as the
            // start point jinbiweizhi. The HUD jinbi image is its target jinbitag.
            ui.donghuaUI.Add<Jinbidonghua>(d => { d.jinbi = jiangli; d.jinbiweizhi = jiangli.transform; d.jinbitag = jinbi.transform; });

            // The overlay is the last child added to the canvas, so in Unity UI it draws over
            // everything built before it.
            GameObject beijing = Kit.Overlay(canvas, "Yincang");
            ui.beijing = beijing;
            ui.beijingse = beijing.GetComponent<Animator>();
        }

        /// <summary>TILI: ladders rise from startPOS; the player rides them, collects hearts and keeps off the spikes.</summary>
        public static void BuildTili() {
            // Unlike the step kinds made under this holder, the first step tizi gets a null
            // parent, so it is the only ladder placed in the scene itself.
            Transform prefabs = Kit.Obj("Prefabs", null, null, null, false).transform;
            // A negative lift puts the hearts at y 0.9. Over the step top at 0.25, a 0.8 heart
            // then spans y 0.5 to 1.3.
            GameObject xintizi = GymParts.Ladder("Xintizi", prefabs, Vector3.zero, 3, -1);
            xintizi.Add<Xintizi>(x => x.xinds = new List<Transform>());
            GameObject xintizi2 = GymParts.Ladder("Xintizi2", prefabs, Vector3.zero, 2, -1);
            // Ladder creates the hearts in order as its only children, so child 0 is the heart at
            // x -2 and child 1 the one at x 1.5.
            xintizi2.transform.GetChild(0).gameObject.name = "xin1";
            xintizi2.transform.GetChild(1).gameObject.name = "xin2";
            xintizi2.Add<Xintizi2>(x => x.xinds = new List<Transform>());
            GameObject tiziwuss = GymParts.Ladder("Tiziwuss", prefabs, Vector3.zero, 0, -1);
            tiziwuss.Add<Tiziwuss>();
            // The spike ladder: its spikes are a trigger just above the step, its rare heart above them.
            GameObject citili = GymParts.Ladder("Citili", prefabs, Vector3.zero, 2, 1.2f);
            // The trigger spans y -0.2 to 0.8 and is 7 wide like the step, whose top is at 0.25.
            // Lift 1.2 puts the two hearts at y 1.2, above the trigger.
            citili.Add<BoxCollider>(b => { b.isTrigger = true; b.center = new Vector3(0, 0.3f, 0); b.size = new Vector3(7, 1, 2); });
            citili.Add<DamagableTrigger>();
            citili.Add<Citili>(c => { c.cishu = 2; c.xinds = new List<Transform>(); });

            // dici at y -13 lies 3 below startPOS, and dingci at y 8 lies 3 below jieshuPOS. Each
            // spike strip is 1 high, so the two span y -13.5 to -12.5 and 7.5 to 8.5.
            GameObject startpos = Kit.Obj("startPOS", null, new Vector3(0, -10, 0));
            GameObject jieshupos = Kit.Obj("jieshuPOS", null, new Vector3(0, 11, 0));
            GymParts.Spikes("dingci", new Vector3(0, 8, 0));
            GymParts.Spikes("dici", new Vector3(0, -13, 0));
            // The first step, under the player, with one of its three hearts.
            GymParts.Ladder("tizi", null, Vector3.zero, 3, -1).Add<Xintizi>(x => x.xinds = new List<Transform>());

            // The step top is at y 0.25. At y 1.3, a capsule of the default height 2 reaches down
            // to 0.3, just above it.
            GameObject player = Kit.Obj("Player", null, new Vector3(0, 1.3f, 0), "Player");
            // This player moves by Rigidbody physics, unlike the CharacterController runners built
            // by MakeRunner.
            player.Add<Rigidbody>();
            player.Add<CapsuleCollider>();
            player.Add<Damagable>();
            player.Add<TiliplayerLianxi>();
            Kit.Obj("Runner", player.transform);

            GameObject canvasGo = Kit.UI("Canvas", null);
            canvasGo.Add<Canvas>();
            Transform canvas = canvasGo.transform;
            DuanlianTili tili = canvasGo.Add<DuanlianTili>(t => {
                t.tizispeed = 1.5f;
                // Four kinds fill five slots; tiziwuss takes two of them.
                t.tizi = new[] { xintizi, xintizi2, tiziwuss, citili, tiziwuss };
                t.startpos = startpos;
                t.jieshupos = jieshupos;
            });
            // The overlay's animations run on the Canvas, so that "beijing" ends in DuanlianTili.Beijingxiao.
            tili.beijing = Kit.Image("beijing", canvas);
            canvasGo.Add<Guodubeijing>();
            tili.beijingse = Kit.OverlayAnimator(canvasGo, "Beijingxiao");
            tili.xin = Kit.Image("xin", canvas).gameObject;
            tili.xintex = Kit.Text("xinshu", tili.xin.transform);
            tili.tilishangxiantex = Kit.Text("tilishangxian", canvas);
            Kit.Button("zanting", canvas, tili.Zantingjian);

            tili.tiaozhanUI = Kit.UI("tiaozhanUI", canvas);
            Transform t2 = tili.tiaozhanUI.transform;
            tili.tiaozhantex = Kit.Text("tiaozhancishu", t2);
            tili.xintexs = Kit.Text("leijixin", t2);
            tili.shuoming = Kit.Text("shuoming", t2);
            tili.cishucu = Kit.UI("cishucu", t2);
            tili.BtnstartUI = Kit.Text("Text", Kit.Button("kaishi", tili.cishucu.transform, tili.KaishiGame).transform);
            tili.cishubuzu = Kit.UI("cishubuzu", t2);
            Kit.Button("shop", tili.cishubuzu.transform, tili.FanhuiShop);
            // fanhui sits on tiaozhanUI itself, outside cishucu and cishubuzu, so it is present
            // whichever of the two shows.
            Kit.Button("fanhui", t2, tili.FanhuiJianshen);

            tili.zantingUI = Kit.UI("zantingUI", canvas, null, false);
            Kit.Button("jixu", tili.zantingUI.transform, tili.JixuGame);
            Kit.Button("tuichu", tili.zantingUI.transform, tili.Fanhuigame);
        }

        /// <summary>JUMP: hold the charge button to charge the jump, release to jump; the runner moves only in the air.</summary>
        public static void BuildJump() {
            // Centred at x 95 and 200 wide, the ground runs from x -5 to 195 with its top at y 0,
            // under a runner built at y 1.
            Kit.Box(Kit.Obj("dimian", null, new Vector3(95, -0.5f, 0)), new Vector3(200, 1, 4));
            GameObject canvasGo = Kit.UI("Canvas", null);
            canvasGo.Add<Canvas>();
            Transform canvas = canvasGo.transform;
            Image xuli = Kit.Image("xuli", canvas);
            canvasGo.Add<JumpLianxi>(j => j.xulianniu = xuli.gameObject);

            Runner runner = GymParts.MakeRunner(canvas, new Vector3(0, 1, 0));
            // The runner starts in state RUN with moveSpeed 0.
            runner.m_state = global::Runner.State.RUN;
            runner.moveSpeed = 0;
            runner.jindutiao = Kit.Image("jindutiao", canvas);
            runner.xianshijindu = Kit.Text("jindushu", runner.jindutiao.transform);
            runner.xulipar = Kit.Obj("xulipar", runner.transform, null, null, false);
        }

        static class GymParts {
            /// <summary>A runner named "Player" with its model "Runner", wings and tap circle.</summary>
            internal static Runner MakeRunner(Transform canvas, Vector3 pos) {
                GameObject go = Kit.Obj("Player", null, pos, "Player");
                // Euler (0, 90, 0) turns the local forward axis +z to +x, the direction the
                // courses run.
                go.transform.rotation = Quaternion.Euler(0, 90, 0);
                go.Add<CharacterController>();
                go.Add<AudioSource>();
                go.Add<Damagable>();
                // The indexer reads back the clip names given to Kit.Clips, so run and jump must
                // match in both places.
                Animation model = Kit.Clips(Kit.Obj("Runner", go.transform), "run", "jump");
                Animation fei = Kit.Clips(Kit.Obj("chibang", go.transform, null, null, false), "run", "jump");
                Image circle = Kit.Image("tapCircle", canvas);
                TapCircle tap = circle.gameObject.Add<TapCircle>();
                return go.Add<Runner>(r => {
                    r.m_animation = model; r.fei = fei; r.tapCircle = tap; r.gravity = 20;
                    r.runAnimation = model["run"].clip; r.jumpPoseAnimation = model["jump"].clip;
                });
            }

            /// <summary>A coin-run stage: coins, a pit with a hazard in it, a spike and the goal.</summary>
            internal static GameObject JinbiStage(string name, Transform parent, int coins, GameObject effect) {
                Transform s = Kit.Obj(name, parent).transform;
                // The first ground runs from x -5 to 16 and the second from 19 to 80, both with
                // top at y 0. That leaves a gap 3 wide between them.
                Kit.Box(Kit.Obj("dimian", s, new Vector3(5.5f, -0.5f, 0)), new Vector3(21, 1, 4));
                Kit.Box(Kit.Obj("dimian", s, new Vector3(49.5f, -0.5f, 0)), new Vector3(61, 1, 4));
                for (int i = 0; i < coins; i++) {
                    GameObject coin = Kit.Obj("jinbi", s, new Vector3(3 + 1.5f * i, 1, 0));
                    Kit.Box(coin, new Vector3(0.8f, 0.8f, 0.8f), true);
                    coin.Add<AudioSource>();
                    coin.Add<Jinbiami>();
                }
                // The pit trigger spans x 15 to 20 and y -4 to -2, under the gap, so a runner
                // falling through the gap meets its DamagableTrigger.
                GameObject pit = Kit.Obj("xianjing", s, new Vector3(17.5f, -3, 0));
                Kit.Box(pit, new Vector3(5, 2, 4), true);
                pit.Add<DamagableTrigger>();
                // The spike spans y 0 to 0.8 on the ground at x 35. It is solid, not a trigger,
                // and is tagged ci.
                GameObject ci = Kit.Obj("ci", s, new Vector3(35, 0.4f, 0), "ci");
                Kit.Box(ci, new Vector3(1, 0.8f, 1));
                ci.Add<NewDaici>();
                // The goal trigger spans y -1 to 5 at x 55 and is tagged win.
                GameObject goal = Kit.Obj("zhongdian", s, new Vector3(55, 2, 0), "win");
                Kit.Box(goal, new Vector3(1, 6, 4), true);
                goal.Add<PatrolEnemy>(p => p.effectOnCollect = effect);
                return s.gameObject;
            }

            /// <summary>A step 7 wide with hearts ("xin") spread along it, raised by lift above the step.</summary>
            internal static GameObject Ladder(string name, Transform parent, Vector3 pos, int hearts, float lift) {
                GameObject go = Kit.Obj(name, parent, pos);
                Kit.Box(go, new Vector3(7, 0.5f, 2));
                // xs has three positions, so hearts must be 0 to 3. A negative lift selects the
                // default height 0.9; a lift of 0 or more is used as the hearts' y as given.
                float[] xs = { -2, 1.5f, 2.5f };
                for (int i = 0; i < hearts; i++)
                    Kit.Box(Kit.Obj("xin", go.transform, new Vector3(xs[i], lift < 0 ? 0.9f : lift, 0)), new Vector3(0.8f, 0.8f, 0.8f), true);
                return go;
            }

            internal static void Spikes(string name, Vector3 pos) {
                GameObject go = Kit.Obj(name, null, pos);
                // A trigger strip 40 wide and 1 high carrying DamagableTrigger, placed in the
                // scene with no parent.
                Kit.Box(go, new Vector3(40, 1, 4), true);
                go.Add<DamagableTrigger>();
            }
        }
    }
}
