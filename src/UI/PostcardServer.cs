using System;
using System.Collections;
using System.Collections.Generic;

namespace UI
{
    public class PostcardServer
    {
        public PostcardServer(UI.PostcardServer.IDelegate d) { throw new System.NotImplementedException(); }
        public void GetPostcards() { throw new System.NotImplementedException(); }
        public interface IDelegate
        {
            void GetPostcardsSuccess(Evrario.ResponseObjectHandler objHandler);
            void GetPostcardsFail(System.Collections.Hashtable error);
        }
    }
}
