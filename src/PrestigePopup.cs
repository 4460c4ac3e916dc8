/*
 * Asks the player to confirm a prestige. Configure plays the popup sound and stores the accept
 * callback. Each button plays a click, logs the choice under prestige_popup as 1 or 0, then closes
 * the popup.
 */
using System;
using Core.Audio;
using Core.Utils;
using Core.Analytics;
using UnityEngine;

public class PrestigePopup : PopupBase
{
    public const string PREFAB_NAME = "Prefabs/Popups/PrestigePopup";

    private Action m_yes;

    public void Configure(Action yes)
    {
        MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.CAN_PRESTIGE_POPUP, AudioChannels.CHANNEL_SFX);

        m_yes = yes;
    }

    /// <summary>
    /// Configure must be called first, because m_yes is invoked here without a null check. The
    /// callback runs before the sound, the log and the close.
    /// </summary>
    public void OnYes()
    {
        m_yes();

        MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE, AudioChannels.CHANNEL_SFX);
        Dispatcher.SendEvent("prestige_popup", "accepted_int", 1);
        Close();
    }

    public void OnNo()
    {
        MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE, AudioChannels.CHANNEL_SFX);
        Dispatcher.SendEvent("prestige_popup", "accepted_int", 0);
        Close();
    }
}
