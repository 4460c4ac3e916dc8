// Stand-in for UnityEngine (the Unity engine): a coroutine wait of some seconds of scaled game time.
namespace UnityEngine
{
    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }

        internal readonly float m_seconds;
    }
}
