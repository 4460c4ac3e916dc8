// Stand-in for UnityEngine (the Unity engine): an audio source that plays no sound.
namespace UnityEngine
{
    public class AudioSource : UnityEngine.Behaviour
    {
        public UnityEngine.AudioClip clip { get; set; }

        public float pitch { get; set; } = 1f;

        public float volume { get; set; } = 1f;

        public bool loop { get; set; }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
