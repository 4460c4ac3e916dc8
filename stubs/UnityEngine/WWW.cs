using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class WWW : System.IDisposable
    {
        public static UnityEngine.WWW LoadFromCacheOrDownload(string url, int version) { throw new System.NotImplementedException(); }
        public string error { get; }
        public UnityEngine.AssetBundle assetBundle { get; }
        public void Dispose() { throw new System.NotImplementedException(); }
    }
}
