using UnityEngine;

namespace UI
{
    /// <summary>
    /// Plays states on the Animator of its GameObject at normal pace whatever Time.timeScale is
    /// (while it is above 0), e.g. a loading spinner during a slowed game.
    /// </summary>
    public class TimeScaleIndependentAnimation : MonoBehaviour
    {
        private Animator m_animator;

        private void Awake()
        {
            m_animator = GetComponent<Animator>();
        }

        private void Update()
        {
            if (Time.timeScale > 0f)
            {
                m_animator.speed = 1f / Time.timeScale;
            }
        }

        public void Play(string animationName)
        {
            m_animator.Play(animationName, 0, 0f);
        }
    }
}
