using System;
using System.Collections;
using System.Collections.Generic;

namespace UI
{
    public class Postcard : UnityEngine.MonoBehaviour
    {
        public void Init(string url, System.Action<string, string> onClosed) { throw new System.NotImplementedException(); }
    }
}
