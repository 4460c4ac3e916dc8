using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture2D
    {
        public Texture2D(int width, int height, UnityEngine.TextureFormat textureFormat, bool mipChain) { throw new System.NotImplementedException(); }
        public void ReadPixels(UnityEngine.Rect source, int destX, int destY) { throw new System.NotImplementedException(); }
        public void Apply() { throw new System.NotImplementedException(); }
    }
}
