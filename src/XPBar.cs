/*
 * Shows the player's XP as a fill bar by freezing an Animator and scrubbing one clip to a
 * normalised time, with a count text and level label beside it. An XP update sets a target, and
 * Update moves the bar toward it by a per-frame step sized in HandleXPUpdated, with a looping
 * sound and particles while it fills. A LevelUp event waits briefly, pushes the reward screen and
 * lets ResetBar carry any surplus into the next level. ReturnToScreen and XPRewardScreenClosed
 * then resume filling. InterruptBar jumps the bar to its target and can hold a callback until the
 * reward screen is dismissed.
 */
using System.Collections;
using System.Collections.Generic;
using Core.Audio;
using Core.Events;
using Core.Localisation;
using Core.ObjectPool;
using Core.Utils;
using Core.XP;
using Evrario;
using UI;
using UnityEngine;
using UnityEngine.UI;
using LanneVik;

public class XPBar : UI.Screen
{
    //consts
    protected const float REWARD_SCREEN_DELAY = 0.5f;
    /// <summary>
    /// State name of the fill clip; its normalised time, 0 to 1, is the fraction of the bar shown.
    /// </summary>
    protected const string ANIM_XPBAR0TO100PERCENT = "XPBar0to100Percent"; 
    protected const string ANIM_DEFAULTSTATE = "DefaultState";             
    protected const string ANIM_XPBARNOTGLOW = "XPBarNotGlow";             
    protected const string ANIM_XPBARGLOW = "XPBarGlow";                   
    protected const string ANIM_DEFAULT = "Default";                       
    protected const string ANIM_XPTOOLTIPHIDE = "XPToolTipHide";          
    protected const string ANIM_XPTOOLTIPREVEAL = "XPToolTipReveal";

    //Attributes
    [SerializeField] protected UIAnimator m_toolTipAnim;
    [SerializeField] protected Text m_XPText;
    [SerializeField] protected Text m_xpBarText;
    [SerializeField] protected Text m_levelText;
    [SerializeField] protected Animator m_barAnim;
    [SerializeField] protected Animator m_flashingBarAnim;
    [SerializeField] protected UI.Screen m_rewardScreen;
    [SerializeField] protected ParticleSystem m_rewardBalls;
    [SerializeField] protected AudioSource m_audioSource;

    /// <summary>
    /// XP needed for the next level, the value at which the bar is full.
    /// </summary>
    protected int m_barMax;
    /// <summary>
    /// XP currently drawn on the bar, clamped to 0..m_barMax while filling.
    /// </summary>
    protected float m_barValue;
    /// <summary>
    /// Unclamped accumulator stepped each frame; m_barValue is this value clamped.
    /// </summary>
    protected float m_floatTempBarValue;
    /// <summary>
    /// XP added per Update frame, possibly enlarged in HandleXPUpdated.
    /// </summary>
    protected float m_numPerFrame;

    /// <summary>
    /// XP the bar is animating toward; after a level-up ResetBar reduces it by the old m_barMax.
    /// </summary>
    protected float m_target;
    /// <summary>
    /// Callback held by InterruptBar until ReturnToScreen; while it is set, further interrupts are
    /// refused.
    /// </summary>
    protected System.Action m_barInterruptCallback;
    protected bool m_popBackAfterDismiss;
    protected bool m_hasLeveledUp;
    /// <summary>
    /// Gates filling in Update; cleared while a level-up or an interrupt rearranges the values.
    /// </summary>
    protected bool m_isAllowedToLerp = true;
    protected float m_maxTime = 3f; 
    protected float m_xpBarSFXVolume = 1f;

    //unity functions
    protected override void Awake()
    {
        base.Awake();
        SetValues();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    //tool
    public virtual void SetValues()
    {
        // Speed 0 freezes the Animator, so Play with a normalised time shows a fixed frame instead
        // of running the clip.
        m_barAnim.speed = 0f;
        int playerXP = XPManager.Instance.GetXP();

        // The bar is hidden at zero XP; HandleXPUpdated shows it again.
        m_barAnim.gameObject.SetActive(playerXP != 0);

        SetText(playerXP);
        SetInitBar();

        m_barMax = XPManager.Instance.GetNextLevelXPForLevel();

        // XP at or past the threshold starts the drawn value at 0 instead of overflowing the bar.
        if (playerXP >= m_barMax)
        {
            m_barValue = 0;
        }
        else
        {
            m_barValue = XPManager.Instance.GetXP();
        }

        m_floatTempBarValue = m_barValue;

        if (m_audioSource != null)
        {
            // The inspector volume becomes the level UpdateLoopingSFXVolume restores after muting.
            m_xpBarSFXVolume = m_audioSource.volume;
        }

        if (m_rewardBalls != null)
        {
            m_rewardBalls.Stop();
        }
    }

    protected override void Start()
    {
        base.Start();

        XPSystemEvents.XPUpdated += HandleXPUpdated;
        XPSystemEvents.LevelUp += LevelUpEvent;

        XPSystemEvents.DoubleXPLevelUp += SetBarFlash;

        UIEvents.XPRewardClosed += XPRewardScreenClosed;

        // Called after the handlers above are attached, so events it may raise reach this bar.
        XPManager.Instance.CheckLevelUpSinceReturning();
    }

    protected void XPRewardScreenClosed()
    {
        SetBarFlash(false);
        // After the reward screen closes, the bar restarts from 0 and filling resumes toward
        // whatever target ResetBar left.
        m_barValue = 0f;
        SetText(m_barValue);
        m_isAllowedToLerp = true;
        SetInitBar();
        m_hasLeveledUp = false;
    }

    protected virtual void SetText(float textValue)
    {
        int XPForLevel = XPManager.Instance.GetNextLevelXPForLevel();
        m_XPText.text = ((int)textValue) + "/" + XPForLevel;
    }

    public void SetInitBar()
    {
        if (m_levelText != null)
        {
            int level = XPManager.Instance.GetLevel();
            m_levelText.text = level.ToString();
        }

        // Somewhat counterintuitive, but visually I need the bar to be at the current level and then slowly go to the next level.
        int maxXPBarVal = XPManager.Instance.GetNextLevelXPForLevel(); //currentLevel + 1 ...
        // Example: 150 XP with 300 needed gives 0.5, so the clip is shown halfway.
        float normalisedXP = (float)XPManager.Instance.GetXP() / maxXPBarVal;

        m_barAnim.Play(ANIM_XPBAR0TO100PERCENT, 0, normalisedXP);
    }

    public void SetBarFlash(bool flash)
    {
        if (m_flashingBarAnim != null)
        {
            if (!flash)
            {
                m_flashingBarAnim.Play(ANIM_XPBARNOTGLOW);
            }
            else
            {
                m_flashingBarAnim.Play(ANIM_XPBARGLOW);
            }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        XPSystemEvents.XPUpdated -= HandleXPUpdated;
        XPSystemEvents.LevelUp -= LevelUpEvent;

        XPSystemEvents.DoubleXPLevelUp -= SetBarFlash;

        UIEvents.XPRewardClosed -= XPRewardScreenClosed;
    }

    protected virtual void HandleXPUpdated(int xp)
    {
        GameSettings gs = GameSettingsManager.Instance.GetGameSettings();
        GameSettings.XPSystemSettings xpSettings = gs.xpSystemSettings;

        m_barAnim.gameObject.SetActive(true);
        m_target = xp;
        float difference = m_target - m_barValue;

        // targetDelta is the desired time for the entire bar animation in seconds
        m_numPerFrame = xpSettings.xpBarValueToGivePerFrame;

        // make sure we don't go well beyond m_numPerFrame
        float targetDelta = difference * m_numPerFrame * Time.fixedDeltaTime;
        m_maxTime = xpSettings.xpBarMaxWaitTime;

        // Example: 400 XP to gain, a step of 2 and fixedDeltaTime 0.02 give 400 × 2 × 0.02 = 16;
        // that is above a maximum of 3, so the step becomes 16 / 3 ≈ 5.3.
        if (targetDelta > m_maxTime)
        {
            m_numPerFrame = targetDelta / m_maxTime;
        }

        // Restarts the accumulator from the drawn value, so a new update continues from where the
        // bar is.
        m_floatTempBarValue = m_barValue;

        // Particles and sound start only if not already playing, so repeated updates during a fill
        // don't restart them; the particle duration reuses targetDelta.
        if (m_rewardBalls != null && !m_rewardBalls.isPlaying)
        {
            var rewardBallsMainModule = m_rewardBalls.main;
            rewardBallsMainModule.duration = targetDelta;
            m_rewardBalls.Play();
            m_rewardBalls.gameObject.SetActive(true);
            PlayLoopingXPSound();
        }
    }

    protected void PlayLoopingXPSound()
    {
        if (m_audioSource != null)
        {
            m_audioSource.Play();
        }
    }

    protected void StopLoopingXPSound()
    {
        if (m_audioSource != null)
        {
            m_audioSource.Stop();
        }
    }

    protected IEnumerator ShowRewardScreenAfterDelay(float delay)
    {
        yield return new WaitForSeconds(delay);

        // player has leveled up
        UI.Screen rewardScreenUI = MonoSingleton<ScreenManager>.Instance.PushScreen(m_rewardScreen, false);
        XPRewardScreen rewardScreen = rewardScreenUI.gameObject.GetComponent<XPRewardScreen>();

        if (rewardScreen != null)
        {
            rewardScreen.SetBoxColour(XPRewardScreen.BoxColours.YELLOW);
            // ReturnToScreen is handed to the reward screen's Config; it resumes the bar and pops
            // the screen.
            rewardScreen.Config(ReturnToScreen, null, false, true);
        }

        // Reset runs right after the push, while the reward screen is on top.
        ResetBar();
    }

    protected virtual void ResetBar()
    {
        // Filling stays off until ReturnToScreen or XPRewardScreenClosed turns it back on, except
        // in the no-carry-over branch below.
        m_isAllowedToLerp = false;
        m_floatTempBarValue = 0f;
        // Example: m_barMax 300 and m_target 380 leave 80 XP for the next level; a target below
        // the threshold becomes 0.
        m_target = m_target - m_barMax;

        if (m_target < 0f)
        {
            m_target = 0f;
        }
        else
        {
            // We levelled up.
            GameSettings gameSettings = GameSettingsManager.Instance.GetGameSettings();
            if (gameSettings != null && !gameSettings.xpSystemSettings.giveRemainingXpAfterLevelUp)
            {
                m_target = 0f;
                m_isAllowedToLerp = true;
            }
            else
            {
                // The surplus goes to XPManager, and m_target keeps it so the bar refills to it
                // after the reward screen.
                XPManager.Instance.LeftOverXP((int)m_target);
            }

        }

        m_barMax = XPManager.Instance.GetNextLevelXPForLevel();
        SetText(m_barValue);
        SetInitBar();
        m_barValue = 0f;
    }

    public bool GetHasLeveledUp()
    {
        return m_hasLeveledUp;
    }

    protected virtual void LevelUpEvent()
    {
        m_hasLeveledUp = true;

        // A coroutine cannot start on an inactive object, so when the bar is hidden only the flag
        // is set and no reward screen is pushed.
        if (gameObject.activeInHierarchy == true)
        {
            StartCoroutine(ShowRewardScreenAfterDelay(REWARD_SCREEN_DELAY));
        }
    }

    //call this function to interupt the xp bar normal animation;
    public void InterruptBar(System.Action callBack, bool popBackAfterDismiss = true)
    {
        // make sure we dont try and interrupt more than once.
        if (m_barInterruptCallback != null || m_hasLeveledUp)
        {
            // Refused if an interrupt is already waiting or a level-up already owns the reward
            // flow.
            return;
        }

        SetBarFlash(false);

        m_isAllowedToLerp = false;

        m_popBackAfterDismiss = popBackAfterDismiss;
        // Without a level-up at the target, the callback runs at once; otherwise it waits for
        // ReturnToScreen after the reward screen.
        if (!XPManager.Instance.CheckLevelUp((int)m_target))
        {
            if (callBack != null)
            {
                callBack();
            }
        }
        else
        {
            m_barInterruptCallback = callBack;
        }

        // Jumps the accumulator to the target, capped at a full bar; Update copies it into
        // m_barValue on its next filling step.
        m_floatTempBarValue = Mathf.Clamp(m_target, 0, m_barMax);
        HandleXPBarAnimInterrupt();
        m_isAllowedToLerp = true;
    }


    public void ReturnToScreen()
    {
        m_hasLeveledUp = false;

        // At the level cap, XP is pinned to the cap and the text and bar are redrawn from it.
        if (XPManager.Instance.HasUserHitLevelCap())
        {
            XPManager.Instance.SetXPToLevelCap();
            SetText(XPManager.Instance.GetXP());
            SetInitBar();
        }

        if (m_target > m_barValue)
        {
            m_isAllowedToLerp = true;
            PlayLoopingXPSound();
        }
        else if (m_rewardBalls != null)
        {
            m_rewardBalls.Stop();
            m_rewardBalls.gameObject.SetActive(false);
        }

        // The screen is popped unless an interrupt asked to stay (popBackAfterDismiss false with a
        // callback waiting). The callback is cleared after it runs, so InterruptBar works again.
        if (m_popBackAfterDismiss || m_barInterruptCallback == null)
        {
            MonoSingleton<ScreenManager>.Instance.PopScreen();
        }

        if (m_barInterruptCallback != null)
        {
            m_barInterruptCallback();
            m_barInterruptCallback = null;
        }
    }

   
    //update
    protected override void Update()
    {
        base.Update();

        if (m_target > m_barValue)
        {
            if (m_isAllowedToLerp && !m_hasLeveledUp)
            {
                m_floatTempBarValue += m_numPerFrame;
                m_barValue = m_floatTempBarValue;
                // clamp bar value at maxbarlength
                m_barValue = Mathf.Clamp(m_barValue, 0f, m_barMax);

                HandleUpdateXP();

                // The level check uses the clamped, truncated bar value; its result is reported
                // only once the bar reaches the target.
                bool isLevelUp = XPManager.Instance.CheckLevelUp((int)m_barValue);

                if (HasBarFinishedIncreasing())
                {
                    XPSystemEvents.SendXPBarFinishedFilling(isLevelUp);
                }
            }
        }
        else
        {
            StopLoopingXPSound();
        }

        UpdateLoopingSFXVolume();
    }
    private bool HasBarFinishedIncreasing ()
    {
        // A target at or below the drawn value counts as finished.
        if ( (m_target - m_barValue) <= 0 ){
            return true;
        }
        return false;
    }

    protected void UpdateLoopingSFXVolume()
    {
        if (m_audioSource != null)
        {
            // The loop keeps playing but is muted when audio or SFX are off, or while the game is
            // paused with timeScale 0.
            if (!AudioManager.Instance.AudioEnabled || !AudioManager.Instance.SFXEnabled || Time.timeScale == 0f)
            {
                m_audioSource.volume = 0f;
            }
            else
            {
                m_audioSource.volume = m_xpBarSFXVolume;
            }
        }
    }

    protected void HandleXPBarAnimInterrupt()
    {
        // Draws the target directly, unclamped, unlike HandleUpdateXP, which uses the clamped bar
        // value.
        float value = m_target / m_barMax;
        m_barAnim.Play(ANIM_XPBAR0TO100PERCENT, 0, value);
        SetText(m_target);
    }

    protected void HandleUpdateXP()
    {
        float value = m_barValue / m_barMax;
        m_barAnim.Play(ANIM_XPBAR0TO100PERCENT, 0, value);
        SetText(m_barValue);
    }

    //tooltip
    protected void UpdateToolTip()
    {
        // Example: 300 needed and 120 drawn gives 180, inserted into the localised
        // XPBar.ToolTipText format.
        int XPNeeded = m_barMax - ((int)m_barValue);
        m_xpBarText.text = string.Format(TextManager.Get("XPBar.ToolTipText"), XPNeeded.ToString());
    }

    public void ShowToolTip (float duration){
        UpdateToolTip();
        m_toolTipAnim.PlayAnimation(ANIM_XPTOOLTIPREVEAL, null, 0f, false);
        StartCoroutine(HideToolTip(duration));
    }

    /// <summary>
    /// Stays visible, because no hide is scheduled.
    /// </summary>
    public void ShowToolTip (){
        UpdateToolTip();
        m_toolTipAnim.PlayAnimation(ANIM_XPTOOLTIPREVEAL, null, 0f, false);
    }

    protected IEnumerator HideToolTip(float duration)
    {
        yield return new WaitForSeconds (duration);
        m_toolTipAnim.PlayAnimation(ANIM_XPTOOLTIPHIDE, null, 0f, false);
    }

    public float GetRemaining()
    {
        // XP still to animate; zero or below once the bar has caught up.
        return (m_target - m_barValue);
    }
}
