// Part of the stand-in for the Unity engine (not engine code): an AudioSource that keeps its
// clip and settings and makes no sound. A clip that is played counts as playing for its length
// (real time, scaled by pitch; after any delay) unless it loops, until Stop or until the
// source is disabled.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private bool m_playing;
        private bool m_paused;
        private float m_delay;
        private float m_time;
        private float m_oneShotLeft;

        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public float pitch { get; set; } = 1f;

        public bool loop { get; set; }

        public bool mute { get; set; }

        public bool isPlaying
        {
            get { return (m_playing && !m_paused) || m_oneShotLeft > 0f; }
        }

        public void Play()
        {
            PlayDelayed(0f);
        }

        public void PlayDelayed(float delay)
        {
            if (clip == null || !isActiveAndEnabled)
            {
                return;
            }
            m_playing = true;
            m_paused = false;
            m_delay = Math.Max(delay, 0f);
            m_time = 0f;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip == null || !isActiveAndEnabled)
            {
                return;
            }
            m_oneShotLeft = Math.Max(m_oneShotLeft, Duration(clip));
        }

        public void Stop()
        {
            m_playing = false;
            m_paused = false;
            m_oneShotLeft = 0f;
        }

        public void Pause()
        {
            m_paused = m_playing;
        }

        private float Duration(AudioClip c)
        {
            float p = Math.Abs(pitch);
            return p > 0f ? c.length / p : float.PositiveInfinity;
        }

        private void Update()
        {
            float dt = Time.unscaledDeltaTime;
            m_oneShotLeft = Math.Max(m_oneShotLeft - dt, 0f);
            if (!m_playing || m_paused)
            {
                return;
            }
            if (m_delay > 0f)
            {
                m_delay -= dt;
                return;
            }
            m_time += dt;
            if (!loop && (clip == null || m_time >= Duration(clip)))
            {
                m_playing = false;
            }
        }

        private void OnDisable()
        {
            Stop();
        }
    }
}
