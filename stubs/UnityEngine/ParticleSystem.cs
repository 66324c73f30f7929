// Part of the stand-in for the Unity engine (not engine code): a particle system that only
// keeps whether it is playing; no particles are made.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private bool m_playing;

        public bool isPlaying
        {
            get { return m_playing && gameObject.activeInHierarchy; }
        }

        public void Play()
        {
            m_playing = true;
        }

        public void Stop()
        {
            m_playing = false;
        }
    }
}
