/*
 * A ScriptableObject asset, made from the "Audio/Audio Clip Group" menu, that holds a list of
 * named clip entries with a volume and a main flag each. Callers fetch an entry by position or by
 * name. Neither lookup returns null: when nothing fits, it returns a fresh empty
 * AudioClipReference. The string constants are the default names that Reset seeds the list with.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Core.Audio
{
    [CreateAssetMenu(menuName = "Audio/Audio Clip Group")]
    public class AudioClipGroup : ScriptableObject
    {
        public const string SFX_POPUP_APPEARS = "AUDIO_SFX_POPUP_APPEARS";
        public const string SFX_PRESSED_STAR = "AUDIO_SFX_PRESSED_STAR";
        public const string SFX_NOT_NOW = "AUDIO_SFX_NOT_NOW";
        public const string SFX_CONFIRM = "AUDIO_SFX_CONFIRM";
        public const string SFX_LEAVE_FEEDBACK = "AUDIO_SFX_LEAVE_FEEDBACK";

        public const string XP_CUSTOMIZE_ITEM_EQUIPPED = "AUDIO_XP_CUSTOMIZE_ITEM_EQUIPPED";
        public const string XP_AUDIO_BACK = "AUDIO_XP_AUDIO_BACK";
        public const string XP_REROLL = "AUDIO_XP_REROLL";
        public const string XP_EQUIP_PRESSED = "AUDIO_XP_EQUIP_PRESSED";

        public List<AudioClipReference> audioClips;

        public AudioClipReference GetClipAtIndex(int i)
        {
            // An empty list gives a new entry whose clip is null and whose id is -1.
            if (audioClips.Count <= 0)
            {
                return new AudioClipReference();
            }

            // An out-of-range index falls back to the first entry. For example, asking for 12 with
            // nine entries returns entry 0.
            if (i >= audioClips.Count || i < 0)
            {
                i = 0;
            }
            return audioClips[i];
        }

        /// <summary>
        /// Linear scan that returns the first entry whose name matches exactly, case included. A
        /// duplicate name later in the list is never reached.
        /// </summary>
        public AudioClipReference GetClipFromName(string clipName)
        {
            for (int i = 0; i < audioClips.Count; i++)
            {
                if (audioClips[i].name == clipName)
                {
                    return audioClips[i];
                }
            }
            return new AudioClipReference();
        }

        /// <summary>
        /// Unity calls Reset when the asset is created or reset from the inspector. It replaces the
        /// list with nine entries named by the constants above, all with no clip assigned.
        /// </summary>
        private void Reset()
        {
            audioClips = new List<AudioClipReference>()
            {
                new AudioClipReference(SFX_POPUP_APPEARS, 0),
                new AudioClipReference(SFX_PRESSED_STAR, 1),
                new AudioClipReference(SFX_NOT_NOW, 2),
                new AudioClipReference(SFX_CONFIRM, 3),
                new AudioClipReference(SFX_LEAVE_FEEDBACK, 4),
                new AudioClipReference(XP_CUSTOMIZE_ITEM_EQUIPPED, 5),
                new AudioClipReference(XP_AUDIO_BACK, 6),
                new AudioClipReference(XP_REROLL, 7),
                new AudioClipReference(XP_EQUIP_PRESSED, 8),
            };
        }
    }

    [Serializable]
    public class AudioClipReference
    {
        public AudioClip audioClip;
        public string name;
        public bool isMain;
        public float volume = 1f;
        public int id = -1;

        public AudioClipReference()
        {

        }

        /// <summary>
        /// Sets only the name and isMain. The clip stays null, volume stays 1 and id stays -1.
        /// </summary>
        public AudioClipReference(string clipName, int index)
        {
            name = clipName;
            isMain = true;
        }
    }
}
