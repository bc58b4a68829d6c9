using System;
using FluorineFx.AMF3;
using System.Collections.Generic;

internal class TextCodec
{
    private const string Base64Chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/=";
    public const string Version = "1.0.0";

    public int Scramble(int value)
    {
        return (value * (value % 11));
    }

    public string SwapAlphabetDefault()
    {
        return this.SwapAlphabet("");
    }

    public string SwapAlphabet(string text)
    {
        int num = 0;
        string str = "";
        while (num < text.Length)
        {
            switch (text.Substring(num, 1))
            {
                case "a":
                    str += "Z";
                    break;

                case "b":
                    str += "Y";
                    break;

                case "c":
                    str += "X";
                    break;

                case "d":
                    str += "W";
                    break;

                case "e":
                    str += "V";
                    break;

                case "f":
                    str += "U";
                    break;

                case "g":
                    str += "T";
                    break;

                case "h":
                    str += "S";
                    break;

                case "i":
                    str += "R";
                    break;

                case "j":
                    str += "Q";
                    break;

                case "k":
                    str += "P";
                    break;

                case "l":
                    str += "O";
                    break;

                case "m":
                    str += "N";
                    break;

                case "n":
                    str += "M";
                    break;

                case "o":
                    str += "L";
                    break;

                case "p":
                    str += "K";
                    break;

                case "q":
                    str += "J";
                    break;

                case "r":
                    str += "I";
                    break;

                case "s":
                    str += "H";
                    break;

                case "t":
                    str += "G";
                    break;

                case "u":
                    str += "F";
                    break;

                case "v":
                    str += "E";
                    break;

                case "w":
                    str += "D";
                    break;

                case "x":
                    str += "C";
                    break;

                case "y":
                    str += "B";
                    break;

                case "z":
                    str += "A";
                    break;

                case "A":
                    str += "z";
                    break;

                case "B":
                    str += "y";
                    break;

                case "C":
                    str += "x";
                    break;

                case "D":
                    str += "w";
                    break;

                case "E":
                    str += "v";
                    break;

                case "F":
                    str += "u";
                    break;

                case "G":
                    str += "t";
                    break;

                case "H":
                    str += "s";
                    break;

                case "I":
                    str += "r";
                    break;

                case "J":
                    str += "q";
                    break;

                case "K":
                    str += "p";
                    break;

                case "L":
                    str += "o";
                    break;

                case "M":
                    str += "n";
                    break;

                case "N":
                    str += "m";
                    break;

                case "O":
                    str += "l";
                    break;

                case "P":
                    str += "k";
                    break;

                case "Q":
                    str += "j";
                    break;

                case "R":
                    str += "i";
                    break;

                case "S":
                    str += "h";
                    break;

                case "T":
                    str += "g";
                    break;

                case "U":
                    str += "f";
                    break;

                case "V":
                    str += "e";
                    break;

                case "W":
                    str += "d";
                    break;

                case "X":
                    str += "c";
                    break;

                case "Y":
                    str += "b";
                    break;

                case "Z":
                    str += "a";
                    break;

                case "0":
                    str += "9";
                    break;

                case "1":
                    str += "8";
                    break;

                case "2":
                    str += "7";
                    break;

                case "3":
                    str += "6";
                    break;

                case "4":
                    str += "5";
                    break;

                case "5":
                    str += "4";
                    break;

                case "6":
                    str += "3";
                    break;

                case "7":
                    str += "2";
                    break;

                case "8":
                    str += "1";
                    break;

                case "9":
                    str += "0";
                    break;
            }
            num++;
        }
        return str;
    }

    private static byte[] ToBytes(ByteArray byteArray)
    {
        byteArray.Position = 0;
        byte[] array = new byte[byteArray.Length];
        byteArray.ReadBytes(array, 0, byteArray.Length);
        return array;
    }

    public static string EncodeAmf3(string text)
    {
        ByteArray byteArray = new ByteArray();
        byteArray.WriteUTFBytes(text);
        return Base64Encode(ToBytes(byteArray));
    }

    public static string Base64Encode(byte[] data)
    {
        int index = 0;
        int pad = 0;
        int i = 0;
        string str = "";
        List<byte> list = new List<byte>();
        list.Add(0);
        list.Add(0);
        list.Add(0);
        list.Add(0);
        int offset = 0;
        while (offset < data.Length)
        {
            List<byte> chunk = new List<byte>();
            chunk.Add(0);
            chunk.Add(0);
            chunk.Add(0);
            index = 0;
            while ((index < 3) && (offset < data.Length))
            {
                chunk[index] = data[offset];
                offset++;
                index++;
            }
            list[0] = (byte)((chunk[0] & 0xfc) >> 2);
            list[1] = (byte)(((chunk[0] & 3) << 4) | (chunk[1] >> 4));
            list[2] = (byte)(((chunk[1] & 15) << 2) | (chunk[2] >> 6));
            list[3] = (byte)(chunk[2] & 0x3f);
            for (pad = index; pad < 3; pad++)
            {
                list[(pad + 1)] = 0x40;
            }
            for (i = 0; i < list.Count; i++)
            {
                str = str + Base64Chars[list[i]];
            }
        }
        return str;
    }

    public static string DecodeAmf3(string text)
    {
        ByteArray array = Base64DecodeBytes(text);
        return array.ReadUTFBytes(array.Length);
    }

    public static ByteArray Base64DecodeBytes(string text)
    {
        ByteArray array = new ByteArray();
        List<byte> list = new List<byte>();
        list.Add(0);
        list.Add(0);
        list.Add(0);
        list.Add(0);
        List<byte> chunk = new List<byte>();
        chunk.Add(0);
        chunk.Add(0);
        chunk.Add(0);
        for (int i = 0; i < text.Length; i += 4)
        {
            for (int j = 0; (j < 4) && ((i + j) < text.Length); j++)
            {
                list[j] = (byte)Base64Chars.IndexOf(text[i + j]);
            }
            chunk[0] = (byte)((list[0] << 2) + ((list[1] & 0x30) >> 4));
            chunk[1] = (byte)(((list[1] & 15) << 4) + ((list[2] & 60) >> 2));
            chunk[2] = (byte)(((list[2] & 3) << 6) + list[3]);
            for (int k = 0; k < chunk.Count; k++)
            {
                if (list[k + 1] == 0x40)
                {
                    break;
                }
                array.WriteByte(chunk[k]);
            }
        }
        array.Position = 0;
        return array;
    }
}
