using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.Audio
{
    public class AudioManager : Core.Utils.MonoSingleton<Core.Audio.AudioManager>
    {
        protected override void Init() { }
        public bool AudioEnabled { get; }
        public bool SFXEnabled { get; }
        public Core.Audio.AudioClipReference GetClipAtIndex(int index) { throw new System.NotImplementedException(); }
        public void PlayOneShot(Core.Audio.AudioClipReference clip, int channel = 0, float volume = 1) { throw new System.NotImplementedException(); }
        public void PlayOneShot(string clipName, int channel, float volume) { throw new System.NotImplementedException(); }
        public void Play(Core.Audio.AudioClipReference clip, int channel, float p2 = 0, bool loop = false, bool p4 = false) { throw new System.NotImplementedException(); }
    }
}
