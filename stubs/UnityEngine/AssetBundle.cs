using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AssetBundle : UnityEngine.Object
    {
        public UnityEngine.Object mainAsset { get; }
        public UnityEngine.Object LoadAsset(string name) { throw new System.NotImplementedException(); }
        public void Unload(bool unloadAllLoadedObjects) { throw new System.NotImplementedException(); }
    }
}
