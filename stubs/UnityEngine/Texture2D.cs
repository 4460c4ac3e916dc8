// Stand-in for UnityEngine (the Unity engine): a texture of the given size whose pixels stay blank; it keeps the screen rectangle read into it.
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

        /// <summary>The screen rectangle last read; nothing is drawn, so the pixels stay blank.</summary>
        public UnityEngine.Rect readRect { get; private set; }

        public void ReadPixels(UnityEngine.Rect source, int destX, int destY)
        {
            readRect = source;
        }

        public void Apply()
        {
        }
    }
}
