// Stand-in for UnityEngine (the Unity engine): what an Animator is playing.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal AnimatorStateInfo(string name, float length, float normalizedTime)
        {
            m_name = name;
            this.length = length;
            this.normalizedTime = normalizedTime;
        }

        /// <summary>The clip's length in seconds.</summary>
        public float length { get; }

        /// <summary>Clip lengths played so far: 1 or more once the clip has played through.</summary>
        public float normalizedTime { get; }

        public bool IsName(string name)
        {
            return name == m_name;
        }

        private readonly string m_name;
    }
}
