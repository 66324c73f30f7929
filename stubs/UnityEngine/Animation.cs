// Part of the stand-in for the Unity engine (not engine code): the legacy Animation component.
// It keeps its clips by name; a clip that is played counts as playing for its length (in
// game time, while the component is enabled and active) and then stops. Nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        private List<AnimationClip> m_clips = new List<AnimationClip>();
        private List<string> m_clipNames = new List<string>();
        private AnimationClip m_playing;
        private float m_playTime;

        public AnimationClip clip { get; set; }

        public bool isPlaying
        {
            get { return m_playing != null; }
        }

        public bool Play()
        {
            if (clip == null)
            {
                return false;
            }
            int i = m_clips.IndexOf(clip);
            return Play(i >= 0 ? m_clipNames[i] : clip.name);
        }

        public bool Play(string animation)
        {
            AnimationClip found = GetClip(animation);
            if (found == null)
            {
                return false;
            }
            m_playing = found;
            m_playTime = 0f;
            return true;
        }

        public void Stop()
        {
            m_playing = null;
        }

        public bool IsPlaying(string name)
        {
            return m_playing != null && m_playing == GetClip(name);
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            RemoveClip(newName);
            m_clips.Add(clip);
            m_clipNames.Add(newName);
        }

        public void RemoveClip(string clipName)
        {
            int i = m_clipNames.IndexOf(clipName);
            if (i >= 0)
            {
                if (m_playing == m_clips[i])
                {
                    m_playing = null;
                }
                m_clips.RemoveAt(i);
                m_clipNames.RemoveAt(i);
            }
        }

        public AnimationClip GetClip(string name)
        {
            int i = m_clipNames.IndexOf(name);
            if (i >= 0)
            {
                return m_clips[i];
            }
            return clip != null && clip.name == name ? clip : null;
        }

        private void Update()
        {
            if (m_playing == null)
            {
                return;
            }
            m_playTime += Time.deltaTime;
            if (m_playTime >= m_playing.length)
            {
                m_playing = null;
            }
        }
    }
}
