internal class ByteBuffer
{
    private const int DefaultCapacity = 0x400;
    private byte[] buffer;
    private byte[] copy;
    private int length;
    private int position;

    public ByteBuffer()
    {
        this.buffer = new byte[DefaultCapacity];
        this.length = 0;
        this.position = 0;
        this.Reset();
    }

    public ByteBuffer(byte[] data)
    {
        this.buffer = new byte[DefaultCapacity];
        this.length = 0;
        this.position = 0;
        this.Reset();
        this.WriteBytes(data);
    }

    public uint ReadUInt32()
    {
        if ((this.position + 3) >= this.length)
        {
            return 0;
        }
        uint num = (uint)((((this.buffer[this.position] << 0x18) | (this.buffer[this.position + 1] << 0x10)) | (this.buffer[this.position + 2] << 8)) | this.buffer[this.position + 3]);
        this.position += 4;
        return num;
    }

    public int GetLength()
    {
        return this.length;
    }

    public int GetPosition()
    {
        return this.position;
    }

    public byte ReadByte()
    {
        return this.buffer[position++];
    }

    public ushort ReadUInt16()
    {
        if ((this.position + 1) >= this.length)
        {
            return 0;
        }
        ushort num = (ushort)((this.buffer[this.position] << 8) | this.buffer[this.position + 1]);
        this.position += 2;
        return num;
    }

    public long ReadInt64()
    {
        if ((this.position + 3) >= this.length)
        {
            return 0;
        }
        long num = (((this.buffer[this.position] << 0x18) | (this.buffer[this.position + 1] << 0x10)) | (this.buffer[this.position + 2] << 8)) | this.buffer[this.position + 3];
        this.position += 4;
        return num;
    }

    public byte[] ReadBytes(int count)
    {
        if ((this.position + count) > this.length)
        {
            return new byte[0];
        }
        byte[] result = new byte[count];
        System.Array.Copy(this.buffer, this.position, result, 0, count);
        this.position += count;
        return result;
    }

    public void SetPosition(int value)
    {
        this.position = value;
    }

    public byte[] ToArray()
    {
        this.copy = new byte[this.length];
        System.Array.Copy(this.buffer, 0, this.copy, 0, this.length);
        return this.copy;
    }

    public void Reset()
    {
        this.buffer.Initialize();
        this.length = 0;
        this.position = 0;
    }

    private void Grow(int count)
    {
        if ((this.length + count) > this.buffer.Length)
        {
            System.Array.Resize(ref this.buffer, System.Math.Max(this.buffer.Length * 2, this.length + count));
        }
    }

    public void WriteByte(byte value)
    {
        this.Grow(1);
        this.buffer[this.length] = value;
        this.length++;
    }

    public void WriteBytes(byte[] data)
    {
        this.Grow(data.Length);
        data.CopyTo(this.buffer, this.length);
        this.length += data.Length;
    }

    public void WriteUInt16(ushort value)
    {
        this.Grow(2);
        this.buffer[this.length++] = (byte)(((value & 0xff00) >> 8) & 0xff);
        this.buffer[this.length++] = (byte)(value & 0xff);
    }

    public void WriteUInt32(uint value)
    {
        this.Grow(4);
        this.buffer[this.length++] = (byte)(((value & 0xff000000L) >> 0x18) & 0xff);
        this.buffer[this.length++] = (byte)(((value & 0xff0000) >> 0x10) & 0xff);
        this.buffer[this.length++] = (byte)(((value & 0xff00) >> 8) & 0xff);
        this.buffer[this.length++] = (byte)(value & 0xff);
    }

    public void WriteInt64(long value)
    {
        this.Grow(4);
        this.buffer[this.length++] = (byte)(((value & -16777216L) >> 0x18) & 0xff);
        this.buffer[this.length++] = (byte)(((value & 16711680L) >> 0x10) & 0xff);
        this.buffer[this.length++] = (byte)(((value & 65280L) >> 8) & 0xff);
        this.buffer[this.length++] = (byte)(value & 0xffL);
    }
}
