// Stand-in for UnityEngine (the Unity engine): the screen size, from Host.ScreenWidth and Host.ScreenHeight.
namespace UnityEngine
{
    public class Screen
    {
        public static int width { get { return Host.ScreenWidth; } }

        public static int height { get { return Host.ScreenHeight; } }
    }
}
