/*
 * Exercises the non-window parts one at a time: XmlRW against temporary files, the TextCodec text
 * transforms, ByteBuffer's byte layout, DeflateCompressor and the width conversions of yzm. Only
 * the settings test touches the shared config path, and it removes that file again afterwards.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

public class PartsTests
{
    /// <summary>
    /// Each call makes a fresh temporary file that no test deletes.
    /// </summary>
    private static string NewFile(string xml)
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, xml);
        return path;
    }

    [Fact]
    public void AccountsAreAddedReadChangedAndDeleted()
    {
        string path = NewFile("<Users></Users>");
        XmlRW xml = new XmlRW();
        xml.WriteXML(path, "10001", "a");
        xml.WriteXML(path, "10002", "b");
        xml.WriteXML(path, "10003", "c");
        // Records keep insertion order. Each is "number|password|", and every record, including
        // the last, is followed by a comma.
        Assert.Equal("10001|a|,10002|b|,10003|c|,", xml.ReadUsers(path));
        Assert.Equal("b|", xml.ReadPasswords(path, "10002"));
        // The password is not written as plain element text, yet a file holding a plain "old"
        // still reads back as "old|".
        Assert.DoesNotContain("<UserPwd>b</UserPwd>", File.ReadAllText(path));
        Assert.Equal("old|", xml.ReadPasswords(NewFile("<Users><User><UserName>10000</UserName><UserPwd>old</UserPwd></User></Users>"), "10000"));
        Assert.True(xml.ChangeUserPassword(path, "10002", "x"));
        // Both change methods report true for a known number, and ChangeUserPassword reports false
        // for an unknown one.
        Assert.True(xml.UpdateUserPassword(path, "10003", "y"));
        Assert.False(xml.ChangeUserPassword(path, "99999", "z"));
        xml.DeleteNode(path, "10001");
        Assert.Equal("10002|x|,10003|y|,", xml.ReadUsers(path));
    }

    [Fact]
    public void AccountSettingsAreReadAndAConfigWithoutThemIsDeleted()
    {
        string[] names = ("w1 w2 w3 w4 w5 shouhuo saomiao chushou goumai yaoqing zhengzhan jhui jlv jlan jzi jcheng ghui glv glan gzi gcheng " +
            "bu gong qi che shi jineng zhuangbei baoshi shengwang daoju lueduo zhui fang heng xuan he an yan gou feng yu bi bo dan hang quan " +
            "buylv shaoji islueduo ziyuan jumin zhaorou chengchiid lmbi").Split(' ');
        string user = "<Users><User><UserName>10001</UserName><UserPwd>a</UserPwd>";
        string settings = string.Concat(names.Select((name, i) => "<" + name + ">" + i + "</" + name + ">"));
        // Each setting element holds its own index, so the expected answer is the indices joined
        // by '|' ("0|1|2|..."). This proves ReadUserSettings returns the values in this exact
        // order.
        Assert.Equal(string.Join("|", names.Select((name, i) => i)), new XmlRW().ReadUserSettings(NewFile(user + settings + "</User></Users>"), "10001"));

        try
        {
            // When a record has no setting elements, ReadUserSettings answers "" and deletes the
            // whole file. The finally block removes whatever is left at the path.
            File.WriteAllText(WindowTests.Config, user + "</User></Users>");
            Assert.Equal("", new XmlRW().ReadUserSettings(WindowTests.Config, "10001"));
            Assert.False(File.Exists(WindowTests.Config));
        }
        finally
        {
            WindowTests.RestoreConfig();
        }
    }

    [Fact]
    public void UpdateInfoIsReadAndWritten()
    {
        string path = NewFile("<Update><Soft><Verson>1.0</Verson><DownLoad>http://a/</DownLoad></Soft></Update>");
        XmlRW xml = new XmlRW();
        // The version and download address come back joined by a single '|'.
        Assert.Equal("1.0|http://a/", xml.ReadUpdateInfo(path));
        xml.WriteUpdateInfo(path, "2.0", "http://b/");
        Assert.Equal("2.0|http://b/", xml.ReadUpdateInfo(path));
    }

    [Fact]
    public void Amf3TextRoundTripsThroughBase64OfEveryTailLength()
    {
        // The UTF-8 lengths are 9, 4 and 5 bytes. That leaves remainders of 0, 1 and 2 after
        // groups of three, so the Base64 ends with no '=', two and one.
        foreach (string text in new[] { "兄弟连", "QQ12", "QQ123" })
        {
            string encoded = TextCodec.EncodeAmf3(text);
            Assert.Equal(Convert.ToBase64String(Encoding.UTF8.GetBytes(text)), encoded);
            Assert.Equal(text, TextCodec.DecodeAmf3(encoded));
        }
    }

    [Fact]
    public void SwapAlphabetMirrorsLettersAndDigits()
    {
        TextCodec codec = new TextCodec();
        string all = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
        // Lowercase letters mirror into reversed uppercase (a→Z, z→A), uppercase into reversed
        // lowercase (A→z), and each digit d becomes 9−d. Applying the swap twice therefore gives
        // back the input.
        Assert.Equal("ZYAzya9054", codec.SwapAlphabet("abzABZ0945"));
        Assert.Equal(all, codec.SwapAlphabet(codec.SwapAlphabet(all)));
        Assert.Equal(26, codec.Scramble(13));
    }

    [Fact]
    public void ByteBufferWritesAndReadsBigEndian()
    {
        // Values are written big-endian after the initial byte 1. In this test the Int64 write and
        // read each take four bytes, so the length is 1+2+4+4+2 = 13 and the position after the
        // Int64 read is 11.
        ByteBuffer buffer = new ByteBuffer(new byte[] { 1 });
        buffer.WriteUInt16(0x0203);
        buffer.WriteUInt32(0x04050607);
        buffer.WriteInt64(0x08090A0B);
        buffer.WriteBytes(new byte[] { 12, 13 });
        Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 }, buffer.ToArray());
        Assert.Equal(13, buffer.GetLength());
        Assert.Equal(1, buffer.ReadByte());
        Assert.Equal(0x0203, buffer.ReadUInt16());
        Assert.Equal(0x04050607u, buffer.ReadUInt32());
        Assert.Equal(0x08090A0BL, buffer.ReadInt64());
        Assert.Equal(11, buffer.GetPosition());
        Assert.Equal(new byte[] { 12, 13 }, buffer.ReadBytes(2));
        // Writes go after all 1024 existing bytes and grow the buffer. Skipping 0x3FF bytes leaves
        // the last original zero followed by 14 and then 15, 16, 17, 18.
        ByteBuffer big = new ByteBuffer(new byte[0x400]);
        big.WriteBytes(new byte[] { 14 });
        big.WriteUInt32(0x0F101112);
        Assert.Equal(new byte[] { 0, 14, 15, 16, 17, 18 }, big.ToArray().Skip(0x3FF));
    }

    [Fact]
    public void ByteBufferShortReadsAnswerZeroOrEmpty()
    {
        // With too few bytes left, a read gives 0 or an empty array. At position 2 with one byte
        // left, ReadUInt16 answers 0 and the position stays 2. Reset empties the buffer.
        ByteBuffer buffer = new ByteBuffer(new byte[] { 1, 2, 3 });
        buffer.SetPosition(1);
        Assert.Equal(0u, buffer.ReadUInt32());
        Assert.Equal(0L, buffer.ReadInt64());
        Assert.Empty(buffer.ReadBytes(3));
        buffer.SetPosition(2);
        Assert.Equal(0, buffer.ReadUInt16());
        Assert.Equal(2, buffer.GetPosition());
        buffer.Reset();
        Assert.Equal(0, buffer.GetLength());
    }

    [Fact]
    public void CompressedBytesInflateBack()
    {
        // Repeating text must shrink, and the result must be plain deflate data that DeflateStream
        // inflates back unchanged.
        byte[] data = Encoding.UTF8.GetBytes(new string('q', 1000) + "兄弟连");
        byte[] packed = DeflateCompressor.Compress(data);
        Assert.True(packed.Length < data.Length);
        MemoryStream output = new MemoryStream();
        new DeflateStream(new MemoryStream(packed), CompressionMode.Decompress).CopyTo(output);
        Assert.Equal(data, output.ToArray());
    }

    [Fact]
    public void FullWidthTurnsHalfWidthAndBack()
    {
        // Full-width letters, digits and the ideographic space map to their ASCII forms, and ToSBC
        // maps them back.
        Assert.Equal("Ab1 ", yzm.ToDBC("Ａｂ１　"));
        Assert.Equal("Ａｂ１　", yzm.ToSBC("Ab1 "));
    }
}
