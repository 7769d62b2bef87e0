// The main menu and the stand-ins behind it (device, plugin, time server), played through
// the menu scene, built behind the signature checks (GameTest).
using System;
using System.Linq;
using System.Threading;
using Example;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests {
    /// <summary>
    /// Drives the menu scene through Host and checks what the player would see and what gets saved.
    /// Each test seeds PlayerPrefs and loads Scenes.Menu. It then clicks object paths and advances
    /// the host clock, and asserts on the objects it finds, on PlayerPrefs, on the calls
    /// PluginStandIn records and on Errors(). The prefs must be written before the load because the
    /// scene reads them as it starts. The shared helpers read the results: Text, Shown and Pref
    /// read state, and Tap and RunUntil advance time. Paid purchases depend on
    /// PluginStandIn.PayNextPurchase being set just before the tap that buys.
    /// </summary>
    public class MenuTests : GameTest {
        static string Text(string path) { return Find(path).GetComponent<Text>().text; }
        /// <summary>
        /// GameObject.Find only returns active objects, so Shown is false both for a missing object
        /// and for one that is hidden.
        /// </summary>
        static bool Shown(string path) { return GameObject.Find(path) != null; }
        /// <summary>
        /// PlayerPrefs.GetInt returns 0 for a key that was never set, so a flag that was deleted
        /// and a flag that was reset both read as 0 here.
        /// </summary>
        static int Pref(string key) { return PlayerPrefs.GetInt(key); }
        /// <summary>
        /// The "music" and "audios" tags separate the music source from the effects source, and the
        /// two are muted by different switches.
        /// </summary>
        static AudioSource Source(string tag) { return GameObject.FindGameObjectWithTag(tag).GetComponent<AudioSource>(); }

        /// <summary>Taps a button and lets the screen change (0.6 s) and its fade run.</summary>
        static void Tap(string path, float seconds = 1) { Click(path); Host.Run(seconds); }

        /// <summary>
        /// Returns the animator state of a bubble under Duihua, so tests can check which entry
        /// animation the chat is playing.
        /// </summary>
        static string Bubble(string name) { return Find("Duihua/" + name).GetComponent<Animator>().currentState; }

        /// <summary>Loads the menu on a day already counted, so that the daily reset stays out of the way.</summary>
        static void Menu(params (string key, int value)[] prefs) {
            // Only the day of the month is stored, which is the same form the new-day test writes
            // into DAY and compares against.
            PlayerPrefs.SetInt("DAY", DateTime.Now.Day);
            Load(Scenes.Menu, prefs);
        }

        static void RunUntil(Func<bool> done) {
            // Steps the host until the condition holds or 15 s of real time have passed. The 2 ms
            // sleep lets code that reads DateTime.Now actually advance between steps. A timeout is
            // not reported here; the caller's next assertion fails instead.
            for (DateTime end = DateTime.Now.AddSeconds(15); !done() && DateTime.Now < end; Thread.Sleep(2)) Host.Step();
        }

        /// <summary>
        /// musickaiguan 1 means the music is muted, while audiokaiguan is left unset (0), so the
        /// effects stay on. The challenge label appends cishu to a fixed cap, so cishu 3 shows
        /// "3/5". Starting the menu also asks the plugin to prepare reward videos.
        /// </summary>
        [Fact]
        public void MenuStartsWithSavedSoundCountsAndTheSavedLanguage() {
            PlayerPrefs.SetString("YUYAN", "ZH");
            Menu(("musickaiguan", 1), ("jinbishu", 1234), ("cishu", 3));
            Assert.True(Source("music").mute);
            Assert.False(Source("audios").mute);
            Zhujiemian z = Find("Canvas").GetComponent<Zhujiemian>();
            Assert.True(z.musicoff.activeSelf && !z.musicon.activeSelf && z.audioon.activeSelf);
            Assert.Equal("1234", Text("Canvas/Main/jinbi"));
            Assert.Equal(Language.Get("TIAOZHANCISHU") + "3/5", Text("Canvas/Main/tiaozhan"));
            Assert.Equal("logo_zh", Find("Canvas/Main/logo").GetComponent<Image>().sprite.name);
            Text start = Find("Canvas/Main/Kaishi/Text").GetComponent<Text>();
            Assert.Equal((Language.Get("STARTGAME"), "zh"), (start.text, start.font.name));
            Assert.Equal("zh", Find("Duihua/qipao1/neirong").GetComponent<TextMesh>().font.name);
            Assert.False(Shown("Duihua/qipao1/neirongen"));
            Assert.Contains("startRewardVideoActivity()", PluginStandIn.Calls);
            Assert.Empty(Errors());
        }

        /// <summary>
        /// Each flag opens its screen behind the guodu fade. The flag is then reset to 0, so a
        /// later load of the menu does not open the same screen again. The aman object appears only
        /// together with the Main screen.
        /// </summary>
        [Theory]
        [InlineData("backMenu", "Canvas/Main")]
        [InlineData("xiayiguan", "Canvas/Levels")]
        [InlineData("isexittili", "Canvas/Gym")]
        [InlineData("isexittilishop", "Canvas/Shop")]
        public void ReturnFlagOpensItsScreenBehindTheFadeOnce(string flag, string screen) {
            Menu((flag, 1));
            Assert.True(Shown("Canvas/guodu"));
            // 1.1 s outlasts the fade, so guodu must be gone by the time of the checks.
            Host.Run(1.1f);
            Assert.True(Shown(screen));
            Assert.Equal(screen == "Canvas/Main", Shown("aman"));
            Assert.False(Shown("Canvas/guodu"));
            Assert.Equal(0, Pref(flag));
            Assert.Empty(Errors());
        }

        /// <summary>
        /// Turning a sound off writes 1 to its key and turning it on writes 0, and the most recent
        /// AudioSource.history entry records whether the last sound was played muted.
        /// </summary>
        [Fact]
        public void SettingsSaveSoundChoicesResizeTheScreenAndSwitchLanguage() {
            Menu();
            Tap("Canvas/Main/Shezhi");
            Assert.False(Shown("Canvas/Main"));
            Tap("Canvas/Settings/musicon");
            Tap("Canvas/Settings/audioon");
            Assert.True(Source("music").mute && Source("audios").mute);
            Assert.Equal((1, 1), (Pref("musickaiguan"), Pref("audiokaiguan")));
            Assert.True(AudioSource.history.Last().muted);
            Tap("Canvas/Settings/musicoff");
            Assert.False(Source("music").mute);
            Assert.Equal(0, Pref("musickaiguan"));

            // shengyes halves both screen sides using integer division, so a width of 1081 becomes
            // 540. shengno restores the sizes saved before the halving.
            int w = Screen.width, h = Screen.height;
            Tap("Canvas/Settings/shengyes");
            Assert.Equal((w / 2, h / 2), (Screen.width, Screen.height));
            Tap("Canvas/Settings/shengno");
            Assert.Equal((w, h), (Screen.width, Screen.height));

            Tap("Canvas/Settings/Yuyan");
            Assert.Equal("shezhisIN", Find("Canvas/Settings/yuyan").GetComponent<Animator>().currentState);
            Assert.True(Shown("Canvas/Settings/yuyan/Zhongwen") && Shown("Canvas/Settings/yuyanbeijing"));
            // Choosing Zhongwen saves "ZH" and applies the Chinese logo at once. The checks that
            // follow show that the sound choices and the language marks survive the menu coming
            // back.
            Tap("Canvas/Settings/yuyan/Zhongwen");
            Assert.Equal("ZH", PlayerPrefs.GetString("YUYAN"));
            Assert.Equal("logo_zh", Find("Canvas/Main/logo").GetComponent<Image>().sprite.name);
            Tap("Canvas/Main/Shezhi");
            Tap("Canvas/Settings/musicon");
            Assert.True(AudioSource.history.Last().muted);              // the menu came again: sound is still off
            Assert.True(Shown("Canvas/Settings/yuyan/Zhongwen/xuan"));
            Assert.False(Shown("Canvas/Settings/yuyan/Yingwen/xuan"));
            Tap("Canvas/Settings/Fanhui");
            Assert.True(Shown("Canvas/Main") && Shown("aman"));
            Assert.Empty(Errors());
        }

        /// <summary>
        /// Each pass opens a screen, checks that Main, aman and Duihua are gone, returns to Main
        /// and checks that both bubbles restart their entry animations. The loop allows at most 15
        /// passes.
        /// </summary>
        [Fact]
        public void ScreensChangeInAndOutAndTheMainScreenRestartsTheChat() {
            Menu();
            string[] lines = { Language.Get("DUIHUA001"), Language.Get("DUIHUA005") };
            TextMesh said = Find("Duihua/qipao1/neirongen").GetComponent<TextMesh>();
            string[][] screens = { new[] { "Shangdian", "Shop", "shopIN" }, new[] { "Jianshen", "Gym", "jianshenIN" }, new[] { "Kaishi", "Levels", "LevelUIIN" } };
            // One return in three plays no chat: go round until one plays.
            for (int i = 0; i < 15; i++) {
                string[] s = screens[i % 3];
                Tap("Canvas/Main/" + s[0]);
                Assert.Equal(s[2], Find("Canvas/" + s[1]).GetComponent<Animator>().currentState);
                Assert.False(Shown("Canvas/Main") || Shown("aman") || Shown("Duihua"));
                // The wait is only 0.8 s, so the bubble states are read before the extra second in
                // which the chat shows its line.
                Tap("Canvas/" + s[1] + "/Fanhui", 0.8f);
                Assert.Equal("zhujiemian", Find("Canvas/Main").GetComponent<Animator>().currentState);
                Assert.True(Shown("aman"));
                Assert.Equal(("duihuachu", "duihua2chu"), (Bubble("qipao1"), Bubble("qipao2")));
                Host.Run(1);
                // i >= 2 makes sure the shop, the gym and the levels have each been visited once
                // before the loop may stop.
                if (i >= 2 && lines.Contains(said.text)) break;
            }
            Assert.Contains(said.text, lines);
            Assert.False(Shown("LevelMap"));
            Assert.Empty(Errors());
        }

        /// <summary>
        /// After 0.3 s the fade is still running and the menu is still the active scene. After
        /// another 0.3 s the target scene has loaded. The gym entry needs 0.5 s for the Gym screen
        /// to come in before TILI can be tapped.
        /// </summary>
        [Theory]
        [InlineData("Canvas/Main/Jianshen", "Canvas/Gym/TILI", "TILI")]
        [InlineData("Canvas/Main/Book", null, "Book")]
        public void EntriesFadeAndLoadTheirScene(string entry, string game, string scene) {
            Menu();
            Tap(entry, 0.3f);
            if (game != null) { Host.Run(0.5f); Tap(game, 0.3f); }
            Assert.Equal(Scenes.Menu, SceneManager.GetActiveScene().name);
            Assert.True(Shown("Canvas/guodu"));
            Host.Run(0.3f);
            Assert.Equal(scene, SceneManager.GetActiveScene().name);
        }

        /// <summary>
        /// A "Level-n" key of 1 opens level n, so Level-4 stays disabled here. Tapping a disabled
        /// level leaves levleguanka at 1. Without the extra levels only 30 level buttons are shown.
        /// </summary>
        [Fact]
        public void LevelSelectOpensWonLevelsMovesTheMapAndStartsLevel1() {
            Menu(("Level-2", 1), ("Level-3", 1));
            Tap("Canvas/Main/Kaishi");
            Assert.True(Shown("Canvas/Levels/Table/content/Level-30") && !Shown("Canvas/Levels/Table/content/Level-31"));
            Assert.False(Find("Canvas/Levels/Table/content/Level-4").GetComponent<Button>().interactable);
            Tap("Canvas/Levels/Table/content/Level-4");
            Assert.Equal(1, Pref("levleguanka"));
            Tap("Canvas/Levels/Table/content/Level-3");
            Assert.Equal(3, Pref("levleguanka"));
            // Selecting Level-3 moves gege and the level camera to the spots fixed for that level.
            // didi stays hidden because no extra level is selected.
            Assert.Equal(new Vector3(12, 100, 0), Find("/gege").transform.position);
            Assert.Equal(19f, Find("LevelCamera").transform.position.x, 3);
            Assert.False(Shown("/didi"));
            // The start button loads Level-1 right after the click, without advancing the host
            // clock.
            Click("Canvas/Levels/Kaishi");
            Assert.Equal("Level-1", SceneManager.GetActiveScene().name);
        }

        /// <summary>
        /// jialevle 1 turns on the extra levels. With jiesuoduoshao 3 the table opens already
        /// scrolled to x = -2400 with page dot 4 lit, and Level-40 is disabled. Selecting Level-33
        /// places didi, and leaving the screen removes the map along with both characters.
        /// </summary>
        [Fact]
        public void ExtraLevelsShowOnceUnlockedAndPlaceTheLittleBrother() {
            Menu(("jialevle", 1), ("Level-33", 1), ("jiesuoduoshao", 3));
            Tap("Canvas/Main/Kaishi");
            Assert.Equal(-2400f, Find("Canvas/Levels/Table/content").transform.localPosition.x);
            Assert.True(Shown("Canvas/Levels/Table/dian4") && !Shown("Canvas/Levels/Table/dian1"));
            Assert.False(Find("Canvas/Levels/Table/content/Level-40").GetComponent<Button>().interactable);
            Tap("Canvas/Levels/Table/content/Level-33");
            Assert.Equal(33, Pref("levleguanka"));
            Assert.Equal(new Vector3(132, 99, 0), Find("/didi").transform.position);
            Tap("Canvas/Levels/Fanhui", 1.2f);
            Assert.True(Shown("Canvas/Main"));
            Assert.False(Shown("LevelMap") || Shown("/gege") || Shown("/didi"));
            Assert.Empty(Errors());
        }

        /// <summary>
        /// Revival costs 5000 coins and adds 5 lives, so 6000 coins and 2 lives become 1000 and 7.
        /// Lives may go above MAX_FUEL, which the label shows as "7 / 5". Choosing No closes the
        /// dialog and charges nothing.
        /// </summary>
        [Fact]
        public void ShopSellsLivesForCoinsAfterConfirming() {
            Menu(("jinbishu", 6000), ("Fuel", 2), ("MAX_FUEL", 5));
            Tap("Canvas/Main/Shangdian");
            Assert.Equal("6000", Text("Canvas/Shop/jinbi"));
            Tap("Canvas/Shop/fuhuo");
            Assert.Equal("Buy Resurrection", Text("Canvas/Shop/duihuak/biaoti"));
            Tap("Canvas/Shop/duihuak/No");
            Assert.False(Shown("Canvas/Shop/duihuak"));
            Assert.Equal(6000, Pref("jinbishu"));
            Tap("Canvas/Shop/fuhuo");
            Tap("Canvas/Shop/duihuak/Yes");
            Assert.Equal((1000, 7), (Pref("jinbishu"), Pref("Fuel")));
            Assert.Equal("（" + Language.Get("DANGQIANTILI") + "7 / 5)", Text("Canvas/Shop/tili"));
            Assert.False(Shown("Canvas/Shop/duihuak") || Shown("Canvas/Shop/buzuUI"));
            Assert.Empty(Errors());
        }

        /// <summary>
        /// When left equals coins the purchase was refused: nothing is charged, the reward key is
        /// unchanged and buzuUI appears. The prices are 10000 for cishu, which sets it to 5, 200000
        /// for tiaoyue, which sets tiaoyueli to 10, and 5000 for fuhuo. The refused rows have
        /// exactly one coin less than the price.
        /// </summary>
        [Theory]
        [InlineData("cishu", 10000, 0, "cishu", 5)]
        [InlineData("tiaoyue", 200000, 0, "tiaoyueli", 10)]
        [InlineData("fuhuo", 4999, 4999, "Fuel", 5)]
        [InlineData("cishu", 9999, 9999, "cishu", 1)]
        [InlineData("tiaoyue", 199999, 199999, "tiaoyueli", 3)]
        public void CoinOffersTakeTheirPriceOnlyWhenCoinsSuffice(string offer, int coins, int left, string reward, int after) {
            Menu(("jinbishu", coins), ("cishu", 1), ("tiaoyueli", 3));
            Tap("Canvas/Main/Shangdian");
            Tap("Canvas/Shop/" + offer);
            Tap("Canvas/Shop/duihuak/Yes");
            Assert.Equal((left, after), (Pref("jinbishu"), Pref(reward)));
            Assert.Equal(left == coins, Shown("Canvas/Shop/buzuUI"));
            if (left == coins) Assert.Equal(Language.Get("BUZUXIANSHI"), Text("Canvas/Shop/buzuUI/Text"));
            Assert.False(Shown("Canvas/Shop/duihuak"));
        }

        /// <summary>
        /// Full challenges (cishu 5) open tiaozhanUI instead of the confirm dialog. The highest
        /// jump level (tiaoyueli 10) is refused with BUZUXIANSHI2 even though the coins would cover
        /// it.
        /// </summary>
        [Fact]
        public void FullChallengesAndMaxJumpLevelAreRefusedWithoutTakingCoins() {
            Menu(("jinbishu", 300000), ("cishu", 5), ("tiaoyueli", 10));
            Tap("Canvas/Main/Shangdian");
            Tap("Canvas/Shop/cishu");
            Assert.True(Shown("Canvas/Shop/tiaozhanUI") && !Shown("Canvas/Shop/duihuak"));
            Tap("Canvas/Shop/tiaozhanUI/Guanbi");
            Tap("Canvas/Shop/tiaoyue");
            Tap("Canvas/Shop/duihuak/Yes");
            Assert.Equal(Language.Get("BUZUXIANSHI2"), Text("Canvas/Shop/buzuUI/Text"));
            Assert.Equal(300000, Pref("jinbishu"));
            Tap("Canvas/Shop/buzuUI/Guanbi");
            Assert.False(Shown("Canvas/Shop/buzuUI") || Shown("Canvas/Shop/tiaozhanUI"));
        }

        // Billing through the plugin stand-in
        [Fact]
        public void UnpaidPurchasesChangeNothingAndHideTheWaitPanel() {
            // Without PayNextPurchase the plugin records each Buy call but grants nothing. The
            // expected call list shows jinbi01 sent twice, once when the pack is tapped and once
            // from the dialog's Yes, and after the unpaid result the wait panel is hidden. The
            // gift panel stays open after an unpaid purchase.
            Menu(("jinbishu", 100));
            Tap("Canvas/Main/Shangdian");
            Tap("Canvas/Shop/fuhuo");                 // the confirm dialog, left open
            Tap("Canvas/Shop/jinbi01");
            Tap("Canvas/Shop/duihuak/Yes");           // confirms the coin pack: the wait panel opens
            Assert.False(Shown("Canvas/Shop/waitUI"));
            Tap("Canvas/Shop/libao");
            Tap("Canvas/Shop/libaoUI/Goumai");
            Assert.Equal(new[] { "Buy(jinbi01)", "Buy(jinbi01)", "Buy(libao04)" }, PluginStandIn.Calls.Where(c => c.StartsWith("Buy")));
            Assert.Equal((100, 0), (Pref("jinbishu"), Pref("libao")));
            Assert.True(Shown("Canvas/Shop/libaoUI"));
            Assert.Empty(Errors());
        }

        /// <summary>
        /// PayNextPurchase is set again before each purchase. jinbi02 gives 2000 coins (100 to
        /// 2100). The gift pack gives 5000 coins (2100 to 7100) and 5 lives (1 to 6), sets cishu to
        /// 5 and libao to 1, and afterwards its button is hidden.
        /// </summary>
        [Fact]
        public void PaidPurchasesGiveCoinsAndTheGiftPack() {
            Menu(("jinbishu", 100), ("cishu", 1), ("Fuel", 1), ("MAX_FUEL", 5));
            Tap("Canvas/Main/Shangdian");
            PluginStandIn.PayNextPurchase = true;
            Tap("Canvas/Shop/jinbi02");
            Assert.Equal(2100, Pref("jinbishu"));
            Tap("Canvas/Shop/libao");
            PluginStandIn.PayNextPurchase = true;
            Tap("Canvas/Shop/libaoUI/Goumai");
            Assert.Equal((7100, 6, 5, 1), (Pref("jinbishu"), Pref("Fuel"), Pref("cishu"), Pref("libao")));
            Assert.False(Shown("Canvas/Shop/libao") || Shown("Canvas/Shop/libaoUI"));
            Assert.Empty(Errors());
        }

        /// <summary>
        /// FuelReloadTimes holds comma-separated tick times at which a spent life returns. The
        /// first time is under a second away, so the countdown shows "0:00". Once it passes, Fuel
        /// becomes 4 and only the second time remains, about 900 s away. One more step refreshes
        /// the labels, and the countdown then reads 15:00 or a little less.
        /// </summary>
        [Fact]
        public void LivesCountAndCountdownShowAndTheSpentLifeComesBack() {
            long second = DateTime.Now.AddSeconds(901).Ticks;
            PlayerPrefs.SetString("FuelReloadTimes", DateTime.Now.AddSeconds(1).Ticks + "," + second);
            Menu(("Fuel", 3), ("MAX_FUEL", 5));
            Assert.Equal("3/5", Text("Canvas/Main/tili"));
            Assert.Equal("0:00", Text("Canvas/Main/daojishi"));
            RunUntil(() => TestTime.instence.Fuel == 4);
            Host.Step();
            Assert.Equal("4/5", Text("Canvas/Main/tili"));
            Assert.Matches("^1[45]:[0-5][0-9]$", Text("Canvas/Main/daojishi"));
            Assert.Equal(second.ToString(), PlayerPrefs.GetString("FuelReloadTimes"));
        }

        /// <summary>
        /// Both times are already past, so 3 lives plus 2 reach the maximum of 5. The list is
        /// emptied and the countdown is blank at the maximum. The 5 bought lives then make 10, and
        /// the reload does not lower them.
        /// </summary>
        [Fact]
        public void ReloadStopsAtTheMaximumWhileBoughtLivesAboveItStay() {
            PlayerPrefs.SetString("FuelReloadTimes", DateTime.Now.AddSeconds(-2).Ticks + "," + DateTime.Now.AddSeconds(-1).Ticks);
            Menu(("Fuel", 3), ("MAX_FUEL", 5), ("jinbishu", 5000));
            Assert.Equal(("5/5", ""), (Text("Canvas/Main/tili"), Text("Canvas/Main/daojishi")));
            Assert.Equal("", PlayerPrefs.GetString("FuelReloadTimes"));
            Tap("Canvas/Main/Shangdian");
            Tap("Canvas/Shop/fuhuo");
            Tap("Canvas/Shop/duihuak/Yes");
            Tap("Canvas/Shop/Fanhui");
            Assert.Equal(("10/5", ""), (Text("Canvas/Main/tili"), Text("Canvas/Main/daojishi")));
            Assert.Equal(10, Pref("Fuel"));
        }

        /// <summary>
        /// In Chinese the day comes from TimeServer, which answers tomorrow, while DAY holds today.
        /// Otherwise DAY holds tomorrow, so the device clock's day differs from it. On the last day
        /// of a month tomorrow.Day is 1, which still differs from today. A new day sets cishu to 5,
        /// libao to 0, shipincishu to 3 and shipinbofang to 0.
        /// </summary>
        [Theory]
        [InlineData("ZH")]
        [InlineData("EN")]
        public void NewDayRefillsDailyCountsByTheServersDayInChineseElseByTheDeviceClock(string language) {
            DateTime tomorrow = DateTime.Now.AddDays(1);
            TimeServer.Start(() => tomorrow);
            bool zh = language == "ZH";
            int expected = zh ? tomorrow.Day : DateTime.Now.Day;
            PlayerPrefs.SetString("YUYAN", language);
            Load(Scenes.Menu, ("DAY", zh ? DateTime.Now.Day : tomorrow.Day), ("cishu", 0), ("libao", 1), ("shipincishu", 0), ("shipinbofang", 1));
            RunUntil(() => Pref("DAY") == expected);
            Host.Step();
            Assert.Equal((expected, 5, 0, 3, 0), (Pref("DAY"), Pref("cishu"), Pref("libao"), Pref("shipincishu"), Pref("shipinbofang")));
            Assert.Equal(Language.Get("TIAOZHANCISHU") + "5/5", Text("Canvas/Main/tiaozhan"));
            Host.Run(3);
            // The server is polled once a second with one request at a time, so after 3 s only one
            // or two Wangluoshijian are running.
            Assert.InRange(Running<Wangluoshijian>(), 1, 2);         // one poll a second, one at a time
        }

        /// <summary>
        /// Escape is handled over the next steps. On the shop screen it does nothing. On Main it
        /// makes exactly one ExitGame call and then quits.
        /// </summary>
        [Fact]
        public void EscapeAsksThePluginToExitOnlyFromTheMainScreen() {
            Menu();
            Tap("Canvas/Main/Shangdian");
            Host.KeyDown(KeyCode.Escape); Host.KeyUp(KeyCode.Escape); Host.Step(2);
            Assert.False(Application.isQuitting);
            Tap("Canvas/Shop/Fanhui");
            Host.KeyDown(KeyCode.Escape); Host.KeyUp(KeyCode.Escape); Host.Step(2);
            Assert.Equal(new[] { "ExitGame()" }, PluginStandIn.Calls.Where(c => c.StartsWith("Exit")));
            Assert.True(Application.isQuitting);
        }

        [Fact]
        public void QuitButtonQuits() {
            Menu();
            // The quit button quits right after the click, without a host step.
            Click("Canvas/Main/Tuichu");
            Assert.True(Application.isQuitting);
        }

        /// <summary>
        /// The iOS purchase writes the shown message to the log, keeps the coins and leaves
        /// productInfo empty.
        /// </summary>
        [Fact]
        public void IosPurchaseIsUnpaid() {
            Menu(("jinbishu", 100));
            Tap("Canvas/Main/Shangdian");
            Tap("Canvas/Shop/ios");
            Assert.Contains("无法购买此商品！请联系客服！", Debug.log);
            Assert.Equal(100, Pref("jinbishu"));
            Assert.Empty(Find("IOSIAP").GetComponent<IOSIAP>().productInfo);
            Assert.Empty(Errors());
        }

        // The signature checks stay in force.
        [Fact]
        public void SignatureChecksRefuseOnTheStandInDeviceAndQuitAtStart() {
            // BuildMenu(true) builds the menu with the signature checks on. When it loads as the
            // first scene, the device package name is logged before Application.Quit, and after
            // one more step the music has played nothing.
            Host.RegisterScene(Scenes.Menu, () => Scenes.BuildMenu(true));
            Host.LoadFirstScene(Scenes.Menu);
            Assert.True(Application.isQuitting);
            int at = Debug.log.IndexOf("[device stand-in] package name: standin.device");
            Assert.True(at >= 0 && Debug.log.Skip(at).Contains("Application.Quit"));
            Host.Step();
            Assert.Empty(Source("music").played);
        }
    }
}
