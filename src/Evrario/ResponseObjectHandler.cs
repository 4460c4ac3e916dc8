using System;
using System.Collections;
using System.Collections.Generic;

namespace Evrario
{
    public class ResponseObjectHandler
    {
        public string[] GetOrder() { throw new System.NotImplementedException(); }
        public T GetHit<T>(string objectId) { throw new System.NotImplementedException(); }
        public T GetHitFromIndex<T>(int index) { throw new System.NotImplementedException(); }
        public T GetHelperObject<T>() { throw new System.NotImplementedException(); }
    }
}
