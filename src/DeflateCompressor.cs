using System.IO;
using System.IO.Compression;

internal class DeflateCompressor
{
    public static byte[] Compress(byte[] data)
    {
        MemoryStream stream = new MemoryStream();
        DeflateStream deflate = new DeflateStream(stream, CompressionMode.Compress);
        deflate.Write(data, 0, data.Length);
        deflate.Flush();
        deflate.Close();
        return stream.ToArray();
    }
}
