using System;
using System.IO;
using System.Text;
using Unity.IO.Compression;

/// <summary>
/// This class is used for compressing and decompressing strings
/// </summary>
public static class Compression
{
    /// <summary>
    /// Decompresses string from Gzip format.
    /// </summary>
    /// <returns>The string gzip.</returns>
    /// <param name="compressedString">Compressed string.</param>
    public static string DecompressStringGZip(string compressedString)
    {
        // Input must be base64 of gzip bytes; invalid base64 throws FormatException before any
        // stream is opened.
        byte[] cmpGzData = Convert.FromBase64String(compressedString);
        MemoryStream input = new MemoryStream(cmpGzData);
        GZipStream compressedStream = new GZipStream(input, CompressionMode.Decompress);
        // StreamReader detects a byte-order mark and otherwise reads UTF-8, matching the encoding
        // CompressStringGZip writes.
        StreamReader reader = new StreamReader(compressedStream);
        return reader.ReadToEnd();
    }

    /// <summary>
    /// Compresses string to Gzip format.
    /// </summary>
    /// <returns>Compressed string</returns>
    /// <param name="inputString">String to Compress.</param>
    public static string CompressStringGZip(string inputString)
    {
        var bytes = Encoding.UTF8.GetBytes(inputString);
        MemoryStream outMemoryStream = new MemoryStream();
        // leaveOpen is true so disposing the gzip stream flushes its footer while the memory
        // stream stays readable for ToArray.
        using (GZipStream gStream = new GZipStream(outMemoryStream, CompressionMode.Compress, true))
        {
            gStream.Write(bytes, 0, bytes.Length);
        }
        // ToArray must come after the using block, or the gzip trailer is not yet written and the
        // output cannot be decompressed.
        return Convert.ToBase64String(outMemoryStream.ToArray());
    }
}
