using System;
using System.Collections.Generic;
using UI;
using UnityEngine;

namespace Core.Utils
{
    /// <summary>
    /// Base of the popups. ShowPopup loads the prefab from Resources (a GameObject), opens a copy
    /// on the screen canvas and hands back its T component; the popup counts as active until Close
    /// or until it is destroyed. Close does not call m_callback: a popup calls it when it has a
    /// result to report.
    /// </summary>
    public abstract class PopupBase : BaseBehaviour
    {
        private static readonly List<PopupBase> s_activePopups = new List<PopupBase>();

        protected Action<int> m_callback;

        #region Public Methods

        public static T ShowPopup<T>(string prefabPath, Action<int> callback = null) where T : PopupBase
        {
            GameObject prefab = Resources.Load<GameObject>(prefabPath);
            Transform canvas = MonoSingleton<ScreenManager>.Instance.GetCanvas().transform;
            T popup = Instantiate(prefab, canvas, false).GetComponent<T>();
            popup.m_callback = callback;
            s_activePopups.Add(popup);
            return popup;
        }

        public static bool IsTherePopupActive()
        {
            return s_activePopups.Count > 0;
        }

        public void Close()
        {
            s_activePopups.Remove(this);
            Destroy(gameObject);
        }

        #endregion

        protected override void OnDestroy()
        {
            base.OnDestroy();
            s_activePopups.Remove(this);
        }
    }
}
