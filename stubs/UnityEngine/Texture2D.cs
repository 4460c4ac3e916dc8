// Stand-in for UnityEngine (the Unity engine): a texture of the given size whose pixels stay blank.
namespace UnityEngine
{
    public class Texture2D : UnityEngine.Object
    {
        public Texture2D(int width, int height, UnityEngine.TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; }

        public int height { get; }

        /// <summary>Nothing is drawn, so there is nothing to read.</summary>
        public void ReadPixels(UnityEngine.Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }
    }
}
