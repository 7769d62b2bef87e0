// The scenes, built in code as the engine would load them from scene files. Public, so that
// tests build the same scenes; withChecks false leaves out the two components that check the
// app's signature (Musicbeijing, Tongji), for tests that begin behind those checks.
using UnityEngine;

namespace Example {
    public static partial class Scenes {
        public const string Menu = "Menu";
        /// <summary>The time server stand-in's address, set in Wangluoshijian.timeURL.</summary>
        public static string TimeUrl = "http://127.0.0.1:1/";

        public static void RegisterAll(bool withChecks) {
            Host.RegisterScene(Menu, () => BuildMenu(withChecks));
            Host.RegisterScene("Level-1", BuildLevel1);
            Host.RegisterScene("JINBI", BuildJinbi);
            Host.RegisterScene("TILI", BuildTili);
            Host.RegisterScene("JUMP", BuildJump);
            Host.RegisterScene("Book", () => { });
        }
    }
}
