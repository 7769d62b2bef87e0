// Stand-in for the Unity engine's animation: the legacy Animation component with its clips and
// states, and the Animator playing named states that the scene gives it (a length, looping or not,
// and animation events that call a method on the animator's object when the state reaches them).
// Nothing is posed since there is no renderer; the time of each state runs as in the engine. Also
// the per-frame step of the other timed parts (sound, particles, the GUI pass).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public enum WrapMode { Default = 0, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationClip : Object {
        /// <summary>Seconds; set by the scene that makes the clip.</summary>
        public float length = 1f;
        public WrapMode wrapMode = WrapMode.Default;
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AnimationState {
        internal Animation owner;
        public AnimationClip clip { get; internal set; }
        public string name { get; internal set; }
        public WrapMode wrapMode;
        public float time;
        public float speed = 1;
        /// <summary>True while the state plays.</summary>
        public bool enabled;
        public float length { get { return clip != null ? clip.length : 0; } }
        public float normalizedTime {
            get { return length > 0 ? time / length : 0; }
            set { time = value * length; }
        }
        internal AnimationState CopyFor(Animation a) {
            return new AnimationState { owner = a, clip = clip, name = name, wrapMode = wrapMode, time = time, speed = speed, enabled = enabled };
        }
    }

    /// <summary>The legacy animation component: plays one clip at a time by name.</summary>
    public class Animation : Behaviour {
        public AnimationClip clip;
        public WrapMode wrapMode = WrapMode.Default;
        private List<AnimationState> m_states = new List<AnimationState>();

        // Instantiate copies the list but not the states in it: a copy makes its own.
        private List<AnimationState> States {
            get {
                if (m_states.Count > 0 && m_states[0].owner != this) m_states = m_states.Select(s => s.CopyFor(this)).ToList();
                return m_states;
            }
        }

        /// <summary>Adds a clip under a name (the scene's setup of the component).</summary>
        public void AddClip(AnimationClip clip, string newName) {
            States.RemoveAll(s => s.name == newName);
            States.Add(new AnimationState { owner = this, clip = clip, name = newName, wrapMode = clip.wrapMode });
            if (this.clip == null) this.clip = clip;
        }

        /// <summary>The state of the clip with that name, or null if the component has no such clip.</summary>
        public AnimationState this[string name] { get { return States.FirstOrDefault(s => s.name == name); } }

        public bool isPlaying { get { return States.Any(s => s.enabled); } }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

        public bool Play() { return clip != null && Play(clip.name); }
        /// <summary>Plays the named clip and stops the others; one already playing goes on from where it is.</summary>
        public bool Play(string animation) {
            AnimationState st = this[animation];
            if (st == null) {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState s in States) if (s != st && s.enabled) { s.enabled = false; s.time = 0; }
            st.enabled = true;
            return true;
        }
        /// <summary>Fades to the named clip; with nothing drawn, the switch is at once.</summary>
        public void CrossFade(string animation) { Play(animation); }

        public void Stop() { foreach (AnimationState s in States) { s.enabled = false; s.time = 0; } }

        internal void Step(float dt) {
            foreach (AnimationState s in States) {
                if (!s.enabled) continue;
                s.time += dt * s.speed;
                WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
                if (s.length <= 0 || s.time < s.length) continue;
                if (w == WrapMode.Loop || w == WrapMode.PingPong) s.time %= s.length;
                else if (w != WrapMode.ClampForever) { s.enabled = false; s.time = 0; }
            }
        }
    }

    public enum AnimatorUpdateMode { Normal = 0, UnscaledTime = 2 }

    /// <summary>A state of an Animator, as the scene defines it: its length, whether it loops, its events.</summary>
    public class AnimatorState {
        public string name { get; internal set; }
        public float length;
        public bool loop;
        public readonly List<(float time, string method)> events = new List<(float, string)>();
    }

    public class Animator : Behaviour {
        public float speed = 1;
        public AnimatorUpdateMode updateMode = AnimatorUpdateMode.Normal;
        /// <summary>The state played when the object becomes active and nothing else was asked; the first one added unless set ("" for none).</summary>
        public string defaultState;
        private List<AnimatorState> m_states = new List<AnimatorState>();
        private AnimatorState m_current;
        private float m_time;
        private bool m_fresh, m_needsDefault = true, m_inactiveSeen;
        private int m_plays;

        /// <summary>
        /// Gives the animator a state (the scene's controller): its length in seconds and its animation
        /// events, each a time in seconds and the method called on this object when the state reaches it.
        /// </summary>
        public AnimatorState AddState(string name, float length, params (float time, string method)[] events) {
            var st = new AnimatorState { name = name, length = length };
            st.events.AddRange(events.OrderBy(e => e.time));
            m_states.RemoveAll(s => s.name == name);
            m_states.Add(st);
            if (defaultState == null) defaultState = name;
            return st;
        }

        /// <summary>The name of the state playing, or null.</summary>
        public string currentState { get { return m_current?.name; } }

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        /// <summary>Plays the state from normalizedTime; without one, a state already playing goes on and another starts at 0.</summary>
        public void Play(string stateName, int layer, float normalizedTime) {
            AnimatorState st = m_states.FirstOrDefault(s => s.name == stateName);
            if (st == null) {
                Debug.LogWarning("Animator.GotoState: State could not be found: " + stateName);
                return;
            }
            m_needsDefault = false;
            if (float.IsNegativeInfinity(normalizedTime)) {
                if (st == m_current) return;
                normalizedTime = 0;
            }
            m_current = st;
            m_time = normalizedTime * st.length;
            m_fresh = true;
            m_plays++;
        }

        /// <summary>Advances the animator by deltaTime (times speed) at once, firing the events it passes.</summary>
        public void Update(float deltaTime) { Advance(deltaTime * speed); }

        internal void Step(float dt, float unscaledDt) {
            if (!gameObject.activeInHierarchy) {
                // Deactivating resets the animator; on activation it starts again at its default state.
                if (!m_inactiveSeen) { m_inactiveSeen = true; m_needsDefault = true; }
                return;
            }
            m_inactiveSeen = false;
            if (!enabled) return;
            if (m_needsDefault) {
                m_needsDefault = false;
                if (!string.IsNullOrEmpty(defaultState)) Play(defaultState, 0, 0);
            }
            Advance((updateMode == AnimatorUpdateMode.UnscaledTime ? unscaledDt : dt) * speed);
        }

        private void Advance(float dt) {
            AnimatorState st = m_current;
            if (st == null) return;
            int plays = m_plays;
            float from = m_time;
            bool inclusive = m_fresh;
            m_fresh = false;
            float to = from + Math.Max(0, dt);
            if (!st.loop || st.length <= 0) {
                to = Math.Min(to, Math.Max(st.length, from));
                m_time = to;
                Fire(st, from, to, inclusive, plays);
                return;
            }
            m_time = to % st.length;
            while (true) {
                float end = Math.Min(to, st.length);
                if (!Fire(st, from, end, inclusive, plays) || to < st.length) return;
                to -= st.length; from = 0; inclusive = true;
            }
        }

        /// <summary>Calls the events in (from, to] (or [from, to] just after Play); false once a call played another state.</summary>
        private bool Fire(AnimatorState st, float from, float to, bool inclusive, int plays) {
            foreach (var e in st.events) {
                if (e.time > to || e.time < from || (!inclusive && e.time == from)) continue;
                if (!IsAlive(this)) return false;
                if (!Engine.Send(gameObject, e.method, null, false))
                    Debug.LogError("AnimationEvent '" + e.method + "' on animation '" + st.name + "' has no receiver! Are you missing a component?");
                if (m_plays != plays || m_current != st) return false;
            }
            return true;
        }
    }

    internal static partial class Engine {
        /// <summary>Once a frame after Update and coroutines: animations, sounds, particles, and the GUI pass about to come.</summary>
        static partial void AnimationStep(float dt, float unscaledDt) {
            foreach (GameObject go in AllGameObjects) {
                bool active = go.activeInHierarchy;
                foreach (Component c in go.components.ToList()) {
                    if (!Object.IsAlive(c)) continue;
                    switch (c) {
                        case Animator a: a.Step(dt, unscaledDt); break;
                        case Animation an: if (active && an.enabled) an.Step(dt); break;
                        case AudioSource s: s.Step(unscaledDt); break;
                        case ParticleSystem p: p.Step(active); break;
                    }
                }
            }
            GUIHost.BeginGUIPass();
        }

        static partial void ResetPresentation() {
            GUIHost.Reset();
            AudioSource.history.Clear();
            RenderTexture.active = null;
        }
    }
}
