// Stand-in for FluorineFx's FluorineFx.AMF3.ByteArray, which NuGet does not serve:
// only the members TextCodec calls, keeping raw UTF-8 bytes (no length prefix) in a stream.
using System.IO;
using System.Text;

namespace FluorineFx.AMF3
{
    public class ByteArray
    {
        private MemoryStream stream = new MemoryStream();

        public int Position
        {
            get { return (int)this.stream.Position; }
            set { this.stream.Position = value; }
        }

        public int Length
        {
            get { return (int)this.stream.Length; }
        }

        public void WriteByte(byte value)
        {
            this.stream.WriteByte(value);
        }

        public void WriteUTFBytes(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            this.stream.Write(bytes, 0, bytes.Length);
        }

        public void ReadBytes(byte[] bytes, int offset, int length)
        {
            this.stream.Read(bytes, offset, length);
        }

        public string ReadUTFBytes(int length)
        {
            byte[] bytes = new byte[length];
            int count = this.stream.Read(bytes, 0, length);
            return Encoding.UTF8.GetString(bytes, 0, count);
        }
    }
}
