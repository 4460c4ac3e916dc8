// Stand-in for UnityEngine (the Unity engine): a particle system that emits nothing and plays for its duration.
namespace UnityEngine
{
    public class ParticleSystem : UnityEngine.Component
    {
        /// <summary>From Play until Stop or until main.duration seconds of game time have passed.</summary>
        public bool isPlaying { get { return m_playing && Time.s_time < m_playStart + m_duration; } }

        public UnityEngine.ParticleSystem.MainModule main { get { return new MainModule(this); } }

        public void Play()
        {
            m_playing = true;
            m_playStart = Time.s_time;
        }

        public void Stop()
        {
            m_playing = false;
        }

        /// <summary>Like Unity's, a copy still sets the system it came from.</summary>
        public struct MainModule
        {
            internal MainModule(ParticleSystem system)
            {
                m_system = system;
            }

            public float duration
            {
                get { return m_system.m_duration; }
                set { m_system.m_duration = value; }
            }

            private readonly ParticleSystem m_system;
        }

        private float m_duration = 5f;
        private bool m_playing;
        private double m_playStart;
    }
}
