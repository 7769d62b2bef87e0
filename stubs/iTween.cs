// Stand-in for the iTween library's extension methods that the game's scripts call: MoveTo (world
// position) and ScaleTo (local scale) of a GameObject, over a time after a delay, with an ease. A small
// tween component on the object does the work in its Update with Time.deltaTime; a new tween of the
// same kind on an object replaces the one running.
using UnityEngine;

public enum EaseType { linear, easeInCubic, easeOutCubic }

public static class iTweenExtensions {
    public static void MoveTo(this GameObject target, Vector3 position, float time, float delay = 0f, EaseType easeType = EaseType.linear) {
        Tweener(target).Begin(0, position, time, delay, easeType);
    }

    public static void ScaleTo(this GameObject target, Vector3 scale, float time, float delay = 0f, EaseType easeType = EaseType.linear) {
        Tweener(target).Begin(1, scale, time, delay, easeType);
    }

    private static iTweenMotion Tweener(GameObject target) {
        return target.GetComponent<iTweenMotion>() ?? target.AddComponent<iTweenMotion>();
    }
}

/// <summary>The tweens running on one object: slot 0 moves it, slot 1 scales it.</summary>
internal class iTweenMotion : MonoBehaviour {
    private readonly bool[] running = new bool[2], started = new bool[2];
    private readonly Vector3[] from = new Vector3[2], to = new Vector3[2];
    private readonly float[] time = new float[2], wait = new float[2], elapsed = new float[2];
    private readonly EaseType[] ease = new EaseType[2];

    internal void Begin(int kind, Vector3 target, float duration, float delay, EaseType easeType) {
        running[kind] = true; started[kind] = false;
        to[kind] = target; time[kind] = duration; wait[kind] = delay; elapsed[kind] = 0; ease[kind] = easeType;
    }

    void Update() {
        for (int k = 0; k < 2; k++) {
            if (!running[k]) continue;
            float dt = Time.deltaTime;
            if (!started[k]) {
                wait[k] -= dt;
                if (wait[k] > 0) continue;
                started[k] = true;
                from[k] = k == 0 ? transform.position : transform.localScale;
                dt = Mathf.Min(-wait[k], dt);
            }
            elapsed[k] += dt;
            float t = time[k] <= 0 ? 1 : Mathf.Clamp01(elapsed[k] / time[k]);
            if (t >= 1) running[k] = false;
            Vector3 v = from[k] + (to[k] - from[k]) * Ease(ease[k], t);
            if (k == 0) transform.position = v; else transform.localScale = v;
        }
    }

    private static float Ease(EaseType e, float t) {
        switch (e) {
            case EaseType.easeInCubic: return t * t * t;
            case EaseType.easeOutCubic: t -= 1; return t * t * t + 1;
            default: return t;
        }
    }
}
