// Scene builder (see Scenes.cs).
using UnityEngine;

namespace Example {
    public static partial class Scenes {
        public static void BuildJinbi() { }
        public static void BuildTili() { }
        public static void BuildJump() { }
    }
}
