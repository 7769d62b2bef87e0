// Stand-in for the Unity engine's sound: AudioClip (a length) and AudioSource (Play, Stop,
// PlayOneShot, mute, pitch, isPlaying). There is no sound device: a source plays for its clip's
// length in real time, and everything played is kept in lists so that it can be seen.
using System.Collections.Generic;

namespace UnityEngine {
    public class AudioClip : Object {
        /// <summary>Seconds; set by the scene that makes the clip.</summary>
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    /// <summary>One sound started on a source.</summary>
    public class AudioPlayed {
        public AudioSource source;
        public AudioClip clip;
        /// <summary>The source's volume times the one-shot's scale.</summary>
        public float volume;
        public bool oneShot;
        /// <summary>The source was muted: the sound played silently.</summary>
        public bool muted;
        /// <summary>Time.time when it started.</summary>
        public float time;
        public string clipName { get { return clip != null ? clip.name : null; } }
    }

    public class AudioSource : Behaviour {
        /// <summary>Every sound started on any source since the last Host.Reset, in order.</summary>
        public static readonly List<AudioPlayed> history = new List<AudioPlayed>();
        /// <summary>The sounds started on this source.</summary>
        public readonly List<AudioPlayed> played = new List<AudioPlayed>();

        public AudioClip clip;
        public bool mute;
        public bool loop;
        public float volume = 1;
        public float pitch = 1;
        // Seconds left of each sound playing: the clip's own (main) and the one-shots. Not copied by Instantiate.
        private readonly List<(float left, bool main)> m_voices = new List<(float, bool)>();

        public bool isPlaying { get { return m_voices.Count > 0; } }

        /// <summary>Plays the clip from the start, replacing the one playing; one-shots go on.</summary>
        public void Play() {
            if (!CanPlay()) return;
            if (clip == null) return;
            m_voices.RemoveAll(v => v.main);
            m_voices.Add((loop ? float.PositiveInfinity : Duration(clip), true));
            Record(clip, volume, false);
        }

        /// <summary>Stops everything the source plays.</summary>
        public void Stop() { m_voices.Clear(); }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        public void PlayOneShot(AudioClip clip, float volumeScale) {
            if (clip == null) { Debug.LogError("PlayOneShot was called with a null AudioClip."); return; }
            if (!CanPlay()) return;
            m_voices.Add((Duration(clip), false));
            Record(clip, volume * volumeScale, true);
        }

        private bool CanPlay() {
            if (isActiveAndEnabled) return true;
            Debug.LogWarning("Can not play a disabled audio source");
            return false;
        }

        private float Duration(AudioClip c) { return pitch == 0 ? float.PositiveInfinity : c.length / System.Math.Abs(pitch); }

        private void Record(AudioClip c, float vol, bool oneShot) {
            var p = new AudioPlayed { source = this, clip = c, volume = vol, oneShot = oneShot, muted = mute, time = Time.time };
            played.Add(p);
            history.Add(p);
        }

        /// <summary>Sound runs in real time, whatever Time.timeScale; a disabled source stops.</summary>
        internal void Step(float unscaledDt) {
            if (!isActiveAndEnabled) { Stop(); return; }
            for (int i = 0; i < m_voices.Count; i++) m_voices[i] = (m_voices[i].left - unscaledDt, m_voices[i].main);
            m_voices.RemoveAll(v => v.left <= 0);
        }
    }
}
