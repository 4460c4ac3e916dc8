using System.Collections.Generic;
using Core.Utils;
using UnityEngine;

namespace Core.Audio
{
    /// <summary>
    /// Plays the game's clips on numbered channels (see AudioChannels), one AudioSource each. The
    /// clip list holds the 33 slots that AudioClips reads by index, named after its fields; a clip
    /// can also be played by that name. Nothing plays while audio (or, for any channel but music,
    /// sound effects) is switched off.
    /// </summary>
    public class AudioManager : MonoSingleton<AudioManager>
    {
        private static readonly string[] CLIP_NAMES =
        {
            "BUTTON_POSITIVE", "DOUBLE_MONEY", "POP_SOUND", "HOOK_ONLY_SOUND", "FISH_COIN_SCORE",
            "PIGGY_BANK_PRESSED", "CHECKLIST_PRESSED", "KITTY_TO_CASH", "LEVEL_UP", "COLLECT_REWARD",
            "GRENADE", "NUKE", "TRAWLER", "PRESTIGE_DOWN", "PRESTIGE_UP", "CRANE_DOWN", "CRANE_UP",
            "NET_DOWN", "NET_UP", "PLUNGER_DOWN", "PLUNGER_UP", "XP_INCREASE_LOOP", "SEAGULL_AMBIENT",
            "HOT_AIR_BALLON_AMBIENT", "CAN_PRESTIGE_POPUP", "BUTTON_NEGATIVE", "MUSIC", "BUTTON_BACK",
            AudioClipGroup.SFX_NOT_NOW, AudioClipGroup.SFX_CONFIRM, AudioClipGroup.SFX_LEAVE_FEEDBACK,
            AudioClipGroup.SFX_PRESSED_STAR, "GRENADE_SPLASH",
        };

        [SerializeField]
        private List<AudioClipReference> m_clips;

        [SerializeField]
        private bool m_audioEnabled = true;

        [SerializeField]
        private bool m_sfxEnabled = true;

        private Dictionary<int, AudioSource> m_channels = new Dictionary<int, AudioSource>();

        public bool AudioEnabled
        {
            get { return m_audioEnabled; }
        }

        public bool SFXEnabled
        {
            get { return m_sfxEnabled; }
        }

        /// <summary>
        /// Without a clip list from the scene, the slots get blank clips.
        /// </summary>
        protected override void Init()
        {
            if (m_clips == null || m_clips.Count == 0)
            {
                m_clips = new List<AudioClipReference>();
                for (int i = 0; i < CLIP_NAMES.Length; i++)
                {
                    AudioClip clip = new AudioClip();
                    clip.name = CLIP_NAMES[i];
                    m_clips.Add(new AudioClipReference { audioClip = clip, name = CLIP_NAMES[i], id = i });
                }
            }
        }

        #region Public Methods

        public AudioClipReference GetClipAtIndex(int index)
        {
            return m_clips[index];
        }

        public void PlayOneShot(AudioClipReference clip, int channel = AudioChannels.CHANNEL_SFX, float volume = 1)
        {
            PlayOnChannel(clip, channel, volume);
        }

        public void PlayOneShot(string clipName, int channel, float volume)
        {
            PlayOneShot(m_clips.Find(c => c.name == clipName), channel, volume);
        }

        /// <summary>
        /// Plays the clip on the channel, looping when asked. Fading in and keeping the clip across
        /// scene loads (persistent) are the device's audio work; the stand-in engine renders neither.
        /// </summary>
        public void Play(AudioClipReference clip, int channel, float fadeInTime = 0, bool loop = false, bool persistent = false)
        {
            PlayOnChannel(clip, channel, 1f, loop);
        }

        #endregion

        private void PlayOnChannel(AudioClipReference clip, int channel, float volume, bool loop = false)
        {
            if (clip == null || !m_audioEnabled || (!m_sfxEnabled && channel != AudioChannels.CHANNEL_MUSIC))
            {
                return;
            }
            AudioSource source;
            if (!m_channels.TryGetValue(channel, out source))
            {
                source = gameObject.AddComponent<AudioSource>();
                m_channels[channel] = source;
            }
            source.clip = clip.audioClip;
            source.volume = volume * clip.volume;
            source.loop = loop;
            source.Play();
        }
    }
}
