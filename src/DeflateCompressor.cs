using System.IO;
using System.IO.Compression;

internal class DeflateCompressor
{
    public static byte[] Compress(byte[] data)
    {
        MemoryStream stream = new MemoryStream();
        DeflateStream stream2 = new DeflateStream(stream, CompressionMode.Compress);
        stream2.Write(data, 0, data.Length);
        stream2.Flush();
        stream2.Close();
        return stream.ToArray();
    }
}
