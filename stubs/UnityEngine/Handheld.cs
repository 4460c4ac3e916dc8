// Stand-in for UnityEngine (the Unity engine): the device's vibration motor; a vibration is only recorded.
namespace UnityEngine
{
    public class Handheld
    {
        /// <summary>How many times Vibrate was called.</summary>
        public static int VibrateCount { get; private set; }

        public static void Vibrate()
        {
            VibrateCount++;
        }
    }
}
