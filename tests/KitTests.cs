// The kit parts a level is built from, and the rules of the game-flow and language classes.
// These parts are not all in the game's scenes, so each test builds a small setup of its own from
// the game's components and drives it as the engine does: frames, Escape, GUI clicks, moving bodies.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests {
    /// <summary>
    /// Each test builds its own objects inside Host.Build and drives them with Host.Step, Host.Run,
    /// keys, GUI clicks and body velocities, and most end by asserting Errors() is empty. The
    /// handler and the overs list belong to the instance, so every test sees only the game-over
    /// events it caused.
    /// </summary>
    public class KitTests : GameTest, IDisposable {
        /// <summary>
        /// Every BaseGameManager.onGameOver raised during the test, in order: false for a loss and
        /// true for a victory, so {false} after leaving the bounds and {true} after the last boss
        /// dies.
        /// </summary>
        readonly List<bool> overs = new List<bool>();

        /// <summary>
        /// The event is static, so this subscription outlives the test unless Dispose removes it.
        /// xUnit makes a fresh instance for each test, which gives each test an empty list.
        /// </summary>
        public KitTests() { BaseGameManager.onGameOver += Over; }
        void Over(bool victory) { overs.Add(victory); }

        /// <summary>
        /// Undoes the static state the tests change before the base cleanup runs: the handler, the
        /// platform the mobile test sets to Android, the 2048x1152 resolution of the screen test,
        /// and a pause left on by GameConfig.togglePause.
        /// </summary>
        public new void Dispose() {
            BaseGameManager.onGameOver -= Over;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Screen.SetResolution(1280, 720, false);
            // setPaused is called only when the game is still paused, so a test that already
            // unpaused is left as it is.
            if (GameConfig.getPaused()) GameConfig.setPaused(false);
            base.Dispose();
        }

        /// <summary>
        /// A 1x1x1 box with a Rigidbody that ignores gravity, so it stays still until a test sets
        /// its velocity or turns gravity back on, as the gravity test does for the player. No tag
        /// is set unless one is given.
        /// </summary>
        static Rigidbody Body(string name, Vector3 pos, string tag = null) {
            GameObject go = Kit.Obj(name, null, pos, tag);
            Kit.Box(go, Vector3.one);
            return go.Add<Rigidbody>(r => r.useGravity = false);
        }

        /// <summary>
        /// A box of the given size made with Kit.Box's true flag; bodies in the tests move through
        /// it rather than stop, as the player falls through the gravity zone.
        /// </summary>
        static GameObject Zone(string name, Vector3 pos, Vector3 size) {
            GameObject go = Kit.Obj(name, null, pos);
            Kit.Box(go, size, true);
            return go;
        }

        /// <summary>
        /// The AudioSource with a 0.1 s "shot" clip is added first so each shot is recorded in its
        /// played list, which the tests count as shots. Projectile and speed 20 are set before the
        /// callback, so the callback can still override them.
        /// </summary>
        static SimpleGun Gun(GameObject go, GameObject rocket, Action<SimpleGun> set) {
            go.Add<AudioSource>(a => a.clip = new AudioClip("shot", 0.1f));
            return go.Add<SimpleGun>(g => { g.projectileObject = rocket; g.projectileSpeed = 20; set(g); });
        }

        /// <summary>
        /// The condition is checked before every step, so nothing is stepped when it already holds;
        /// after 600 steps, which the message counts as 10 s, the final assert fails instead of the
        /// loop running on.
        /// </summary>
        static void StepUntil(Func<bool> done) {
            for (int i = 0; i < 600 && !done(); i++) Host.Step();
            Assert.True(done(), "waited 10 s");
        }

        /// <summary>
        /// The key is held for exactly one step so Update code sees a single press; the release is
        /// not stepped, so the next step or Host call sees it.
        /// </summary>
        static void Escape() { Host.KeyDown(KeyCode.Escape); Host.Step(); Host.KeyUp(KeyCode.Escape); }

        // Escape and Resume are played in the level: LevelTests' pause test.
        [Fact]
        public void LeavingTheBoundsEndsTheGameIntoTheResultsWhereEscapeNoLongerPauses() {
            // Declared outside the Build callback so the state manager can be entered with it
            // afterwards.
            GameObject play = null;
            Rigidbody player = null;
            Host.Build(() => {
                play = Kit.Obj("PlayState");
                play.Add<BasePlayState>(s => s.m_stateID = 0);
                // The pause state keeps play as its playState, the state it returns to; the IDs 0,
                // 1 and 2 tell the three states apart.
                Kit.Obj("PauseState", null, new Vector3(0.5f, 0.5f, 0)).Add<BasePauseState>(s => { s.m_stateID = 1; s.playState = play; });
                Kit.Obj("ResultState").Add<BaseResultState>(s => s.m_stateID = 2);
                player = Body("Player", Vector3.zero);
                player.gameObject.Add<BasePlayer>();
                // A cube of size 10 centred on the origin reaches 5 in each direction.
                Zone("Bounds", Vector3.zero, new Vector3(10, 10, 10)).Add<OutOfBounds>();
            });
            MenuStateManager.enterStateUsingGameObject(play);   // the level begins in its play state
            Host.Step();
            // With no gravity the player moves 10 along x in the following second, ending near x =
            // 10, past the zone's edge at x = 5.
            player.velocity = new Vector3(10, 0, 0);
            Host.Run(1);
            // Exactly one game over, and it is a loss rather than a victory.
            Assert.Equal(new[] { false }, overs);
            Escape();                                 // the results state: Escape no longer pauses
            // Pausing would drop timeScale to 0 and draw a Resume button, as in the level's pause
            // test; 1 and no buttons mean Escape did nothing here.
            Assert.Equal(1f, Time.timeScale);
            Assert.Empty(GUIHost.Buttons);
            Assert.Empty(Errors());
        }

        [Fact]
        public void TurretFansItsRocketsTheBossExplodesOnTouchAndWinsAndTheHunterClosesInAndFires() {
            GameObject rocket = null, boss = null;
            Damagable crateL = null, crateR = null;
            Rigidbody player = null;
            Damagable life = null;
            SimpleGun turretGun = null;
            Host.Build(() => {
                // The rocket template stands 1000 above everything else, so the template itself
                // never touches the player, crates or boss; each fired copy lives at most its ttl
                // of 2.
                rocket = Kit.Obj("Rocket", null, new Vector3(0, 1000, 0));
                rocket.Add<Rocket>(r => r.ttl = 2);
                Kit.Box(rocket, Vector3.one * 0.2f, true);
                player = Body("Player", Vector3.zero);
                player.gameObject.Add<BasePlayer>();
                life = player.gameObject.Add<Damagable>(d => d.hitPoints = 100);
                // The turret at x = 8 faces -x: its middle rocket meets the player, the side ones (15 degrees off) these crates.
                crateL = Body("CrateL", new Vector3(0.27f, 0, 2.07f)).gameObject.Add<Damagable>();
                // Each crate is 8 from the turret, as the player is: 8 × cos 15° ≈ 7.73 along -x
                // gives x = 8 − 7.73 = 0.27, and 8 × sin 15° ≈ 2.07 to either side.
                crateR = Body("CrateR", new Vector3(0.27f, 0, -2.07f)).gameObject.Add<Damagable>();
                boss = Kit.Obj("Boss", null, new Vector3(8, 0, 0));
                // A -90 degree turn about y points the boss's forward direction, +z, along -x
                // toward the player.
                boss.transform.rotation = Quaternion.Euler(0, -90, 0);
                boss.layer = 8;                         // the enemies' layer: their rockets pass them by
                Kit.Box(boss, new Vector3(2, 2, 2), true);
                boss.Add<Damagable>(d => d.hitPoints = 50);
                boss.Add<BossScript>();
                // A one-round magazine with 3 projectiles per shot and a 30 degree spread: one
                // pull sends the middle rocket at the player and the outer two 15 degrees off,
                // then the gun is empty, hence a single shot sound.
                turretGun = Gun(boss, rocket, g => { g.maxNomBullets = g.currentNomBullets = 1; g.projectilesPerShot = 3; g.spread = 30; });
                // The attack range of 12 covers the player 8 away; the contact explosion's 20
                // damage is what later takes the player from 90 to 70.
                boss.Add<TurretEnemy>(t => { t.gun = turretGun; t.attackRange = 12; t.explodeOnContact = true; t.explosionDamage = 20; });
            });
            Host.Run(1);
            Assert.Single(turretGun.GetComponent<AudioSource>().played);   // one round, then empty
            // The middle rocket takes 10 of the player's 100 points.
            Assert.Equal(90f, life.hitPoints);
            Assert.True(crateL.issiwang && crateR.issiwang);
            // Destroyed crates raise no game over, and the boss is still alive.
            Assert.Empty(overs);

            player.velocity = new Vector3(8, 0, 0);   // the player runs into the boss turret
            Host.Run(1);
            // The boss dies in its own contact explosion, and as the only BossScript its death is
            // the victory.
            Assert.True(boss.GetComponent<Damagable>().issiwang);
            Assert.Equal(new[] { true }, overs);
            Assert.Equal(70f, life.hitPoints);

            player.velocity = Vector3.zero;
            Vector3 at = player.transform.position;
            SimpleGun gun = null;
            Rigidbody hunter = null;
            Host.Build(() => {
                // The hunter starts 20 along +z from the player and, turned 180 degrees, faces
                // back along -z toward it; it shares layer 8 with the boss.
                hunter = Body("Hunter", at + new Vector3(0, 0, 20));
                hunter.transform.rotation = Quaternion.Euler(0, 180, 0);
                hunter.gameObject.layer = 8;
                gun = Gun(hunter.gameObject, rocket, g => {
                    // Two rounds per magazine, 0.25 s between shots, 1 s to reload an empty
                    // magazine, and infiniteAmmo so the reloads never run out.
                    g.maxNomBullets = g.currentNomBullets = 2; g.projectilesPerShot = 1;
                    g.cooldownTime = 0.25f; g.reloadTime = 1; g.infiniteAmmo = true;
                });
                // At speed 10 it covers the 14 between its start at 20 and its attack range of 6
                // in about 1.4 s, then stops and fires.
                hunter.gameObject.Add<HunterKillerEnemy>(h => { h.attackRange = 6; h.moveSpeed = 10; h.gun = gun; });
            });
            List<AudioPlayed> shots = gun.GetComponent<AudioSource>().played;
            StepUntil(() => shots.Count == 2);
            Host.Run(0.5f);
            // Still, and within about 0.25 of its attack range.
            Assert.InRange((hunter.transform.position - at).magnitude, 5.75f, 6.05f);
            Assert.Equal(Vector3.zero, hunter.velocity);
            Assert.InRange(shots[1].time - shots[0].time, 0.25f, 0.3f);    // cooldown
            // Two more rockets at 10 each: 70 down to 50.
            Assert.Equal(50f, life.hitPoints);
            StepUntil(() => shots.Count == 3);
            Assert.InRange(shots[2].time - shots[1].time, 1f, 1.05f);      // reload after the magazine
            Assert.Empty(Errors());
        }

        // OutOfBounds: the results test above.
        [Fact]
        public void GravityZonesSetGravitySpeedIsCappedAndWallsBounce() {
            Rigidbody player = null, ball = null;
            Host.Build(() => {
                // Sets the world gravity to -40 once it runs, which is checked after a single
                // step.
                Kit.Obj("Gravity").Add<SetGravity>(g => g.gravity = new Vector3(0, -40, 0));
                player = Body("Player", Vector3.zero, "Player");
                player.useGravity = true;
                player.gameObject.Add<BasePlayer>();
                player.gameObject.Add<MaxVelocity>(m => m.maxSpeed = 6);
                // Centred at y = -6 with height 4, the zone spans y = -8 to -4, where the falling
                // player passes; inside it gravity is -2.
                Zone("Zone", new Vector3(0, -6, 0), new Vector3(10, 4, 10)).Add<GravityTrigger>(g => g.platformGravity = new Vector3(0, -2, 0));
                ball = Body("Ball", new Vector3(100, 0, 0));
                // The ball's right face starts at 100.5 and the wall's left face is at 102.5
                // (centre 103, width 1), so at 4 along x it reaches the wall after 0.5 s, within
                // the first second.
                ball.velocity = new Vector3(4, 0, 3);
                GameObject wall = Kit.Obj("Wall", null, new Vector3(103, 0, 0));
                Kit.Box(wall, new Vector3(1, 10, 10));
                // Only the body named Ball bounces off this wall.
                wall.Add<WallBounce>(w => w.playerName = "Ball");
            });
            Host.Step();
            Assert.Equal(new Vector3(0, -40, 0), Physics.gravity);
            // Free fall at 40 for 0.4 s would reach 40 × 0.4 = 16.
            Host.Run(0.4f);
            Assert.Equal(6f, player.velocity.magnitude, 3);    // 16 without the cap

            Host.Run(0.6f);                                     // falling through the zone
            // Around the zone's span of -8 to -4.
            Assert.InRange(player.transform.position.y, -8.5f, -3.5f);
            Assert.Equal(new Vector3(0, -2, 0), Physics.gravity);
            // The x speed of 4 is not mirrored to -4; the speed along the wall, 3 in z, comes back
            // as -3 in x.
            Assert.Equal(new Vector3(-3, 0, 3), ball.velocity); // pushed back by its speed along the wall
            // The ball has moved back away from the wall, left of x = 102.
            Assert.True(ball.transform.position.x < 102);

            Host.Run(1);                                        // below the zone
            // Once the player has dropped below the zone, gravity reads zero, neither the -40 set
            // at the start nor the zone's -2.
            Assert.Equal(Vector3.zero, Physics.gravity);
            Assert.Empty(Errors());
        }

        // Text and sound helpers
        [Fact]
        public void FloatingTextRisesAndGoesOneLinersPlayEachClipOnceBeforeRepeatsAndSoundsQueue() {
            FloatingText text = null;
            OneLiners lines = null;
            SoundQueue queue = null;
            Host.Build(() => {
                GameObject t = Kit.Obj("Score");
                // The TextMesh on the same object is what the text is written into.
                text = t.Add<FloatingText>(f => f.gt = t.AddComponent<TextMesh>());
                GameObject o = Kit.Obj("Lines");
                o.Add<AudioSource>();
                // Four 1 s clips named a to d, so eight plays make two full rounds.
                lines = o.Add<OneLiners>(l => l.audioClips = "abcd".Select(c => new AudioClip(c.ToString(), 1)).ToArray());
                GameObject q = Kit.Obj("Queue");
                q.Add<AudioSource>();
                queue = q.Add<SoundQueue>();
            });
            text.init("+300", new Vector3(1, 2, 0));
            for (int i = 0; i < 8; i++) lines.playRandomClip();
            var a = new AudioClip("a", 1);
            // a lasts 1 s and b and c half a second each; all three are queued without clearing.
            queue.playSoundInQueue(a, false);
            queue.playSoundInQueue(new AudioClip("b", 0.5f), false);
            queue.playSoundInQueue(new AudioClip("c", 0.5f), false);
            Host.Run(1);
            Assert.Equal("+300", text.gt.text);
            // Starting at y = 2, the text has risen 4 in one second.
            Assert.Equal(6f, text.transform.position.y, 1);

            string[] said = lines.GetComponent<AudioSource>().played.Select(p => p.clipName).ToArray();
            // Each round of four plays every clip once in some order, so sorting the first four
            // and the last four both gives abcd.
            Assert.Equal("abcd", string.Concat(said.Take(4).OrderBy(s => s)));
            Assert.Equal("abcd", string.Concat(said.Skip(4).OrderBy(s => s)));

            List<AudioPlayed> q1 = queue.GetComponent<AudioSource>().played;
            Assert.Equal(new[] { "a" }, q1.Select(p => p.clipName));  // b waits for a's second
            // Two frames past a's second, b starts.
            Host.Step(2);
            Assert.Equal(new[] { "a", "b" }, q1.Select(p => p.clipName));
            queue.playSoundInQueue(new AudioClip("d", 1), true);       // clears c and starts at once
            Host.Step();
            Assert.Equal(new[] { "a", "b", "d" }, q1.Select(p => p.clipName));
            // d lasts 1 s and c was cleared, so nothing else starts.
            Host.Run(1.1f);
            Assert.Equal(3, q1.Count);
            // Compared with Unity's ==, which treats a destroyed object as null even though the
            // reference is still held.
            Assert.True(text == null);                                  // gone after its 2 s
            Assert.Empty(Errors());
        }

        // Screen-fitting helpers, pause, fog and lights
        [Fact]
        public void ScreenHelpersFitTheScreenPauseFreezesTheFogAndThePowerbarFills() {
            // Dispose puts the resolution back to 1280x720.
            Screen.SetResolution(2048, 1152, false);
            Transform renwu = null, renwuout = null, renwupos = null, shitou = null, pos = null, red = null;
            GUIText label = null;
            // The high-resolution font brings its own material; at this resolution the label takes
            // both.
            Font hi = new Font("hi") { material = new Material() };
            Powerbar bar = null;
            Light l1 = null, l2 = null;
            Renderer fog = null;
            Host.Build(() => {
                renwu = Kit.Obj("renwu").transform; renwuout = Kit.Obj("renwuout", null, new Vector3(0, 3, 0)).transform;
                renwupos = Kit.Obj("renwupos").transform; shitou = Kit.Obj("shitou").transform;
                Kit.Obj("Fit").Add<UIshipei>(u => { u.renwu = renwu; u.renwuout = renwuout; u.renwupos = renwupos; u.shitou = shitou; });
                pos = Kit.Obj("Pos").Add<Shipeipos>().transform;
                GameObject g = Kit.Obj("Label");
                label = g.Add<GUIText>(t => t.font = new Font("lo"));
                g.Add<FontGTResizer>(f => f.highResFont = hi);
                red = Kit.Obj("Red").transform;
                // The full bar is 100 wide and 20 high.
                red.localScale = new Vector3(100, 20, 1);
                GUITexture tex = red.gameObject.AddComponent<GUITexture>();
                bar = Kit.Obj("Bar").Add<Powerbar>(p => { p.redTex = tex; p.state = Powerbar.State.Horizontal; });
                l1 = Kit.Obj("Sun").Add<Light>(); l2 = Kit.Obj("Lamp").Add<Light>();
                // Of the two lights, the Sun gets soft shadows and the Lamp keeps none.
                Kit.Obj("Lights").Add<LightsOn>(l => l.lightShadows = LightShadows.Soft);
                GameObject f2 = Kit.Obj("Fog");
                fog = f2.Add<Renderer>(r => r.sharedMaterial = new Material());
                // Scrolls the material's main texture offset at 0.1.
                f2.Add<FogMover>(m => { m.useOffset = true; m.runMoveSpeed = 0.1f; });
            });
            Host.Step();
            // 2048x1152 is 1.778 wide: 0.444 short of 2.222 for UIshipei, 0.389 short of 2.167 (x 8.4) for Shipeipos.
            Assert.Equal(0.4444f, renwu.position.x, 3);
            Assert.Equal(0.4444f, renwuout.position.x, 3);
            Assert.Equal(3f, renwuout.position.y);
            Assert.Equal(0.4444f, renwupos.position.x, 3);
            // 0.4444 / 1.8 ≈ 0.247, so shitou's x scale is about 0.753.
            Assert.Equal(1 - 0.4444f / 1.8f, shitou.localScale.x, 3);
            Assert.Equal(3.2667f, pos.position.x, 3);
            Assert.Same(hi, label.font);
            Assert.Same(hi.material, label.material);
            var s = new GUIStyle();
            // The entry whose width and height match the screen, 2048x1152, is returned as the
            // same object.
            Assert.Same(s, GuiStyleEx.getStyle(new[] { new GuiStyleEx { gs = new GUIStyle(), width = 1280, height = 720 },
                                                        new GuiStyleEx { gs = s, width = 2048, height = 1152 } }));
            // x and width are multiplied by 2, y and height by 0.5: 10 and 30 become 20 and 60, 20
            // and 40 become 10 and 20.
            Rect r = Resizer.resizeRect(new Rect(10, 20, 30, 40), 2, 0.5f);
            Assert.Equal(new[] { 20f, 10f, 60f, 20f }, new[] { r.x, r.y, r.width, r.height });
            Assert.Equal(LightShadows.Soft, l1.shadows);
            Assert.Equal(LightShadows.None, l2.shadows);

            // 0.4 of the 100 width gives 40.
            bar.update(0.4f);
            Assert.Equal(new Vector3(40, 20, 1), red.localScale);
            // A 40-wide bar centred at -30 spans -50 to -10, the same left end as the full
            // 100-wide bar centred at 0.
            Assert.Equal(new Vector3(-30, 0, 0), red.localPosition);   // the low end stays put
            bar.update(1);
            Assert.Equal(new Vector3(100, 20, 1), red.localScale);

            Host.Run(1);
            // The offset after one second of scrolling.
            float moved = fog.sharedMaterial.GetTextureOffset("_MainTex").y;
            Assert.True(moved > 0);
            GameConfig.togglePause();
            Assert.True(GameConfig.getPaused());
            // A paused second leaves the offset where it was.
            Host.Run(1);
            Assert.Equal(moved, fog.sharedMaterial.GetTextureOffset("_MainTex").y);
            GameConfig.togglePause();
            Assert.Equal(1f, Time.timeScale);
            Host.Run(5);
            Assert.InRange(fog.sharedMaterial.GetTextureOffset("_MainTex").y, 0f, 0.999f);  // wraps
            Assert.Empty(Errors());
        }

        // Platform helpers, the input relay, level tiles and pressed button text
        [Fact]
        public void MobileOnlyObjectsFollowThePlatformInputIsRelayedTilesReadTheirNameAndPressedTextGreys() {
            GameObject[] android = null, desktop = null;
            // Set before Build so the components see Android when they start; Dispose resets it to
            // LinuxPlayer.
            Application.platform = RuntimePlatform.Android;
            Host.Build(() => android = new[] {
                Kit.Obj("A1").Add<DestroyIfMobile>().gameObject, Kit.Obj("A2").Add<DestroyNonMobile>().gameObject,
                Kit.Obj("A3").Add<MobileInput>().gameObject });
            Host.Step();
            // On Android only the DestroyIfMobile object is gone.
            Assert.Equal(new[] { false, true, true }, android.Select(g => g != null));
            Application.platform = RuntimePlatform.LinuxPlayer;
            Host.Build(() => desktop = new[] {
                Kit.Obj("D1").Add<DestroyIfMobile>().gameObject, Kit.Obj("D2").Add<DestroyNonMobile>().gameObject,
                Kit.Obj("D3").Add<MobileInput>().gameObject, Kit.Obj("D4").Add<MobileInput>(m => m.useInEditor = true).gameObject });
            Host.Step();
            // Off mobile, DestroyNonMobile and MobileInput remove their objects, except
            // MobileInput with useInEditor set.
            Assert.Equal(new[] { true, false, false, true }, desktop.Select(g => g != null));

            var got = new List<string>();
            MobileInputManager.OnMove move = d => got.Add("move " + d);
            MobileInputManager.OnJump jump = () => got.Add("jump");
            // The handlers are removed again before the assert, so the static events hold nothing
            // of this test afterwards.
            MobileInputManager.onMove += move; MobileInputManager.onJump += jump;
            MobileInputManager.move(-1); MobileInputManager.jump();
            MobileInputManager.onMove -= move; MobileInputManager.onJump -= jump;
            Assert.Equal(new[] { "move -1", "jump" }, got);

            TableShape tile = null;
            Text one = null, other = null;
            GameObject btn = null, btn2 = null;
            Host.Build(() => {
                // The tile's ID, 7, is read from its object name "Level-7".
                tile = Kit.Obj("Level-7").Add<TableShape>();
                btn = Kit.UI("Btn", null);
                one = Kit.Text("Text", btn.transform, "Go");
                btn.Add<Dianjzibianse>();
                btn2 = Kit.UI("Btn2", null);
                other = Kit.Text("Text", btn2.transform, "Back");
                // The second button gets a second Text child.
                Kit.Text("Icon", btn2.transform);
                btn2.Add<Dianjzibianse>();
            });
            Host.Step();
            Assert.Equal(7, tile.ID);
            // Both buttons are pressed at once.
            UIHost.PointerDown(btn); UIHost.PointerDown(btn2);
            Host.Step();
            // The red channel of the single Text drops to 0.59 while the button is held and
            // returns to 1 after release.
            Assert.Equal(0.59f, one.color.r);
            Assert.Equal(1f, other.color.r);          // two children: no press colour
            UIHost.PointerUp(btn);
            Host.Step();
            Assert.Equal(1f, one.color.r);
            Assert.Empty(Errors());
        }

        // Language
        [Fact]
        public void LanguageFallsBackToEnglishGivesChineseForZhAndHoldsEveryKeyTheCodePasses() {
            // With no YUYAN preference saved yet, the text is English.
            Assert.Equal("Start", Language.Get("STARTGAME"));
            PlayerPrefs.SetString("YUYAN", "FR");
            // An unknown language code falls back to English.
            Assert.Equal("Start", Language.Get("STARTGAME"));
            PlayerPrefs.SetString("YUYAN", "ZH");
            Assert.Equal("开始游戏", Language.Get("STARTGAME"));

            // Walks up from the test binary's folder to the folder holding TouchRunner.slnx.
            string dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "TouchRunner.slnx"))) dir = Path.GetDirectoryName(dir);
            // Only string literals passed straight to Language.Get are caught; a key built at
            // runtime is not.
            string[] keys = Directory.GetFiles(Path.Combine(dir, "src"), "*.cs")
                .SelectMany(f => Regex.Matches(File.ReadAllText(f), "Language\\.Get\\s*\\(\\s*\"([^\"]+)\"").Select(m => m.Groups[1].Value))
                .Distinct().ToArray();
            // More than 50 keys shows that the folder and pattern found the calls; with none, the
            // loop below would check nothing.
            Assert.True(keys.Length > 50, "keys found: " + keys.Length);
            foreach (string lang in new[] { "ZH", "EN" }) {
                PlayerPrefs.SetString("YUYAN", lang);
                // A key that comes back as itself or as blank text counts as missing, in Chinese
                // and in English.
                Assert.DoesNotContain(keys, k => Language.Get(k) == k || Language.Get(k).Trim() == "");
            }
        }

        // Damagable and the game flow it ends
        [Fact]
        public void DamagableDiesOnceKillSelfAtOnceAndOnlyTheLastBossDeathWins() {
            Damagable a = null, b = null;
            Host.Build(() => {
                a = Kit.Obj("BossA").Add<Damagable>();
                a.gameObject.Add<BossScript>();
                b = Kit.Obj("BossB").Add<Damagable>(d => d.hitPoints = 50);
                b.gameObject.Add<BossScript>();
            });
            Host.Step();
            // 4 is not enough to kill a; by the third hit, 16 in all, it is dead with hitPoints at
            // 0 rather than below.
            a.damage(4, Vector3.zero, false);
            Assert.False(a.issiwang);
            a.damage(6, Vector3.zero, false);
            a.damage(6, Vector3.zero, false);
            Assert.True(a.issiwang);
            Assert.Equal(0f, a.hitPoints);
            Assert.Single(Debug.log, l => l == "BossDead");   // one death, no second onDeath
            Assert.Empty(overs);                                     // boss B still stands

            // killSelf kills at once despite the 50 hit points, and a second call logs no second
            // death, so there are two BossDead lines, one per boss.
            b.killSelf();
            Assert.True(b.issiwang);
            b.killSelf();
            Assert.Equal(2, Debug.log.Count(l => l == "BossDead"));
            // b's death is the last boss death, and only it raises the victory.
            Assert.Equal(new[] { true }, overs);
        }
    }
}
