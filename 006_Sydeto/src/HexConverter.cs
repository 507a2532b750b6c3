/*
 * Provides static helpers that convert between strings, hex text, byte, signed-byte, boxed-object
 * and char arrays, plus shift helpers and a 16-bit CRC. Crc16 works on one byte at a time through
 * Crc16Step, and every ComputeCrc16 overload funnels into UpdateCrc16, which loops that step over
 * a byte range. The running CRC is returned and can be passed back in, so a message can be fed in
 * pieces. The static constructor fills the nibble parity table before the first step runs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Collections;


    public class ConversionException : Exception
    {
        [NonSerialized] internal string Detail;

        public ConversionException(string message) : base(message)
        {
        }
    }

    public class ParseException : Exception
    {
        [NonSerialized] internal string Detail;

        /// @brief Constructor with error message  
        public ParseException(string message) : base(message)
        {
        }

    }

public class HexConverter
{
    [NonSerialized] internal string Detail;

    /// <summary>
    /// Removes spaces, then casts each remaining char to one byte.
    /// </summary>
    private byte[] StripToBytes(string text)
    {
        text = text.Replace(" ", "");
        byte[] arr = new byte[text.Length];
        for (int i = 0; i <= text.Length - 1; i++)
        {
            arr[i] = (byte)text[i];
        }

        return arr;
    }

    /// <summary>
    /// Reads two hex digits per byte after spaces are removed, e.g. "0A FF" gives {10, 255}. An odd
    /// digit count makes the last Substring throw.
    /// </summary>
    private byte[] HexToBytes(string hex)
    {
        hex = hex.Replace(" ", "");
        byte[] outerArr = new byte[hex.Length / 2];
        for (int e = 0; e <= hex.Length - 1; e += 2)
        {
            outerArr[e / 2] = System.Convert.ToByte(hex.Substring(e, 2), 16);
        }

        return outerArr;
    }

    public static void WriteStackTrace(Exception exception, TextWriter writer)
    {
        writer.Write(exception.StackTrace);
        writer.Flush();
    }

    public static long Identity(long value)
    {
        return value;
    }

    public static ulong Identity(ulong value)
    {
        return value;
    }

    public static float Identity(float value)
    {
        return value;
    }

    public static double Identity(double value)
    {
        return value;
    }

    public static int ArithmeticShiftRight(int value, int count)
    {
        // Non-negative values shift as usual, e.g. 20 shifted by 2 gives 5.
        if (value >= 0)
        {
            return value >> count;
        }

        return (value >> count) + (2 << ~count);
    }

    public static int ArithmeticShiftRight(int value, long count)
    {
        return ArithmeticShiftRight(value, (int)count);
    }

    public static long ArithmeticShiftRight(long value, int count)
    {
        if (value >= 0L)
        {
            return value >> count;
        }

        return (value >> count) + (2L << ~count);
    }

    public static long ArithmeticShiftRight(long value, long count)
    {
        return ArithmeticShiftRight(value, (int)count);
    }

    /// <summary>
    /// Returns null for null input; otherwise reinterprets each byte, so 200 becomes -56.
    /// </summary>
    public static sbyte[] ToSByteArray(byte[] bytes)
    {
        sbyte[] result = null;
        if (bytes == null)
        {
            return result;
        }

        result = new sbyte[bytes.Length];
        for (int x = 0; x < bytes.Length; x++)
        {
            result[x] = (sbyte)bytes[x];
        }

        return result;
    }

    /// <summary>
    /// Inverse of ToSByteArray: -56 becomes 200, and null input gives null.
    /// </summary>
    public static byte[] ToByteArray(sbyte[] bytes)
    {
        byte[] result = null;
        if (bytes == null)
        {
            return result;
        }

        result = new byte[bytes.Length];
        for (int x = 0; x < bytes.Length; x++)
        {
            result[x] = (byte)bytes[x];
        }

        return result;
    }

    public static byte[] GetUtf8Bytes(string text)
    {
        return System.Text.Encoding.UTF8.GetBytes(text);
    }

    public static byte[] ObjectsToBytes(object[] objects)
    {
        byte[] result = null;
        if (objects == null)
        {
            return result;
        }

        result = new byte[objects.Length];
        for (int x = 0; x < objects.Length; x++)
        {
            // This unboxes, so each element must be a boxed byte; any other type throws
            // InvalidCastException.
            result[x] = (byte)objects[x];
        }

        return result;
    }

    public static char[] SBytesToChars(sbyte[] bytes)
    {
        return System.Text.Encoding.UTF8.GetChars(ToByteArray(bytes));
    }

    public static char[] BytesToChars(byte[] bytes)
    {
        return System.Text.Encoding.UTF8.GetChars(bytes);
    }

    /// <summary>
    /// Growing appends null entries and shrinking drops the tail. Capacity is then set to exactly
    /// newSize.
    /// </summary>
    public static void ResizeList(System.Collections.ArrayList list, int newSize)
    {
        if (newSize > list.Count)
        {
            list.AddRange(new Array[newSize - list.Count]);
        }
        else if (newSize < list.Count)
        {
            list.RemoveRange(newSize, list.Count - newSize);
        }

        list.Capacity = newSize;
    }

    /// <summary>
    /// end is an exclusive end index in source, not a length.
    /// </summary>
    public static void CopyChars(string source, int start, int end,
 char[] destination, int destinationIndex)
    {
        // Copies end minus start chars, e.g. start 2 and end 5 copy three. If end is not above
        // start, nothing is copied.
        int x = start;
        int j = destinationIndex;
        while (x < end)
        {
            destination[j] = source[x];
            x++;
            j++;
        }
    }

    public HexConverter()
    {
    }
}

public class Crc16
{
    /// <summary>
    /// Entry i is 1 when i has an odd count of set bits, e.g. 7 gives 1 and 3 gives 0.
    /// </summary>
    private static readonly uint[] Parity;
    [NonSerialized] internal string Detail;

    /// <summary>
    /// The private constructor blocks instances, so callers use only the static members.
    /// </summary>
    private Crc16() { }

    public static uint Crc16Value(uint value)
    {
        // CRC of a single byte starting from zero, e.g. 1 gives 49345.
        return Crc16Step(value, 0U);
    }

    public static uint Crc16Step(uint value, uint crc)
    {
        // Mixes the low byte of value into the low byte of crc. The remaining 16-bit crc then
        // moves down by one byte.
        uint num = (value ^ (crc & 255U)) & 255U;
        crc = (crc & 65535U) >> 8;
        uint num2 = num & 15U;
        uint num3 = num >> 4;
        // The XOR of the two nibble parities gives the parity of the whole byte. Odd parity folds
        // in 49153, so value 1 with crc 0 reaches 49153 here.
        if ((Parity[(int)num2] ^ Parity[(int)num3]) == 1U)
        {
            crc ^= 49153U;
        }

        // Folds the mixed byte in at shifts of 6 and 7. In the example above, 49153 becomes 49217
        // and then 49345.
        num <<= 6;
        crc ^= num;
        num <<= 1;
        crc ^= num;
        return crc;
    }

    public static uint ComputeCrc16(byte[] data)
    {
        return UpdateCrc16(data, 0, data.Length, 0U);
    }

    public static uint ComputeCrc16(byte[] data, int offset, int count)
    {
        return UpdateCrc16(data, offset, count, 0U);
    }

    /// <summary>
    /// offset is the start offset, count the count of bytes, and crc the running value, so a message can
    /// be fed in pieces.
    /// </summary>
    public static uint UpdateCrc16(byte[] data, int offset, int count, uint crc)
    {
        // Steps through data[offset] up to data[offset + count - 1]. Passing one chunk's result as
        // crc for the next chunk gives the same value as one whole pass.
        for (int num = 0; num < count; num++)
        {
            crc = Crc16Step(data[num + offset], crc);
        }

        return crc;
    }

    public static uint ComputeCrc16(byte[] data, uint crc)
    {
        return UpdateCrc16(data, 0, data.Length, crc);
    }

    static Crc16()
    {
        Parity = new uint[]
        {
            0U,
            1U,
            1U,
            0U,
            1U,
            0U,
            0U,
            1U,
            1U,
            0U,
            0U,
            1U,
            0U,
            1U,
            1U,
            0U
        };
    }
}
