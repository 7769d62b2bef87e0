// Stand-in for the Unity engine's particle systems: Play, Stop, isPlaying, playOnAwake, and the
// main and forceOverLifetime modules, structs whose settings write through to their system as in
// the engine. Nothing is drawn.
namespace UnityEngine {
    public enum ParticleSystemSimulationSpace { Local = 0, World = 1, Custom = 2 }

    public class ParticleSystem : Component {
        private bool m_playing;
        private bool m_playOnAwake = true;
        // Whether the object was active at the last frame; not copied by Instantiate, so a copy starts anew.
        private readonly bool[] m_wasActive = new bool[1];
        private float m_gravityModifier;
        private float m_startSize = 1;
        private ParticleSystemSimulationSpace m_forceSpace = ParticleSystemSimulationSpace.Local;

        /// <summary>Starts playing each time the object becomes active.</summary>
        public bool playOnAwake { get { return m_playOnAwake; } set { m_playOnAwake = value; } }
        public bool isPlaying { get { return m_playing; } }

        public MainModule main { get { return new MainModule(this); } }
        public ForceOverLifetimeModule forceOverLifetime { get { return new ForceOverLifetimeModule(this); } }

        /// <summary>Plays this system and those of its children; one already playing goes on.</summary>
        public void Play() { Play(true); }
        public void Play(bool withChildren) {
            foreach (ParticleSystem p in Systems(withChildren)) p.m_playing = true;
        }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) {
            foreach (ParticleSystem p in Systems(withChildren)) p.m_playing = false;
        }

        private System.Collections.Generic.IEnumerable<ParticleSystem> Systems(bool withChildren) {
            if (!withChildren) { yield return this; yield break; }
            foreach (GameObject go in transform.SelfAndDescendants())
                foreach (Component c in go.components)
                    if (c is ParticleSystem p && IsAlive(p)) yield return p;
        }

        internal void Step(bool active) {
            if (active && !m_wasActive[0] && m_playOnAwake) Play(false);
            m_wasActive[0] = active;
        }

        public struct MainModule {
            private readonly ParticleSystem m_ps;
            internal MainModule(ParticleSystem ps) { m_ps = ps; }
            public float gravityModifier { get { return m_ps.m_gravityModifier; } set { m_ps.m_gravityModifier = value; } }
            public float startSize { get { return m_ps.m_startSize; } set { m_ps.m_startSize = value; } }
        }

        public struct ForceOverLifetimeModule {
            private readonly ParticleSystem m_ps;
            internal ForceOverLifetimeModule(ParticleSystem ps) { m_ps = ps; }
            public ParticleSystemSimulationSpace space { get { return m_ps.m_forceSpace; } set { m_ps.m_forceSpace = value; } }
        }
    }
}
