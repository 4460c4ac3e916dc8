using System;
using System.Collections;
using System.Collections.Generic;

namespace Evrario
{
    public abstract class ServerObjectDocument : Evrario.ServerObjectBase
    {
        public string objectID;
        protected ServerObjectDocument() { throw new System.NotImplementedException(); }
    }
}
