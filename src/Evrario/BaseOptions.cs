using System;
using System.Collections;
using System.Collections.Generic;

namespace Evrario
{
    public class BaseOptions
    {
        public string requestGroupId;
        public long cacheTimeOut;
        public virtual void UpdateArgs(System.Collections.Hashtable args) { throw new System.NotImplementedException(); }
    }
}
