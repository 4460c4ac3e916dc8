// Stand-in for UnityEngine (the Unity engine): an animator that only keeps its state's name and time; a clip lasts as long as the host says (Host.ClipLengths), else 1 second, and calls its event (Host.ClipEvents) as it starts.
namespace UnityEngine
{
    public class Animator : UnityEngine.Behaviour
    {
        /// <summary>Changing the speed keeps the normalized time reached so far.</summary>
        public float speed
        {
            get { return m_speed; }
            set
            {
                m_normalizedTime = NormalizedTime();
                m_since = Time.s_time;
                m_speed = value;
            }
        }

        public UnityEngine.AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(m_state, ClipLength(), NormalizedTime());
        }

        public void Play(string stateName)
        {
            Play(stateName, 0, 0f);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_state = stateName;
            m_normalizedTime = normalizedTime;
            m_since = Time.s_time;
            string function;
            if (Host.ClipEvents.TryGetValue(stateName, out function))
            {
                gameObject.SendMessage(function);
            }
        }

        private float ClipLength()
        {
            float length;
            return m_state != null && Host.ClipLengths.TryGetValue(m_state, out length) ? length : 1f;
        }

        private string m_state;
        private float m_speed = 1f;
        private float m_normalizedTime;
        private double m_since;

        private float NormalizedTime()
        {
            return m_normalizedTime + (float)(Time.s_time - m_since) * m_speed / ClipLength();
        }
    }
}
