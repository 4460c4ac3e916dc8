// Stand-in for the Unity.IO.Compression GZip port that ships as a Unity package: hands on to System.IO.Compression.
namespace Unity.IO.Compression
{
    public class GZipStream : System.IO.Compression.GZipStream
    {
        public GZipStream(System.IO.Stream stream, CompressionMode mode) : this(stream, mode, false) { }
        public GZipStream(System.IO.Stream stream, CompressionMode mode, bool leaveOpen)
            : base(stream, mode == CompressionMode.Compress ? System.IO.Compression.CompressionMode.Compress : System.IO.Compression.CompressionMode.Decompress, leaveOpen) { }
    }
}
