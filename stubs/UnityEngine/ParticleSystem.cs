using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : UnityEngine.Component
    {
        public bool isPlaying { get; }
        public UnityEngine.ParticleSystem.MainModule main { get; }
        public void Play() { throw new System.NotImplementedException(); }
        public void Stop() { throw new System.NotImplementedException(); }
        public struct MainModule
        {
            public float duration { get; set; }
        }
    }
}
