using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : UnityEngine.Behaviour
    {
        public UnityEngine.AudioClip clip { get; set; }
        public float pitch { get; set; }
        public float volume { get; set; }
        public void Play() { throw new System.NotImplementedException(); }
        public void Stop() { throw new System.NotImplementedException(); }
    }
}
