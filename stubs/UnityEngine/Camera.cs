// Stand-in for UnityEngine (the Unity engine): a camera that draws nothing.
namespace UnityEngine
{
    public class Camera : UnityEngine.Behaviour
    {
        /// <summary>The first enabled Camera on an active GameObject, or null.</summary>
        public static UnityEngine.Camera main
        {
            get
            {
                foreach (GameObject go in Host.s_objects)
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled && go.activeInHierarchy)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public float orthographicSize { get; set; } = 5f;
    }
}
