// Stand-in for UnityEngine (the Unity engine): a sprite renderer that draws nothing.
namespace UnityEngine
{
    public class SpriteRenderer : UnityEngine.Renderer
    {
    }
}
