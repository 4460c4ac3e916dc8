// Stand-in for UnityEngine.SceneManagement (the Unity engine): loads a scene by building it through the builder the host registered for its name.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Builds the named scene's objects at the end of the frame, as Unity loads it; they start on the next frame.</summary>
        public static void LoadScene(string sceneName)
        {
            Host.s_pendingScene = Host.Scenes[sceneName];
        }
    }
}
