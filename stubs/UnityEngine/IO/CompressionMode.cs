// Stand-in for the Unity.IO.Compression GZip port that ships as a Unity package.
namespace Unity.IO.Compression
{
    public enum CompressionMode
    {
        Decompress = 0,
        Compress = 1,
    }
}
