/*
 * Shows a loading spinner while a count of outstanding requests is above zero and hides it when
 * the count returns to zero. RequestSent adds to the count. On the first request it activates the
 * object, restores the background alpha, plays the ripple animation, and either shows the widget
 * at once or hides the visuals until Update has counted past the delay. RequestReceived subtracts
 * from the count, and reaching zero calls RemoveSpinner. RemoveSpinner resets every flag, then
 * either deactivates the object or starts a coroutine that fades the background first. Awake
 * records the starting alpha and deactivates the object, so the widget starts hidden.
 */
using System.Collections;
using Core.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class LoadingSpinnerWidget : BaseBehaviour
    {
        public const string PREFAB_NAME = "Prefabs/LoadingSpinnerWidget";

        private const string ANIM_TICKRIPPLE = "TickRipple";
        private const string ANIM_STARTSTATE = "StartState";
        private UIAnimator m_uiAnimator;
        private TimeScaleIndependentAnimation m_independentScaleAnimation;

        [SerializeField] private float m_delayShowBy = 0.2f;
        [SerializeField] private bool m_backgroundFadeOut;

        [SerializeField] private float m_backgroundFadeOutTime = 0.2f;

        [SerializeField] private GameObject m_spinner;

        [SerializeField] private Image m_background;
        private float m_timer;
        /// <summary>
        /// Outstanding request count, which can drop below zero when RequestReceived is called with
        /// forceNegativeValues.
        /// </summary>
        private int m_numRequests;
        /// <summary>
        /// True only during the delay window before the visuals are shown, while m_active becomes
        /// true once they are shown.
        /// </summary>
        private bool m_requestSent;
        private bool m_active;
        private float m_initialAlpha;

        public void SetDelay(float delay) { m_delayShowBy = delay; }
        /// <summary>
        /// The timer only advances during the delay window and stops once the spinner shows, so
        /// this reports the wait before showing.
        /// </summary>
        public float GetTimeActive()
        {
            return m_timer;
        }

        protected override void Awake()
        {
            base.Awake();

            m_uiAnimator = GetComponent<UIAnimator>();
            m_independentScaleAnimation = GetComponent<TimeScaleIndependentAnimation>();

            if (m_background != null)
                m_initialAlpha = m_background.color.a;
            gameObject.SetActive(false);
        }

        protected override void Update()
        {
            if (m_requestSent)
            {
                m_timer += Time.deltaTime;

                // The comparison is strict, so a timer exactly equal to the delay waits one more
                // frame.
                if (m_timer > m_delayShowBy)
                {
                    if (m_background != null)
                        m_background.enabled = true;
                    if ( m_spinner != null )
                        m_spinner.SetActive(true);
                    
                    m_requestSent = false;
                    m_active = true;
                }
            }
        }

        public void Clear()
        {
            m_numRequests = 0;
            RemoveSpinner();
        }

        public void RequestSent(int numRequestsSent = 1)
        {
            m_numRequests += numRequestsSent;
            
            // Requests that arrive while the spinner is pending or already shown only raise the
            // count and do not restart the timer or the animation.
            if ( m_numRequests > 0 && ! m_active && ! m_requestSent )
            {
                // A fade-out still running would hide the spinner again when it ends.
                StopAllCoroutines();
                gameObject.SetActive(true);
                SetBackGroundAlpha( m_initialAlpha );
                // The object can still be inactive in the hierarchy if a parent is inactive, and
                // then no animation is played.
                if ( gameObject.activeInHierarchy )
                {
                    if (m_uiAnimator != null)
                        m_uiAnimator.PlayAnimation( ANIM_TICKRIPPLE );
                    else if ( m_independentScaleAnimation != null )
                        m_independentScaleAnimation.Play(ANIM_TICKRIPPLE);
                }
                    
                // With a zero or negative delay, the widget is marked active at once, and the
                // background and spinner enable states are left unchanged.
                if (m_delayShowBy > 0)
                {
                    if (m_background != null)
                        m_background.enabled = false;
                    if (m_spinner != null)
                        m_spinner.SetActive(false);
                    
                    m_requestSent = true;
                    m_timer = 0f;
                }
                else
                {
                    m_active = true;
                }
            }
        }

        public bool RequestReceived(bool forceNegativeValues = false)
        {
            // Forcing from a count of 0 gives -1, which returns false and leaves the spinner up; a
            // later RequestSent(1) then brings the count to 0, which fails the >0 guard.
            if (m_numRequests > 0 || forceNegativeValues)
            {
                m_numRequests--;
                if (m_numRequests == 0)
                {
                    RemoveSpinner();
                }
            }
            return m_numRequests == 0;
        }

        public void RemoveSpinner(bool fade = false)
        {
            m_numRequests = 0;
            m_timer = 0;
            m_requestSent = false;
            m_active = false;
            
            // Every flag is already reset here, so a RequestSent during the fade passes its guard
            // and stops this coroutine.
            if (m_backgroundFadeOut)
            {
                StartCoroutine(BackgroundFadeOut());
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        private IEnumerator BackgroundFadeOut()
        {
            float time = m_backgroundFadeOutTime;
            while (time > 0.0f)
            {
                time -= Time.deltaTime;
                // Alpha falls from near 1 to 0 whatever the initial alpha was; for example, a time
                // of 0.2 with 0.05 frames gives 0.75, 0.5, 0.25 and then 0.
                SetBackGroundAlpha( time / m_backgroundFadeOutTime );
                yield return null;
            }
            SetBackGroundAlpha( 0 );
            gameObject.SetActive(false);
        }

        private void SetBackGroundAlpha(float alpha)
        {
            if ( m_background != null )
            {
                Color col = m_background.color;
                col.a = alpha;
                m_background.color = col;
            }
        }

        public bool IsActive()
        {
            return m_active;
        }
    }
}
