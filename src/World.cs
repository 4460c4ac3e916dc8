/*
 * Replaces the themed scene content whenever the theme changes: any current instance is destroyed
 * and the current theme's prefab is instantiated as a child of this object.
 */
using UnityEngine;
using Evrario;
using Core.Utils;

public class World : BaseBehaviour
{
    [SerializeField] private GameObject m_instance;
    protected override void Awake()
    {
        base.Awake();
        GameEvents.ChangedTheme += HandleChangedTheme;
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        GameEvents.ChangedTheme -= HandleChangedTheme;
    }
    private void HandleChangedTheme()
    {
        ThemeInfo theme = ThemeManager.Instance.GetCurrentTheme();
        // On the first change there may be no instance yet, so Destroy is skipped.
        if(m_instance != null)
        {
            Destroy(m_instance);
        }
        m_instance = Instantiate(theme.prefab, transform, false);
    }
}
