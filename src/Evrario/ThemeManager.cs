using System.Collections.Generic;
using UnityEngine;

using Core.Utils;

namespace Evrario
{
    /// <summary>
    /// Picks the world theme from the item equipped in the theme category, and announces a change
    /// of theme (GameEvents.ChangedTheme) on the frame it happens, the first one included.
    /// </summary>
    public class ThemeManager : MonoSingleton<ThemeManager>
    {
        /// <summary>
        /// The first theme is the fallback when the equipped item has none.
        /// </summary>
        [SerializeField] private List<ThemeInfo> m_themes = new List<ThemeInfo>();
        [SerializeField] private string m_category = "theme";

        private ThemeInfo m_announcedTheme;

        protected override void Init()
        {
        }

        protected override void Update()
        {
            base.Update();

            ThemeInfo theme = GetCurrentTheme();
            if (theme != m_announcedTheme)
            {
                m_announcedTheme = theme;
                GameEvents.SendChangedThemeEvent();
            }
        }

        /// <summary>
        /// Null when no theme is set up.
        /// </summary>
        public ThemeInfo GetCurrentTheme()
        {
            if (m_themes.Count == 0)
            {
                return null;
            }

            InventoryItemAccessor equipped = MonoSingleton<InventoryItemThemeManager>.Instance.GetCurrentlyEquippeditemFromCatagory(m_category);
            if (equipped != null)
            {
                foreach (ThemeInfo theme in m_themes)
                {
                    if (theme.clientID == equipped.clientID)
                    {
                        return theme;
                    }
                }
            }
            return m_themes[0];
        }
    }
}
