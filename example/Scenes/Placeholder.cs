using UnityEngine;
namespace Example {
    public static partial class Scenes {
        public static void BuildMenu(bool withChecks) { Kit.Obj("TestTime").Add<TestTime>(); }
        public static void BuildLevel1() { }
        public static void BuildJinbi() { }
        public static void BuildTili() { }
        public static void BuildJump() { }
    }
}
