/*
 * Shows an XPBar alongside this screen when the game settings turn the XP system on. Start
 * instantiates a copy of the serialized prefab under the screen manager's canvas. The copy is not
 * a child of this screen, so the screen's enable, disable and destroy handlers show, hide and
 * destroy it themselves. A hidden flag set through HideXPBar is reapplied whenever the bar is
 * shown.
 */
using Evrario;
using LanneVik;
using UnityEngine;

namespace UI
{
    public class XPBarScreen : Screen
    {
        [SerializeField]
        XPBar m_XPBar;
        protected XPBar m_XPBarGO;
        /// <summary>
        /// Kept across enable cycles, so a hide request made before Start or while disabled still
        /// applies later.
        /// </summary>
        bool m_xpBarIsHidden;

        protected override void Start()
        {
            base.Start();
            
            var gameSettings = Core.Utils.MonoSingleton<GameSettingsManager>.Instance.GetGameSettings();
            
            GameSettings.XPSystemSettings xpSettings = gameSettings.xpSystemSettings;
            
            if (xpSettings.xpSystemOn)
            {
                var parentCanvas = Core.Utils.MonoSingleton<ScreenManager>.Instance.GetCanvas();

                if (m_XPBar != null)
                {
                    m_XPBarGO = Instantiate(m_XPBar, parentCanvas.transform);
                    m_XPBarGO.gameObject.SetActive(!m_xpBarIsHidden);
                }
                else
                {
                }
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            
            if (m_XPBarGO != null && m_XPBarGO.gameObject != null)
            {
                Destroy(m_XPBarGO.gameObject);
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            if (m_XPBarGO != null)
            {
                // Only the copy is hidden here; the hidden flag stays unchanged, so OnEnable can
                // restore the bar's visibility.
                m_XPBarGO.gameObject.SetActive(false);
            }
            else
            {
                
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (m_XPBarGO != null)
            {
                m_XPBarGO.gameObject.SetActive(!m_xpBarIsHidden);
                m_XPBarGO.SetValues();
            }
            else
            {
                
            }
        }

        public void HideXPBar(bool isHidden)
        {
            if (m_XPBarGO != null)
            {
                m_XPBarGO.gameObject.SetActive(!isHidden);
            }

            // Stored even when no copy exists yet.
            m_xpBarIsHidden = isHidden;
        }

        /// <summary>
        /// Moves the Xp bar to last child of parent
        /// </summary>
        public void ShowXPBarOnTop()
        {
            if (m_XPBarGO != null)
            {
                var parentTransform = m_XPBarGO.gameObject.transform.parent;
                // The index is past every existing sibling, and in Unity UI later siblings draw
                // over earlier ones.
                m_XPBarGO.gameObject.transform.SetSiblingIndex(parentTransform.childCount+1);
                
                m_XPBarGO.SetInitBar();
            }
        }
    }
}
