// The gym mini-games JINBI, TILI and JUMP, entered from the main menu as a player enters them (the
// sound player and the lives timer come along from there), then the rules they rest on.
using System;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests {
    public class GymTests : GameTest {
        /// <summary>
        /// Screen point for taps and mouse presses; Touch keeps the same height of 300 but takes
        /// its own x.
        /// </summary>
        static readonly Vector2 Spot = new Vector2(640, 300);

        /// <summary>Starts at the main menu and enters a gym game through the gym screen, as a player does.</summary>
        static void Enter(string scene, params (string key, int value)[] prefs) {
            // The preferences are written before any scene loads, so the menu and the game read
            // them from their first frame.
            foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
            Load(Scenes.Menu, ("DAY", DateTime.Now.Day));        // today's tries are not refilled
            Click("Canvas/Main/Jianshen");
            Host.Run(1);
            Click("Canvas/Gym/" + scene);
            Host.Run(1);
            // Each gym button leads to the scene with the button's own name, so a wrong route
            // fails here rather than in a later check.
            Assert.Equal(scene, SceneManager.GetActiveScene().name);
            // Drops whatever the menu and the gym screen logged, so only messages from the game
            // scene remain in Debug.log.
            Debug.log.Clear();
        }

        /// <summary>
        /// Each game keeps its controller on the object named Canvas, e.g. JinbiUIckongzhi for
        /// JINBI and DuanlianTili for TILI.
        /// </summary>
        static T Ui<T>() { return Find("Canvas").GetComponent<T>(); }
        /// <summary>
        /// Looked up on every use, because a restart replaces the scene's objects (see the NotSame
        /// check in the TILI run) and a cached Transform would go stale.
        /// </summary>
        static Transform Player { get { return Find("Player").transform; } }

        static void RunTo(float x) {
            // Stops at the first frame at or past x, or after 900 frames; the range check then
            // fails if the runner never got there or moved more than one unit in that last frame.
            for (int i = 0; i < 900 && Player.position.x < x; i++) Host.Step();
            Assert.InRange(Player.position.x, x, x + 1);
        }

        /// <summary>
        /// Down and up each get their own frame, so the game sees both the press and the release.
        /// </summary>
        static void Tap() { Host.TouchDown(Spot); Host.Step(); Host.TouchUp(); Host.Step(); }

        /// <summary>
        /// Holds a finger at the given x for the whole time; the TILI tests use 0 for the left edge
        /// and 1280 for the right.
        /// </summary>
        static void Touch(float x, float seconds) { Host.TouchDown(new Vector2(x, 300)); Host.Run(seconds); Host.TouchUp(); Host.Step(); }

        /// <summary>
        /// The flag is checked straight after the click, before the scene changes; the extra second
        /// gives the menu time to load.
        /// </summary>
        static void AssertBackAtMenuWith(string flag) {
            Assert.Equal(1, PlayerPrefs.GetInt(flag));
            Host.Run(1);
            Assert.Equal(Scenes.Menu, SceneManager.GetActiveScene().name);
        }

        // ---- JINBI ----

        [Fact]
        public void CoinRunPaysThreePerCoinAndItsGoalTwoThousand() {
            // Day % 28 + 1 never equals today's day, e.g. on the 28th it stores 1 and on the 5th
            // it stores 6, so the game sees a stale day and must rewrite it.
            Enter("JINBI", ("cishu", 3), ("jinbishu", 100), ("today", DateTime.Now.Day % 28 + 1));
            // The run is expected to hold three coins plus one per stage, e.g. stage 0 gives 3
            // coins and stage 2 gives 5.
            int stage = PlayerPrefs.GetInt("jinbilevel"), coins = 3 + stage;
            Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("today"));
            // The level prefab is numbered from 1, so stage 0 expects JinbiLevel1(Clone).
            Find("JinbiLevel" + (stage + 1) + "(Clone)");
            var ui = Ui<JinbiUIckongzhi>();
            Assert.False(ui.beijing.activeSelf);                 // the opening overlay has gone
            Assert.Equal("3/5", ui.cishu.text);
            Click("Canvas/kaishi");
            // Pressing start spends one try before the run, taking 3 down to 2.
            Assert.Equal(2, PlayerPrefs.GetInt("cishu"));
            Host.Run(3);
            Assert.Equal(0, Player.position.x);                  // no run during the countdown
            RunTo(13); Tap();                                    // over the pit
            RunTo(29); Tap();                                    // over the spike
            // Long enough to reach the end of the stage after the spike.
            Host.Run(5);
            // Each coin pays 3, e.g. stage 0: 100 + 3 × 3 = 109.
            Assert.Equal(100 + 3 * coins, PlayerPrefs.GetInt("jinbishu"));
            Assert.Equal((100 + 3 * coins).ToString(), ui.jinbiTex.text);

            Click("Canvas/chenggongUI/lingqu");
            Host.Run(6);
            // Claiming adds the 2000 goal reward on top, e.g. 109 becomes 2109.
            Assert.Equal(2100 + 3 * coins, PlayerPrefs.GetInt("jinbishu"));
            Assert.Equal((2100 + 3 * coins).ToString(), ui.jinbiTex.text);
            Assert.Equal("X2000", ui.bencijinbi.text);
            Assert.InRange(Running<JinbiUIckongzhi>(), 1, 3);       // its 0.1 s polling runs one pass at a time
            // A finished run stamps the summary with the win sprite; a failed run uses loseen
            // instead.
            Assert.Same(ui.winen, ui.gaizhang.sprite);
            Assert.Empty(Errors());
            // The return button sits under shibaiUI, even after a win, and it sets isexittili.
            Click("Canvas/shibaiUI/zhumen/cishucu/fanhui");
            AssertBackAtMenuWith("isexittili");
        }

        [Theory]
        [InlineData(false, 2, "34%")]    // into the pit: DamagableTrigger
        [InlineData(true, 1, "62%")]     // over the pit into the spike: NewDaici
        public void HazardEndsTheRunWithTheFailureSummary(bool overThePit, int tries, string percent) {
            // Only the try count is set, so the stage and coin balance are left as the game finds
            // them.
            Enter("JINBI", ("cishu", tries));
            var ui = Ui<JinbiUIckongzhi>();
            Click("Canvas/kaishi");
            if (overThePit) { RunTo(13); Tap(); }
            // Twelve seconds is enough for the runner to reach either hazard.
            Host.Run(12);
            // Taken after the failure so the next second can show that the player no longer moves.
            float x = Player.position.x;
            Assert.True(ui.zhumen.activeSelf);
            // The hazard removes the Runner child from the player.
            Assert.Null(GameObject.Find("Player/Runner"));
            Assert.Equal(percent, ui.jindushu.text);
            Assert.Same(ui.loseen, ui.gaizhang.sprite);
            // The failed run has used a try, e.g. 2 becomes "1/5".
            Assert.Equal((tries - 1) + "/5", ui.cishu.text);
            // With tries left the continue group shows; with none, the not-enough-tries group
            // replaces it.
            Assert.Equal(tries > 1, ui.cishucu.activeSelf);
            Assert.Equal(tries == 1, ui.cishubuzu.activeSelf);
            Host.Run(1);
            Assert.Equal(x, Player.position.x);
            if (tries > 1) {                                      // continue plays the stage again
                Click("Canvas/shibaiUI/zhumen/cishucu/jixu");
                Host.Run(1);
                // Continuing puts the player back at the start and shows the start button again,
                // without running.
                Assert.Equal(0, Player.position.x);
                Find("Canvas/kaishi");
            }
            Assert.Empty(Errors());
        }

        [Fact]
        public void PauseFreezesTheRunAndItsExitGoesBackToTheMenu() {
            Enter("JINBI", ("cishu", 3));
            Click("Canvas/kaishi");
            RunTo(5);
            Click("Canvas/zanting");
            float x = Player.position.x;
            Host.Run(1);
            // Pausing stops game time entirely, so the player cannot move a frame.
            Assert.Equal(0, Time.timeScale);
            Assert.Equal(x, Player.position.x);
            Click("Canvas/zantingUI/jixu");
            Assert.Equal(1, Time.timeScale);
            Host.Run(0.3f);
            // More than 2 units in 0.3 s shows the run resumed at full speed, not a crawl.
            Assert.True(Player.position.x > x + 2);
            Click("Canvas/zanting");
            // Exiting from the pause panel sets backMenu, a different flag from the summary's
            // exits.
            Click("Canvas/zantingUI/tuichu");
            AssertBackAtMenuWith("backMenu");
        }

        [Fact]
        public void StartWithoutTriesShowsTheSummaryAndRunsNothing() {
            Enter("JINBI", ("cishu", 0));
            var ui = Ui<JinbiUIckongzhi>();
            Click("Canvas/kaishi");
            // Without tries, start jumps straight to the summary instead of a countdown.
            Assert.True(ui.shibaiUI.activeSelf);
            Host.Run(5);
            Assert.Equal(0, Player.position.x);
            Assert.Equal("0/5", ui.cishu.text);
            Assert.True(ui.cishubuzu.activeSelf);
            // The shop button on the not-enough-tries group leaves with isexittilishop.
            Click("Canvas/shibaiUI/zhumen/cishubuzu/shop");
            AssertBackAtMenuWith("isexittilishop");
        }

        [Fact]
        public void WithJumpLevelTenTheRunnerHasWingsAndJumpsAgainInTheAir() {
            // Jump level 10 is expected to add the wings child chibang to the player.
            Enter("JINBI", ("cishu", 3), ("tiaoyueli", 10));
            Find("Player/chibang");
            Click("Canvas/kaishi");
            RunTo(3);
            float peak = 0;
            // Mouse input this time, so the jump must answer a mouse press as well as a touch.
            Host.MouseDown(Spot); Host.Step(); Host.MouseUp();
            // The second press comes 0.2 s into the first jump, while the runner is still in the
            // air.
            Host.Run(0.2f);
            Host.MouseDown(Spot); Host.Step(); Host.MouseUp();
            // Keeps the highest y seen over 60 frames of the double jump.
            for (int i = 0; i < 60; i++) { Host.Step(); peak = Math.Max(peak, Player.position.y); }
            Assert.True(peak > 1 + 2.4f + 1, "peak " + peak);      // higher than one jump of 2.4
        }

        // ---- TILI ----

        [Fact]
        public void HeartsRaiseMaxLivesAndTheSpikesEndTheRun() {
            // Five of five lives and 99 of the 100 hearts needed, so one heart completes the goal.
            Enter("TILI", ("cishu", 3), ("MAX_FUEL", 5), ("Fuel", 5), ("leijixin", 99));
            var tili = Ui<DuanlianTili>();
            Assert.Equal(0, Time.timeScale);                      // frozen until the start
            Assert.False(tili.beijing.gameObject.activeSelf);
            Assert.Equal("99/100", tili.xintex.text);
            // Only the end of the text is checked; the label before the count is left to the game.
            Assert.EndsWith("3/5", tili.tiaozhantex.text);
            Click("Canvas/tiaozhanUI/cishucu/kaishi");
            // As in JINBI, start spends one try before the run.
            Assert.Equal(2, PlayerPrefs.GetInt("cishu"));
            Assert.Equal(1, Time.timeScale);
            Touch(0, 0.3f);                                       // left, then right across the first step:
            Touch(1280, 0.65f);                                   // one of its hearts is on the way
            // One heart takes 99 to 100, so maximum lives go from 5 to 6 and the current lives are
            // raised with them.
            Assert.Equal(6, PlayerPrefs.GetInt("MAX_FUEL"));
            // The lives timer must take the new values as well as the saved preferences.
            Assert.Equal(6, TestTime.instence.MAX_FUEL);
            Assert.Equal(6, TestTime.instence.Fuel);
            // The heart count starts over and the next goal is 200 at six lives, twice the 100
            // needed at five.
            Assert.Equal(0, PlayerPrefs.GetInt("leijixin"));
            Assert.Equal("0/200", tili.xintex.text);
            Assert.InRange(Running<DuanlianTili>(), 1, 3);           // its 0.1 s polling runs one pass at a time

            Host.Run(4);                                          // the step carries the player up into the spikes
            // The spikes remove the Runner child and switch off the player's movement script.
            Assert.Null(GameObject.Find("Player/Runner"));
            Assert.False(Find("Player").GetComponent<TiliplayerLianxi>().enabled);
            Host.Run(2.5f);                                       // the run ends: the challenge again
            // A new controller instance shows the scene was loaded again rather than reset in
            // place.
            Assert.NotSame(tili, Ui<DuanlianTili>());
            Find("Canvas/tiaozhanUI/cishucu/kaishi");
            Assert.Equal(0, Player.position.x);
            Assert.Empty(Errors());
        }

        [Theory]
        [InlineData(9, 499, 10, 4, "0/100")]       // reaching 10: the goal becomes 100
        [InlineData(10, 99, 10, 4, "0/100")]       // from 10: every 100 hearts give a life instead
        public void HeartGoalDependsOnMaxLives(int max, int hearts, int maxAfter, int fuelAfter, string shown) {
            // Three current lives, so a life gained shows up as 4 in both rows.
            Enter("TILI", ("cishu", 3), ("MAX_FUEL", max), ("Fuel", 3), ("leijixin", hearts));
            Click("Canvas/tiaozhanUI/cishucu/kaishi");
            Touch(0, 0.3f);
            Touch(1280, 0.65f);
            // At 9 lives, 499 hearts plus the one on the way reach the goal and give the tenth
            // maximum life; at 10 the maximum stays and the 100 hearts fill a current life
            // instead, and both rows go on to a goal of 100.
            Assert.Equal(maxAfter, PlayerPrefs.GetInt("MAX_FUEL"));
            Assert.Equal(fuelAfter, TestTime.instence.Fuel);
            Assert.Equal(shown, Ui<DuanlianTili>().xintex.text);
        }

        [Fact]
        public void PauseBeforeTheRunReturnsToTheChallengeAndDuringItFreezesThePlayer() {
            Enter("TILI", ("cishu", 3));
            var tili = Ui<DuanlianTili>();
            Click("Canvas/zanting");
            // Pausing hides the challenge panel; continuing brings it back with time still frozen,
            // since the run has not begun.
            Assert.False(tili.tiaozhanUI.activeSelf);
            Click("Canvas/zantingUI/jixu");
            Assert.True(tili.tiaozhanUI.activeSelf);
            Assert.Equal(0, Time.timeScale);
            Click("Canvas/tiaozhanUI/cishucu/kaishi");
            // Half a second on the rising step before pausing.
            Host.Run(0.5f);
            Click("Canvas/zanting");
            float y = Player.position.y;
            Host.Run(1);
            // Pausing during the run freezes the player's height too.
            Assert.Equal(y, Player.position.y);
            Click("Canvas/zantingUI/jixu");
            Host.Run(0.5f);
            Assert.True(Player.position.y > y + 0.5f);            // riding the rising step again
        }

        [Theory]
        [InlineData(3, "Canvas/tiaozhanUI/fanhui", "isexittili")]
        [InlineData(0, "Canvas/tiaozhanUI/cishubuzu/shop", "isexittilishop")]
        [InlineData(3, "Canvas/zantingUI/tuichu", "backMenu")]
        public void ExitsLeaveForTheMenuWithTheirRoute(int tries, string button, string flag) {
            Enter("TILI", ("cishu", tries));
            // The panel with the start button shows only when tries are left.
            Assert.Equal(tries > 0, Ui<DuanlianTili>().cishucu.activeSelf);
            // The pause panel's exit is reached only by pausing first.
            if (flag == "backMenu") Click("Canvas/zanting");
            Click(button);
            AssertBackAtMenuWith(flag);
        }

        // ---- JUMP ----

        [Fact]
        public void HoldChargesUpToTenAndTheJumpGoesForwardOnlyInTheAir() {
            Enter("JUMP");
            // The charge button; holding it fills the percentage shown under jindutiao.
            GameObject button = Find("Canvas/xuli");
            var percent = Find("Canvas/jindutiao/jindushu").GetComponent<UnityEngine.UI.Text>();
            Host.TouchDown(Spot); UIHost.PointerDown(button);    // a finger, as on a phone
            Host.Run(1);
            // Charging fills 30% a second, so one second shows 30%.
            Assert.Equal("30%", percent.text);
            Host.Run(3);
            // Three more seconds would give 120%, but the charge stops at 100%.
            Assert.Equal("100%", percent.text);
            Assert.Equal(0, Player.position.x);                  // no move while on the ground
            Host.TouchUp(); UIHost.PointerUp(button);
            Host.Run(1);
            // Releasing at full charge lifts the player above 9 and carries them forward while
            // airborne.
            Assert.True(Player.position.y > 9 && Player.position.x > 7, "in the air");
            Host.Run(1.5f);
            float x = Player.position.x;
            Assert.InRange(x, 15, 17);                            // 8 a second for the 2 s of a height-10 jump
            Host.Run(1);
            // After landing the player stays where they came down.
            Assert.Equal(x, Player.position.x);
            // Mouse this time; the charge starts from zero, so half a second gives 15%.
            Host.MouseDown(Spot); UIHost.PointerDown(button);     // the next charge starts from zero
            Host.Run(0.5f);
            Assert.Equal("15%", percent.text);
            Assert.Empty(Errors());
        }
    }
}
