using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.Utils
{
    public abstract class MonoSingleton<T> : Core.Utils.BaseBehaviour where T : Core.Utils.MonoSingleton<T>
    {
        public static T Instance { get; }
        protected abstract void Init();
        protected static TSub GetTypedInstance<TSub>() where TSub : T { throw new System.NotImplementedException(); }
    }
}
