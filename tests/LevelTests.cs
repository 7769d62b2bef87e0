// The level scene "Level-1", played as a player plays it:
// from the main menu (which holds the sound player and the lives timer the level uses), with the
// start button, touches, clicks, Escape and the runner running into what the course holds (see
// example/Scenes/Level1.cs for the course of each level).
using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests {
    public class LevelTests : GameTest {
        /// <summary>
        /// The scene's Menuzhengchang instance; after a reload it is a new object, which the
        /// restart test uses to see that the reload happened.
        /// </summary>
        static Menuzhengchang M { get { return Menuzhengchang.instece; } }
        /// <summary>
        /// The first runner; the second runner of two-runner levels is player[1].
        /// </summary>
        static Runner P { get { return M.player[0]; } }
        static string Scene { get { return SceneManager.GetActiveScene().name; } }

        /// <summary>Opens the menu, chooses the level as the level select saves it, and loads Level-1 as its Start button does.</summary>
        static void Enter(int level, params (string key, int value)[] prefs) {
            Load(Scenes.Menu, prefs);
            // Cleared after the menu loads so later asserts see only the level's lines.
            Debug.log.Clear();
            // The scene is always Level-1 and levleguanka alone picks the course, so Enter(2)
            // builds Levle2(Clone).
            PlayerPrefs.SetInt("levleguanka", level);
            SceneManager.LoadScene("Level-1");
            // Two frames let the loaded scene start before the test goes on.
            Host.Step(2);
        }

        /// <summary>Presses Start and waits out the countdown.</summary>
        static void Play() {
            Click("Canvas/startBtn");
            // The countdown 3, 2, 1 and the idle wait after it take about 4.4 s, within the 6 s
            // allowed.
            Assert.True(Until(() => P.m_state == Runner.State.RUN, 6), "the runner never started");
        }

        /// <summary>
        /// seconds × 60 steps, so the default 10 s is 600 frames. The result is returned rather
        /// than asserted, so callers add their own message or use it for a wait whose end may not
        /// come.
        /// </summary>
        static bool Until(Func<bool> done, float seconds = 10) {
            for (int i = 0; i < seconds * 60 && !done(); i++) Host.Step();
            return done();
        }

        /// <summary>
        /// Fails with the target x when the runner has not reached it within 10 s.
        /// </summary>
        static void RunTo(float x) { Assert.True(Until(() => P.transform.position.x >= x), "the runner did not reach x " + x); }

        /// <summary>
        /// The touch is held one frame and released one frame. Its y decides which runner jumps on
        /// two-runner levels: 200 the first and 500 player[1], as level 7 shows.
        /// </summary>
        static void Tap(float y) {
            Host.TouchDown(new Vector2(640, y));
            Host.Step();
            Host.TouchUp();
            Host.Step();
        }

        /// <summary>Taps and returns the seconds until the runner is back on the ground.</summary>
        static float Jump() {
            Tap(200);
            // Timing starts after the tap's two frames and ends on the first frame the runner is
            // below y = 1.01; not landing within 3 s fails the test.
            float start = Time.time;
            Assert.True(Until(() => P.transform.position.y < 1.01f, 3), "the runner did not land");
            return Time.time - start;
        }

        /// <summary>
        /// A one-frame mouse click at the tap's point, used where the mouse gives the jump, such as
        /// the air jump with wings.
        /// </summary>
        static void Mouse() {
            Host.MouseDown(new Vector3(640, 200, 0));
            Host.Step();
            Host.MouseUp();
            Host.Step();
        }

        /// <summary>
        /// The error lines go into the failure message.
        /// </summary>
        static void NoErrors() { Assert.True(Errors().Length == 0, string.Join("\n", Errors())); }

        /// <summary>
        /// GameObject.Find returns only active objects, so Shown is false for a hidden or missing
        /// path.
        /// </summary>
        static bool Shown(string path) { return GameObject.Find(path) != null; }

        /// <summary>
        /// Counts OnEnable calls; added to an active object it counts 1 at once, so any count above
        /// 1 means the object was switched off and on.
        /// </summary>
        class EnableCount : MonoBehaviour { public int enables; void OnEnable() { enables++; } }

        // The overlay hides at the end of "beijing".
        [Fact]
        public void StartFromTheLevelSelectCountsDownSavesTheAttemptAndTheTutorialJumpClearsTheSpike() {
            Load(Scenes.Menu);
            Click("Canvas/Main/Kaishi");
            Host.Run(1);
            // Level-1's tile is chosen, then Kaishi on the level panel loads the level.
            Click("Canvas/Levels/Table/content/Level-1");
            Click("Canvas/Levels/Kaishi");
            Host.Step();
            Assert.Equal("Level-1", Scene);
            // The object tagged win belongs to the course built for level 1.
            Assert.Equal("Levle1(Clone)", GameObject.FindWithTag("win").transform.parent.gameObject.name);
            Assert.True(Shown("Canvas/beijing"));
            Host.Run(0.6f);
            Assert.False(Shown("Canvas/beijing"));

            Click("Canvas/startBtn");
            // After Start the countdown shows sprite 3, then 2 and 1 about a second apart, and
            // zantingBtn stays off until the run begins.
            Assert.Equal("3", M.daoshu.sprite.name);
            Assert.False(M.zantingBtn.enabled);
            Host.Run(1.1f);
            Assert.Equal("2", M.daoshu.sprite.name);
            Host.Run(1);
            Assert.Equal("1", M.daoshu.sprite.name);
            Host.Run(1);
            // The attempt count for level 1 is saved when the count ends and shown after the
            // BENLEVLECICHU text.
            Assert.Equal(1, PlayerPrefs.GetInt("tiaozhancishu1"));
            Assert.Equal(Language.Get("BENLEVLECICHU") + "1", M.tiaozhancishu.text);
            Assert.Equal(Runner.State.IDLE, P.m_state);
            // A further 1.3 s after the count brings RUN.
            Host.Run(1.3f);
            Assert.Equal(Runner.State.RUN, P.m_state);
            Assert.True(M.zantingBtn.enabled);

            // The runner stops by itself at the first hint, shows TIP001 and saves Level1ts-1.
            Assert.True(Until(() => P.m_state == Runner.State.IDLE));
            Assert.Equal(Language.Get("TIP001"), M.duihuaneirong.text);
            Assert.Equal(1, PlayerPrefs.GetInt("Level1ts-1"));
            Host.Run(0.6f);
            // After 0.6 s the jump button is pressed; reaching x 27 still enabled means the jump
            // carried the runner over the spike.
            Click("Canvas/startBtnJUMP");
            RunTo(27);
            Assert.True(P.enabled);
            Assert.False(Shown("Canvas/DuihuaUI"));
            NoErrors();
        }

        // Btnchuanzhi reads the level from "levleguanka".
        [Fact]
        public void TouchJumpsWithTapCircleAndSoundAndTheBestProgressIsSaved() {
            Enter(2);
            Play();
            // A tap at x 3 lifts the runner above y 2 within 0.2 s.
            RunTo(3);
            Tap(200);
            Host.Run(0.2f);
            Assert.True(P.transform.position.y > 2);
            // The tap circle is green when a single runner jumps; level 7 shows blue and red for
            // its two runners.
            Assert.Equal(Color.green, GameObject.Find("Canvas/tapCircle").GetComponent<Image>().color);
            Assert.Contains(P.GetComponent<AudioSource>().played, s => s.clipName == "jump4");
            RunTo(20);
            Host.Step();
            // The HUD shows a percent such as "41%"; at x 20 it reads 40 to 42.
            int percent = int.Parse(M.julis.text.TrimEnd('%'));
            Assert.InRange(percent, 40, 42);
            // wancheng2 holds the same percent, while levlescro2, a string, may be up to one
            // higher; zuigaojindu shows it after the ZUIGAIFEN text.
            Assert.Equal(percent, PlayerPrefs.GetInt("wancheng2"));
            Assert.InRange(int.Parse(PlayerPrefs.GetString("levlescro2")), percent, percent + 1);
            Assert.Equal(Language.Get("ZUIGAIFEN") + PlayerPrefs.GetString("levlescro2") + "%", GameObject.Find("Canvas/zuigaojindu").GetComponent<Text>().text);
            NoErrors();
        }

        [Fact]
        public void RunningThroughCoinsFliesThemToTheCounterAndSavesThem() {
            // Starts with 10 coins saved.
            Enter(2, ("jinbishu", 10));
            Play();
            RunTo(11);
            Host.Run(0.7f);
            // The three coins before x 11 reach the counter within 0.7 s: 10 + 3 = 13, saved and
            // shown, and the jinbis group is left empty.
            Assert.Equal(13, PlayerPrefs.GetInt("jinbishu"));
            Assert.Equal("13", M.jinbiTex.text);
            Assert.Empty(GameObject.Find("Levle2(Clone)/jinbis").transform.Cast<Transform>());
            NoErrors();
        }

        [Fact]
        public void SpikeKillsInSlowMotionAndTheFailurePanelShowsAttemptsStampPercentAndReviveButtons() {
            // Three video plays left, which the results panel shows as "(3)".
            Enter(2, ("shipincishu", 3));
            Play();
            // With no tap the runner hits the spike and is disabled.
            Assert.True(Until(() => !P.enabled));
            Host.Step();
            // One frame later time runs slowed, between 0.01 and 0.5.
            Assert.InRange(Time.timeScale, 0.01f, 0.5f);
            Assert.True(P.GetComponent<Damagable>().issiwang);
            Assert.True(Until(() => Shown("Canvas/shibaiUI/fuhuoBtn")));
            // Time is back to 1 by the time the revive button shows, and the runner model is
            // hidden.
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Shown("Player/Runner"));
            Assert.Equal("1", M.gameJindu.text);
            // The stamp sprite loseen, the shown 42% and the saved wancheng2 agree; the Chinese
            // test gets the sprite lose.
            Assert.Equal("loseen", M.gaizhang.sprite.name);
            Assert.Equal("42%", M.jindushu.text);
            Assert.Equal(42, PlayerPrefs.GetInt("wancheng2"));
            Assert.Equal(Language.Get("GAMELEVEL") + "2", M.shuomings.text);
            Assert.True(Shown("Canvas/shibaiUI/RestartBtn") && Shown("Canvas/shibaiUI/fanhuiBtns"));
            // The next-level and share buttons stay hidden here; the share button shows in
            // Chinese.
            Assert.False(Shown("Canvas/shibaiUI/RestartBtn2"));
            Assert.False(Shown("Canvas/shibaiUI/fenxiangBtn"));
            Assert.Equal(Language.Get("SHIPIN") + "(3)", M.shipintext.text);
            NoErrors();
        }

        [Fact]
        public void ReviveSpendsALifeAndPutsTheRunnerBackAtTheCheckpoint() {
            Enter(2);
            Play();
            RunTo(15);
            // Passing x 15 has saved the checkpoint x 14.
            Assert.Equal(14f, PlayerPrefs.GetFloat("xzzuobiao"));
            // The air time of this jump is kept to compare with the jump after the revive.
            float airTime = Jump();
            Assert.True(Until(() => Shown("Canvas/shibaiUI/fuhuoBtn")));
            int lives = PlayerPrefs.GetInt("Fuel");
            Click("Canvas/shibaiUI/fuhuoBtn");
            // The revive spends one Fuel.
            Assert.Equal(lives - 1, PlayerPrefs.GetInt("Fuel"));
            Assert.False(Shown("Canvas/shibaiUI"));
            Assert.True(Until(() => Shown("Canvas/fuhuoquedong3"), 4));
            // The runner is back at x 14, enabled, not dead and with its model shown, waiting for
            // fuhuoquedong3.
            Assert.Equal(14f, P.transform.position.x, 2);
            Assert.True(P.enabled && P.GetComponent<CharacterController>().enabled);
            Assert.False(P.GetComponent<Damagable>().issiwang);
            Assert.True(GameObject.Find("Player/Runner").activeSelf);
            Click("Canvas/fuhuoquedong3");
            Host.Run(0.5f);
            Assert.Equal(Runner.State.RUN, P.m_state);
            // Half a second after the click it runs again and is past x 16.
            Assert.True(P.transform.position.x > 16);
            RunTo(19.5f);
            Assert.Equal(airTime, Jump(), 2);                     // the jump of a first run, over the spike
            Assert.True(P.enabled && P.transform.position.x > 23);
            NoErrors();
        }

        // The overlay's "beijing2" loads the menu.
        [Fact]
        public void ReachingTheGoalUnlocksTheNextLevelPaysTheFirstClearBonusAndNextLevelGoesToTheLevelSelect() {
            Enter(2);
            Play();
            RunTo(19.5f);
            Tap(200);
            // The jump at 19.5 clears the spike, and x 50.5 is past the goal.
            RunTo(50.5f);
            Host.Run(0.3f);
            // yanhua(Clone) appears at the goal and zantingBtn is turned off.
            Assert.True(Shown("yanhua(Clone)"));
            Assert.False(M.zantingBtn.enabled);
            Assert.True(Until(() => Shown("Canvas/firstgameUI"), 8));
            Assert.True(P.enabled);
            Assert.Equal(Runner.State.WIN, P.m_state);
            // Winning unlocks Level-3 and marks First-2 as level 2's first clear.
            Assert.Equal(1, PlayerPrefs.GetInt("Level-3"));
            Assert.Equal(1, PlayerPrefs.GetInt("First-2"));
            int coins = PlayerPrefs.GetInt("jinbishu"), lives = PlayerPrefs.GetInt("Fuel");
            // lingqu adds 300 coins and one Fuel and saves First-JL2.
            Click("Canvas/firstgameUI/lingqu");
            Host.Run(2.5f);
            Assert.Equal(coins + 300, PlayerPrefs.GetInt("jinbishu"));
            Assert.Equal(lives + 1, PlayerPrefs.GetInt("Fuel"));
            Assert.Equal(1, PlayerPrefs.GetInt("First-JL2"));
            // The results panel then shows its winning form: the NEXTLEVEL text, the winen stamp,
            // X300 coins and no revive.
            Assert.True(Until(() => Shown("Canvas/shibaiUI/RestartBtn2")));
            Assert.Equal(Language.Get("NEXTLEVEL"), M.xiayiguan.text);
            Assert.Equal("winen", M.gaizhang.sprite.name);
            Assert.Equal("X300", M.bencijinbiTex.text);
            Assert.False(Shown("Canvas/shibaiUI/fuhuoBtn"));
            Click("Canvas/shibaiUI/RestartBtn2");
            // RestartBtn2 sets xiayiguan to 1 before the menu loads.
            Assert.Equal(1, PlayerPrefs.GetInt("xiayiguan"));
            Assert.True(Until(() => Scene == Scenes.Menu, 2));
            NoErrors();
        }

        // Gravity flip, wings, spring and camera.
        [Fact]
        public void GravityFlipRunsOnTheCeilingAndBackAndWingsWithASpringLaunchTheRunnerAndRaiseTheCamera() {
            Enter(3);
            Play();
            // The HUD position before the flip.
            Vector3 hud = M.jindu.position;
            RunTo(23);
            Host.Run(0.5f);
            // Half a second after x 23 the runner is above y 5 with fisfangjump -1, and the jindu
            // HUD has moved to jinduPOS.
            Assert.True(P.transform.position.y > 5, "on the ceiling: " + P.transform.position);
            Assert.Equal(-1, P.fisfangjump);
            Assert.Equal(M.jinduPOS.position, M.jindu.position);
            RunTo(35);
            Host.Run(1);
            // A second after x 35 it is back on the ground near y 1, fisfangjump is 1 and the HUD
            // is back.
            Assert.InRange(P.transform.position.y, 0.9f, 1.1f);
            Assert.Equal(1, P.fisfangjump);
            Assert.Equal(hud, M.jindu.position);

            Enter(4);
            Play();
            RunTo(17);
            // At x 17 of level 4 the runner wears chibang and maxNomJumps is 5000.
            Assert.True(GameObject.Find("Player/Runner/GameObject/stickman/chibang") != null);
            Assert.Equal(5000, P.maxNomJumps);
            float camY = GameObject.Find("Camera").transform.position.y;
            RunTo(23);
            // The mouse press at x 23; 1.2 s later FollowPlayer's zhengfu is 16 and the camera has
            // risen by 16.
            Mouse();
            Host.Run(1.2f);
            Assert.Equal(16f, GameObject.Find("Camera").GetComponent<FollowPlayer>().zhengfu);
            Assert.Equal(camY + 16, GameObject.Find("Camera").transform.position.y, 2);
            Assert.True(P.transform.position.y > 7, "launched: " + P.transform.position);
            NoErrors();
        }

        // Teleport, leaf, the second runner with split-screen input, moving pieces and culling.
        [Fact]
        public void TeleportLeafSecondRunnerAndMovingPiecesDoWhatTheCourseAsks() {
            Enter(5);
            Play();
            int lives = PlayerPrefs.GetInt("Fuel");
            RunTo(16);
            // Three frames after x 16 the runner is between x 30 and 31.
            Host.Step(3);
            Assert.InRange(P.transform.position.x, 30, 31);
            RunTo(37);
            // By x 37 Zhuanji5 is 1 and Fuel has grown by 2.
            Assert.Equal(1, PlayerPrefs.GetInt("Zhuanji5"));
            Assert.Equal(lives + 2, PlayerPrefs.GetInt("Fuel"));
            Assert.True(Shown("Canvas/shu"));

            Enter(7);
            Play();
            Runner p2 = M.player[1];
            // The second runner starts inactive.
            Assert.False(p2.gameObject.activeSelf);
            RunTo(10);
            Host.Run(0.3f);
            // It appears after x 10, above y 3.
            Assert.True(p2.gameObject.activeSelf);
            Assert.True(p2.transform.position.y > 3);
            Host.Run(1.7f);
            // A tap at y 500 jumps only player[1], with a blue circle; a tap at y 200 jumps only
            // the first runner, with red.
            Tap(500);
            Host.Run(0.2f);
            Assert.True(p2.transform.position.y > 2 && P.transform.position.y < 1.1f);
            Assert.Equal(Color.blue, GameObject.Find("Canvas/tapCircle").GetComponent<Image>().color);
            Host.Run(0.8f);
            Tap(200);
            Host.Run(0.2f);
            Assert.True(P.transform.position.y > 2 && p2.transform.position.y < 1.1f);
            Assert.Equal(Color.red, GameObject.Find("Canvas/tapCircle").GetComponent<Image>().color);
            RunTo(47);
            // At x 47 the second runner is inactive again.
            Assert.False(p2.gameObject.activeSelf);

            // tiaoyueli 10 gives the waiting runner under kaishi/daoju its chibang and an idle
            // animation.
            Enter(8, ("tiaoyueli", 10));
            Assert.True(Shown("kaishi/daoju/Runner/GameObject/stickman/chibang"));
            Assert.True(GameObject.Find("kaishi/daoju/Runner/GameObject/stickman").GetComponent<Animation>().IsPlaying("idle"));
            ParticleSystem trail = GameObject.Find("Player/houlou").GetComponent<ParticleSystem>();
            Assert.True(trail.isPlaying);
            // The houlou trail plays, with its force in world space.
            Assert.Equal(ParticleSystemSimulationSpace.World, trail.forceOverLifetime.space);
            Transform lift = GameObject.Find("shengjiang/15x15roadyidong").transform, back = GameObject.Find("huitou").transform;
            // The lift's starting height, compared after the frames below.
            float liftY = lift.localPosition.y;
            Assert.True(Shown("tishiUI/near") && !Shown("tishiUI/far"));
            Transform course = GameObject.FindWithTag("win").transform.parent;
            // The course holds an inactive child named di.
            Assert.Contains(course.Cast<Transform>(), c => c.gameObject.name == "di" && !c.gameObject.activeSelf);
            Transform spawner = GameObject.Find("jiazai").transform;
            EnableCount culled = spawner.gameObject.AddComponent<EnableCount>();   // out of view, kept on
            var spawned = new System.Collections.Generic.HashSet<GameObject>();
            // 180 frames, 3 s: every child jiazai spawns, apart from qidian, stays right of x 36,
            // and huitou keeps within 3.6 of x 30.
            for (int i = 0; i < 180; i++) {
                Host.Step();
                foreach (Transform c in spawner)
                    if (c.gameObject.name != "qidian") { spawned.Add(c.gameObject); Assert.True(c.position.x > 36); }
                Assert.InRange(back.position.x, 26.4f, 33.6f);
            }
            // Three or four children in those 3 s.
            Assert.InRange(spawned.Count, 3, 4);
            Assert.Equal(1, culled.enables);                     // never switched off and on again
            // The lift has moved and xuanzhuan has turned.
            Assert.NotEqual(liftY, lift.localPosition.y);
            Assert.NotEqual(Quaternion.identity, GameObject.Find("xuanzhuan").transform.rotation);
            NoErrors();
        }

        // Hints and the story talks.
        [Fact]
        public void HintsStopTheRunnerUntilTappedAndStoryTalksShowTheirLines() {
            Enter(9);
            Play();
            // On level 9 the runner stops at a hint showing TIP009 with DuihuaUI and shou.
            Assert.True(Until(() => P.m_state == Runner.State.IDLE));
            Assert.Equal(Language.Get("TIP009"), M.duihuaneirong.text);
            Assert.True(Shown("Canvas/DuihuaUI") && Shown("Canvas/shou"));
            Host.Run(0.6f);
            // After 0.6 s, fuhuoquedong3, the button the revive also uses, sends the runner on and
            // hides DuihuaUI.
            Click("Canvas/fuhuoquedong3");
            Host.Run(0.3f);
            Assert.Equal(Runner.State.RUN, P.m_state);
            Assert.False(Shown("Canvas/DuihuaUI"));

            Enter(11);
            Play();
            // On level 11 the runner stops without DuihuaUI; the talk plays on the duihua TextMesh
            // instead.
            Assert.True(Until(() => P.m_state == Runner.State.IDLE));
            Assert.False(Shown("Canvas/DuihuaUI"));
            Host.Run(1.1f);
            // DUIHUA010 after 1.1 s, DUIHUA011 4.5 s later.
            Assert.Equal(Language.Get("DUIHUA010"), GameObject.Find("duihua/duihua/ying").GetComponent<TextMesh>().text);
            Host.Run(4.5f);
            Assert.Equal(Language.Get("DUIHUA011"), GameObject.Find("duihua/duihua/ying").GetComponent<TextMesh>().text);
            // The object tagged didi has no parent by then.
            Assert.Null(GameObject.FindWithTag("didi").transform.parent);
            NoErrors();
            Enter(11);
            // On a fresh entry, before Start, no active object carries the didi tag.
            Assert.Null(GameObject.FindWithTag("didi"));
        }

        [Fact]
        public void PauseFreezesTheRunResumeAndEscapeMenuGoOnAndBackLeavesForTheMenu() {
            Enter(2);
            Play();
            Click("Canvas/zanting");
            // zanting stops time and puts zantingami in PauseIn.
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal("PauseIn", M.zantingami.currentState);
            float x = P.transform.position.x;
            // A second of frames leaves the paused runner where it was.
            Host.Run(1);
            Assert.Equal(x, P.transform.position.x);
            // jixu restores time to 1 and the runner moves on.
            Click("Canvas/zantingUI/jixu");
            Assert.Equal(1f, Time.timeScale);
            Host.Run(0.2f);
            Assert.True(P.transform.position.x > x);

            // Escape during the run pauses and draws the GUI Resume button; after its click and
            // two frames time runs again.
            Host.KeyDown(KeyCode.Escape);
            Host.Step();
            Host.KeyUp(KeyCode.Escape);
            Host.Step();
            Assert.Equal(0f, Time.timeScale);
            Assert.Contains(GUIHost.Buttons, b => b.text == "Resume");
            GUIHost.Click("Resume");
            Host.Step(2);
            Assert.Equal(1f, Time.timeScale);

            Click("Canvas/zanting");
            Click("Canvas/zantingUI/fanhui");
            // fanhui sets backMenu to 1 and the menu loads within 2 s.
            Assert.Equal(1, PlayerPrefs.GetInt("backMenu"));
            Assert.True(Until(() => Scene == Scenes.Menu, 2));
        }

        [Fact]
        public void LevelPictureIsWrittenAsPngAndBulletCommentsComeFromTheirTextAndCrossTheScreen() {
            Enter(6);
            // Level 6's goal, tagged win, carries a PatrolEnemy that captures a 64x36 rect;
            // DamagableTrigger.Jieping writes the second picture.
            GameObject.FindWithTag("win").GetComponent<PatrolEnemy>().CaptureScreen(Camera.main, new Rect(0, 0, 64, 36));
            UnityEngine.Object.FindObjectOfType<DamagableTrigger>().Jieping();
            foreach (string file in new[] { "Leveltupian6.png", "Screenshot.png" }) {
                byte[] png = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, file));
                // Both files start with the first four bytes of the PNG signature.
                Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4).ToArray());
            }

            string[] lines = Resources.Load<TextAsset>("danmu").text.Split('\n');
            M.danmu.SetActive(true);
            // Starting the danmu after activating its object fills it with Text children by the
            // next frame.
            M.danmu.GetComponent<DanmuCon>().Kaishidanmu();
            Host.Step();
            Text[] shown = M.danmu.transform.Cast<Transform>().Select(t => t.GetComponent<Text>()).Where(t => t != null).ToArray();
            Assert.NotEmpty(shown);
            // Each shown text is one of the danmu file's lines.
            Assert.All(shown, t => Assert.Contains(t.text, lines));
            float x0 = shown[0].transform.position.x;
            Host.Run(0.5f);
            // Within half a second the first text has moved more than 150 left or is gone, and 4 s
            // later it is gone; == null follows Unity's destroyed-object rule.
            Assert.True(shown[0] == null || shown[0].transform.position.x < x0 - 150);
            Host.Run(4);
            Assert.True(shown[0] == null);
            NoErrors();
        }

        // A coin touched by both runners starts its flight once.
        [Fact]
        public void CoinsRunThroughByBothRunnersCountOnce() {
            // Level 31 has both runners active from the start.
            Enter(31);
            Assert.True(M.player[1].gameObject.activeSelf);
            Play();
            RunTo(11);
            // Both runners reach the coins by x 11.
            Assert.True(M.player[1].transform.position.x > 10);
            Host.Run(0.7f);
            // Three coins, each counted once, though both runners pass them.
            Assert.Equal(3, PlayerPrefs.GetInt("jinbishu"));
            NoErrors();
        }

        // A click on the dialogue box shows its whole text at once (the last level's winning talk).
        [Fact]
        public void WinningTheLastSingleRunnerLevelPlaysTheTalkAndAClickShowsTheBoxTextAtOnce() {
            Enter(30);
            Play();
            // 2.2 s after x 50, Level-31 is unlocked, jialevle is 1 and Winduihua shows.
            RunTo(50);
            Host.Run(2.2f);
            Assert.Equal(1, PlayerPrefs.GetInt("Level-31"));
            Assert.Equal(1, PlayerPrefs.GetInt("jialevle"));
            Assert.True(Shown("Canvas/Winduihua"));
            // The talk may run up to 25 s before fuhuiUI shows.
            Assert.True(Until(() => Shown("Canvas/fuhuiUI"), 25));
            Host.Run(0.3f);
            Text box = M.fuhuiUI.GetComponent<DuihuaKuangUI>().text;
            string all = Language.Get("DUIHUA042");
            // 0.3 s in, the box is still typing and shorter than DUIHUA042.
            Assert.True(box.text.Length < all.Length);
            Click("Canvas/fuhuiUI");
            Host.Run(0.5f);
            Assert.Equal(all, box.text);                         // the typing stops at the whole text
            NoErrors();
        }

        // Rules the revive rests on: no checkpoint reached, no revive; no lives, the shop. And the shop in
        // the level: the in-level shop's video gives five lives; the lives handlers spend one, raise
        // the maximum, and hold the buttons while a purchase is pending.
        [Fact]
        public void TrapBeforeTheCheckpointOffersNoReviveAndReviveWithoutLivesOpensTheShopWhereTheVideoAndHandlersGiveLives() {
            Enter(6, ("Fuel", 0));                               // the lives timer lives on into the next entry
            Play();
            Assert.True(Until(() => !P.enabled));
            // xzzuobiao 0 means no checkpoint was reached before level 6's trap.
            Assert.Equal(0f, PlayerPrefs.GetFloat("xzzuobiao"));
            Assert.True(Until(() => Shown("Canvas/shibaiUI/RestartBtn2")));
            // The results offer RestartBtn2 and fanhuiBtns2 but no revive, and the percent shown
            // is the saved wancheng6.
            Assert.True(Shown("Canvas/shibaiUI/fanhuiBtns2"));
            Assert.False(Shown("Canvas/shibaiUI/fuhuoBtn"));
            Assert.Equal(PlayerPrefs.GetInt("wancheng6") + "%", M.jindushu.text);

            Enter(2);
            Play();
            // Level 2's spike, with Fuel still 0.
            Assert.True(Until(() => Shown("Canvas/shibaiUI/fuhuoBtn")));
            Click("Canvas/shibaiUI/fuhuoBtn");
            // With no lives the revive opens the shop in shopIN, spends nothing and leaves
            // shibaiUI behind it.
            Assert.True(Shown("Canvas/shop"));
            Assert.Equal("shopIN", M.shopami.currentState);
            Assert.Equal(0, PlayerPrefs.GetInt("Fuel"));
            Assert.True(Shown("Canvas/shibaiUI"));
            Host.Step();
            // ranliao shows lives over the maximum: 0 of 5.
            Assert.Equal("0/5", GameObject.Find("Canvas/shop/ranliao").GetComponent<Text>().text);
            Click("Canvas/shop/shipin");
            // The shop's shipin gives 5 lives.
            Assert.Equal(5, PlayerPrefs.GetInt("Fuel"));
            Xianshi lives = Find("Canvas/shop").GetComponent<Xianshi>();
            // Xiaohao spends one, 5 to 4, and adds one entry to FuelReloadTimes.
            lives.Xiaohao();
            Assert.Equal((4, 1), (PlayerPrefs.GetInt("Fuel"), PlayerPrefs.GetString("FuelReloadTimes").Split(',').Length));
            // Ranliaoshangxian raises MAX_FUEL to 6, shown as 4/6 after a frame.
            lives.Ranliaoshangxian();
            Host.Step();
            Assert.Equal((6, "4/6"), (PlayerPrefs.GetInt("MAX_FUEL"), Find("Canvas/shop/ranliao").GetComponent<Text>().text));
            // GoumaiBtn disables goumaiBtn and fanhuiBtn until Fafangwupin, which enables them
            // again and adds 5: 4 + 5 = 9.
            lives.GoumaiBtn();
            Assert.False(lives.goumaiBtn.enabled || lives.fanhuiBtn.enabled);
            lives.Fafangwupin();
            Assert.True(lives.goumaiBtn.enabled && lives.fanhuiBtn.enabled);
            Assert.Equal(9, PlayerPrefs.GetInt("Fuel"));
            // guanbi hides the shop within 0.6 s.
            Click("Canvas/shop/guanbi");
            Host.Run(0.6f);
            Assert.False(Shown("Canvas/shop"));
            NoErrors();
        }

        // Rules of the results buttons in Chinese: the video reward and the share through the plugin.
        [Fact]
        public void VideoButtonPaysCoinsAndCountsDownAndShareAsksThePlugin() {
            // Set before Enter so the menu and the level load in Chinese.
            PlayerPrefs.SetString("YUYAN", "ZH");
            Enter(2, ("shipincishu", 3), ("jinbishu", 100));
            Play();
            // In Chinese the failure panel shows fenxiangBtn, with the stamp lose and a non-empty
            // fenxianghua.
            Assert.True(Until(() => Shown("Canvas/shibaiUI/fenxiangBtn"), 15));
            Assert.Equal("lose", M.gaizhang.sprite.name);
            Assert.NotEqual("", M.fenxianghua.text);
            Click("Canvas/shibaiUI/shipinbofang");
            // The saved 100, plus the 3 coins level 2 gives before its spike (10 became 13 in the
            // coin test), plus 2000 for the video: 2103; shipincishu drops from 3 to 2 and the
            // button hides.
            Assert.Equal(103 + 2000, PlayerPrefs.GetInt("jinbishu"));
            Assert.Equal(2, PlayerPrefs.GetInt("shipincishu"));
            Assert.Equal(Language.Get("SHIPIN") + "(2)", M.shipintext.text);
            Assert.False(Shown("Canvas/shibaiUI/shipinbofang"));
            M.Jinbipao();                                        // a coin after the video adds to the reward
            Assert.Equal(103 + 2000 + 1, PlayerPrefs.GetInt("jinbishu"));
            Click("Canvas/shibaiUI/fenxiangBtn");
            // The share click reaches the plugin as WeixinFenxianghaoyou(), found in its Calls
            // list.
            Assert.Contains("WeixinFenxianghaoyou()", StandIn.PluginStandIn.Calls);
            NoErrors();
        }

        // Rule of the goals (PatrolEnemy; Sanshiguan on level 30): a body that is not a runner starts nothing.
        [Theory]
        [InlineData(2)]
        [InlineData(30)]
        public void AGoalIgnoresABodyThatIsNotARunner(int level) {
            Enter(level);
            Play();
            // A gravity-free box with a Rigidbody placed at the goal's position.
            Host.Build(() => Kit.Box(Kit.Obj("box", null, GameObject.FindWithTag("win").transform.position), Vector3.one).gameObject.AddComponent<Rigidbody>().useGravity = false);
            Host.Run(1.5f);
            // 1.5 s later zantingBtn is still on and the runner still runs: the box started
            // nothing.
            Assert.True(M.zantingBtn.enabled);
            Assert.Equal(Runner.State.RUN, P.m_state);
            NoErrors();
        }

        // Rule of jump level 10: wings, and the jump moves to the mouse (a tap, as the phone simulates
        // the mouse with touches) with one jump in the air.
        [Fact]
        public void JumpLevelTenGivesWingsAndATapJumpsWithAnAirJumpByMouse() {
            Enter(2, ("tiaoyueli", 10));
            // The wings show before Start.
            Assert.True(Shown("Player/Runner/GameObject/stickman/chibang"));
            Play();
            RunTo(2);
            Tap(200);
            Host.Run(0.1f);
            // A tap at x 2 lifts the runner above 1.5 within 0.1 s.
            Assert.True(P.transform.position.y > 1.5f, "a tap jumps: " + P.transform.position);
            // The mouse press in the air jumps again; over the next 60 frames the highest point
            // reaches 4.5 to 6.
            Mouse();
            float top = 0;
            for (int i = 0; i < 60; i++) { Host.Step(); top = Math.Max(top, P.transform.position.y); }
            Assert.InRange(top, 4.5f, 6);
            // A third press gives no jump: 0.2 s later the runner is more than 0.5 below its
            // highest point.
            Mouse();
            Host.Run(0.2f);
            Assert.True(P.transform.position.y < top - 0.5f);
            NoErrors();
        }

        // "beijing3" plays the level again; the pause panel's gym and shop exits set the menu's return flags.
        [Fact]
        public void RestartReloadsTheLevelAndGymAndShopExitsLeaveForTheMenuWithTheirFlags() {
            Enter(2);
            Play();
            Menuzhengchang first = M;
            Click("Canvas/zanting");
            Click("Canvas/zantingUI/chongxin");
            // chongxin reloads the scene, so M becomes a new Menuzhengchang within 2 s while the
            // scene and its course, Levle2(Clone), stay the same.
            Assert.True(Until(() => M != first, 2));
            Assert.Equal("Level-1", Scene);
            Assert.Equal("Levle2(Clone)", GameObject.FindWithTag("win").transform.parent.gameObject.name);
            Host.Step();
            // Time runs at 1 again after the reload from the pause, and startBtn and beijing show
            // as they do on entry.
            Assert.Equal(1f, Time.timeScale);
            Assert.True(Shown("Canvas/startBtn") && Shown("Canvas/beijing"));
            Play();
            // The second Start counts a second attempt.
            Assert.Equal(2, PlayerPrefs.GetInt("tiaozhancishu2"));

            Click("Canvas/zanting");
            Click("Canvas/zantingUI/jianshen");
            // jianshen sets isexittili to 1, then the menu loads.
            Assert.Equal(1, PlayerPrefs.GetInt("isexittili"));
            Assert.True(Until(() => Scene == Scenes.Menu, 2));

            // Entered again without Start; shangdian sets isexittilishop to 1.
            Enter(2);
            Click("Canvas/zanting");
            Click("Canvas/zantingUI/shangdian");
            Assert.Equal(1, PlayerPrefs.GetInt("isexittilishop"));
            Assert.True(Until(() => Scene == Scenes.Menu, 2));
            NoErrors();
        }
    }
}
