// Stand-in for outside libraries (DOTween, EasyTouch, LZ) that the game's scripts name only in
// `using` lines: each namespace exists, with nothing in it that the scripts use.
namespace DG.Tweening { internal static class DOTweenStandIn { } }
namespace HedgehogTeam.EasyTouch { internal static class EasyTouchStandIn { } }
namespace LZ { internal static class LZStandIn { } }
