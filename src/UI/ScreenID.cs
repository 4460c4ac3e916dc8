namespace UI
{
    /// <summary>
    /// Identifies a screen (UI.Screen's serialized m_screenID) to MenuObserver and to transitions.
    /// </summary>
    public enum ScreenID
    {
        NONE,
        GAME,
        XP_BAR,
        XP_REWARD,
    }
}
