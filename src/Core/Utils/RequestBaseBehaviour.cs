namespace Core.Utils
{
    /// <summary>
    /// Base of the behaviours that show server-backed screens (UI.Screen); it adds nothing to
    /// BaseBehaviour that the screens use.
    /// </summary>
    public class RequestBaseBehaviour : BaseBehaviour
    {
    }
}
