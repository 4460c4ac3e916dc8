namespace Core.Utils
{
    /// <summary>
    /// Device settings on Android; it uses the shared behaviour of DeviceSettings unchanged.
    /// </summary>
    public class AndroidDeviceSettings : DeviceSettings
    {
    }
}
