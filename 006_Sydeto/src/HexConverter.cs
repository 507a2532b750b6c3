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

    private byte[] StripToBytes(string A_0)
    {
        A_0 = A_0.Replace(" ", "");
        byte[] arr = new byte[A_0.Length];
        for (int i = 0; i <= A_0.Length - 1; i++)
        {
            // Keeps only the low 8 bits of each char.
            arr[i] = (byte)A_0[i];
        }

        return arr;
    }

    private byte[] HexToBytes(string A_0)
    {
        A_0 = A_0.Replace(" ", "");
        byte[] outerArr = new byte[A_0.Length / 2];
        for (int e = 0; e <= A_0.Length - 1; e += 2)
        {
            // "0A FF" gives {0x0A, 0xFF}. An odd count of digits after removing spaces makes the
            // last Substring throw.
            outerArr[e / 2] = System.Convert.ToByte(A_0.Substring(e, 2), 16);
        }

        return outerArr;
    }

    public static void WriteStackTrace(Exception A_0, TextWriter A_1)
    {
        A_1.Write(A_0.StackTrace);
        A_1.Flush();
    }

    public static long Identity(long A_0)
    {
        return A_0;
    }

    public static ulong Identity(ulong A_0)
    {
        return A_0;
    }

    public static float Identity(float A_0)
    {
        return A_0;
    }

    public static double Identity(double A_0)
    {
        return A_0;
    }

    public static int ArithmeticShiftRight(int A_0, int A_1)
    {
        if (A_0 >= 0)
        {
            return A_0 >> A_1;
        }

        // Gives the zero-filled result for negatives: the shift count is masked to 5 bits, so 2 <<
        // ~n is 2^(32-n) and clears the copied sign bits. Example: -8, 1 gives -4 + 2^31, wrapping
        // to 0x7FFFFFFC.
        return (A_0 >> A_1) + (2 << ~A_1);
    }

    public static int ArithmeticShiftRight(int A_0, long A_1)
    {
        return ArithmeticShiftRight(A_0, (int)A_1);
    }

    public static long ArithmeticShiftRight(long A_0, int A_1)
    {
        if (A_0 >= 0L)
        {
            return A_0 >> A_1;
        }

        // Same as the int form with a 6-bit mask, so 2L << ~n is 2^(64-n).
        return (A_0 >> A_1) + (2L << ~A_1);
    }

    public static long ArithmeticShiftRight(long A_0, long A_1)
    {
        return ArithmeticShiftRight(A_0, (int)A_1);
    }

    public static sbyte[] ToSByteArray(byte[] A_0)
    {
        sbyte[] stabilon = null;
        if (A_0 == null)
        {
            return stabilon;
        }

        stabilon = new sbyte[A_0.Length];
        for (int x = 0; x < A_0.Length; x++)
        {
            stabilon[x] = (sbyte)A_0[x];
        }

        return stabilon;
    }

    public static byte[] ToByteArray(sbyte[] A_0)
    {
        byte[] stabilon = null;
        if (A_0 == null)
        {
            return stabilon;
        }

        stabilon = new byte[A_0.Length];
        for (int x = 0; x < A_0.Length; x++)
        {
            stabilon[x] = (byte)A_0[x];
        }

        return stabilon;
    }

    public static byte[] GetUtf8Bytes(string A_0)
    {
        return System.Text.Encoding.UTF8.GetBytes(A_0);
    }

    public static byte[] ObjectsToBytes(object[] A_0)
    {
        byte[] stabilon = null;
        if (A_0 == null)
        {
            return stabilon;
        }

        stabilon = new byte[A_0.Length];
        for (int x = 0; x < A_0.Length; x++)
        {
            // Unboxing needs each element to be a boxed byte, or the cast throws.
            stabilon[x] = (byte)A_0[x];
        }

        return stabilon;
    }

    public static char[] SBytesToChars(sbyte[] A_0)
    {
        return System.Text.Encoding.UTF8.GetChars(ToByteArray(A_0));
    }

    public static char[] BytesToChars(byte[] A_0)
    {
        return System.Text.Encoding.UTF8.GetChars(A_0);
    }

    public static void ResizeList(System.Collections.ArrayList A_0, int A_1)
    {
        if (A_1 > A_0.Count)
        {
            // Pads with null entries, then Capacity is trimmed to the exact count.
            A_0.AddRange(new Array[A_1 - A_0.Count]);
        }
        else if (A_1 < A_0.Count)
        {
            A_0.RemoveRange(A_1, A_0.Count - A_1);
        }

        A_0.Capacity = A_1;
    }

    /// <summary>
    /// A_2 is an exclusive end index in A_0, not a length.
    /// </summary>
    public static void CopyChars(string A_0, int A_1, int A_2,
 char[] A_3, int A_4)
    {
        int x = A_1;
        int dsfv = A_4;
        while (x < A_2)
        {
            A_3[dsfv] = A_0[x];
            x++;
            dsfv++;
        }
    }

    public HexConverter()
    {
    }
}

public class Crc16
{
    private static readonly uint[] Parity;
    [NonSerialized] internal string Detail;

    private Crc16() { }

    public static uint Crc16Value(uint A_0)
    {
        return Crc16Step(A_0, 0U);
    }

    public static uint Crc16Step(uint A_0, uint A_1)
    {
        // Only the low 8 bits of the input byte and the low 16 bits of the running value take
        // part.
        uint num = (A_0 ^ (A_1 & 255U)) & 255U;
        A_1 = (A_1 & 65535U) >> 8;
        uint num2 = num & 15U;
        uint num3 = num >> 4;
        // Parity holds the bit parity of each 4-bit value, so XOR of the two nibble entries gives
        // the parity of the whole byte.
        if ((Parity[(int)num2] ^ Parity[(int)num3]) == 1U)
        {
            A_1 ^= 49153U;
        }

        num <<= 6;
        A_1 ^= num;
        num <<= 1;
        A_1 ^= num;
        return A_1;
    }

    public static uint ComputeCrc16(byte[] A_0)
    {
        return UpdateCrc16(A_0, 0, A_0.Length, 0U);
    }

    public static uint ComputeCrc16(byte[] A_0, int A_1, int A_2)
    {
        return UpdateCrc16(A_0, A_1, A_2, 0U);
    }

    /// <summary>
    /// A_1 is the start offset, A_2 the count of bytes, and A_3 the running value, so a message can
    /// be fed in pieces.
    /// </summary>
    public static uint UpdateCrc16(byte[] A_0, int A_1, int A_2, uint A_3)
    {
        for (int num = 0; num < A_2; num++)
        {
            A_3 = Crc16Step(A_0[num + A_1], A_3);
        }

        return A_3;
    }

    public static uint ComputeCrc16(byte[] A_0, uint A_1)
    {
        return UpdateCrc16(A_0, 0, A_0.Length, A_1);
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
