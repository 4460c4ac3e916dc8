using System;
using System.Collections;
using System.Collections.Generic;

namespace Evrario
{
    public abstract class ServerObjectBase
    {
        protected ServerObjectBase() { throw new System.NotImplementedException(); }
        protected virtual void AddMappings() { throw new System.NotImplementedException(); }
        protected void AddMapping<T>(string key, System.Linq.Expressions.Expression<System.Func<T>> field, bool init = true) { throw new System.NotImplementedException(); }
        public System.Collections.Hashtable GenerateHashTable() { throw new System.NotImplementedException(); }
    }
}
