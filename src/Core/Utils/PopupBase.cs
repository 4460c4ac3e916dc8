using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.Utils
{
    public abstract class PopupBase : Core.Utils.BaseBehaviour
    {
        protected System.Action<int> m_callback;
        public static T ShowPopup<T>(string prefabPath, System.Action<int> callback = null) where T : Core.Utils.PopupBase { throw new System.NotImplementedException(); }
        public static bool IsTherePopupActive() { throw new System.NotImplementedException(); }
        public void Close() { throw new System.NotImplementedException(); }
    }
}
