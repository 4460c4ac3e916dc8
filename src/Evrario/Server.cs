using System;
using System.Collections;
using System.Collections.Generic;

namespace Evrario
{
    public class Server : Core.Utils.MonoSingleton<Evrario.Server>
    {
        protected override void Init() { }
        public Evrario.AuthDetails AuthDetails { get; }
        public long GetUTCOffset() { throw new System.NotImplementedException(); }
        public void QueueRequest(Evrario.Request request, string requestGroup, System.Action<System.Collections.Hashtable> errorCallback, System.Action<Evrario.ResponseObjectHandler> successCallback, System.Action<Evrario.ResponseObjectHandler> cacheCallback = null, long cacheTimeOut = 0) { throw new System.NotImplementedException(); }
    }
}
