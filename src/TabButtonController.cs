/*
 * Drives one tab button. SetEnabled switches the button's interactivity, text colour and content
 * object. A wiggle cycle alternates the tab between an attention animation and its normal one:
 * Wiggle starts the cycle, Update counts it down each frame and flips the animation, and
 * StopWiggle ends it. Both durations come from server game settings, given in milliseconds.
 */
using Core.Utils;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class TabButtonController : BaseBehaviour
{
    private const string ANIM_DEFAULT = "Normal";
    private const string ANIM_TABATTENTION = "TabAttention";

    [SerializeField] private Text m_text = null;
    [SerializeField] private Color m_enabledColour = new Color();
    [SerializeField] private Color m_disabledColour = new Color();
    [SerializeField] private Button m_button = null;
    [SerializeField] private GameObject m_content = null;
    [SerializeField] private UIAnimator m_tabAnimator = null;

    private float m_wiggleTimer = 0f;
    private float m_waitTimer = 0f;
    private bool m_wigglePlaying = false;
    /// <summary>
    /// Tracks which half of the cycle is showing; false means the attention animation.
    /// </summary>
    private bool m_isDefault = false;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    public void Wiggle()
    {
        if(m_tabAnimator != null)
        {
            m_wigglePlaying = true;
            m_isDefault = false;
            m_waitTimer = 0f;
            m_tabAnimator.PlayAnimation(ANIM_TABATTENTION);
            var serverSettings = IdleFishingGameSettingsManager.Instance.GetGameSettings();
            // The setting is in milliseconds, so a length of 1500 gives 1.5 seconds of attention
            // before the first flip to normal.
            m_wiggleTimer = (serverSettings.gameplaySettings.upgradeTabAnimateLength / 1000f);
        }
    }

    public void StopWiggle()
    {
        if(m_tabAnimator != null)
        {
            if(!IsEnabled())
            {
                m_tabAnimator.PlayAnimation(ANIM_DEFAULT);
            }

            // Once the flag is cleared, Update stops flipping, so the current animation stays
            // unless the branch above reset it to normal.
            m_wigglePlaying = false;
        }
    }

    protected override void Update()
    {
        base.Update();

        if(m_tabAnimator != null && m_wigglePlaying)
        {
            // A timer at or below zero never counts down, so a zero length setting leaves the
            // attention animation playing until StopWiggle is called.
            if(m_wiggleTimer > 0f)
            {
                m_wiggleTimer -= Time.deltaTime;

                if (m_wiggleTimer <= 0f)
                {
                    m_isDefault = !m_isDefault;
                    m_tabAnimator.PlayAnimation(m_isDefault ? ANIM_DEFAULT : ANIM_TABATTENTION);

                    var serverSettings = IdleFishingGameSettingsManager.Instance.GetGameSettings();
                    // The normal phase lasts upgradeTabAnimationRepeat and the attention phase
                    // lasts upgradeTabAnimateLength. For example, 1500 and 3000 give 1.5 s of
                    // attention then 3 s of normal, repeating.
                    m_wiggleTimer = m_isDefault ? (serverSettings.gameplaySettings.upgradeTabAnimationRepeat / 1000f) : (serverSettings.gameplaySettings.upgradeTabAnimateLength / 1000f);
                }
            }
        }
    }

    /// <summary>
    /// Set whether the tab list is enabled.
    /// </summary>
    /// <param name="enabled">Whether the tab list is enabled.</param>
    public void SetEnabled(bool enabled)
    {
        m_content.SetActive(!enabled);
        m_button.interactable = enabled;

        if (enabled)
        {
            m_text.color = m_enabledColour;
        }
        else
        {
            m_text.color = m_disabledColour;
        }
    }

    /// <summary>
    /// Gets the tab list is enabled.
    /// </summary>
    public bool IsEnabled()
    {
        return m_content.activeInHierarchy;
    }
}
