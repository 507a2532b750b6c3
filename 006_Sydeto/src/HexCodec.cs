/*
 * Converts between hex text, byte arrays and integers, decodes a two-byte header code into a short
 * label, converts temperatures, and formats floating-point numbers with a fixed count of decimals.
 * The public members are static and share only the uppercase digit table and constants. The
 * integer writers store the lowest byte first, and the readers treat buffer[offset] as the lowest
 * byte. HexToInt64 and HexToInt32 chain ParseHex into the readers, and Int64ToHex and Int32ToHex
 * chain the writers into ToHexString. ParseHex uppercases its input before DecodeHexInto, whose
 * letter mapping works only for uppercase.
 */
using System;
using System.Text;

public class HexCodec
{
    /// <summary>
    /// Digits indexed by nibble value 0 to 15; ToHexString and ToHexPair read from it, so their
    /// output has no lowercase letters.
    /// </summary>
    private static readonly char[] HexDigits = new char[]
    {
        '0',
        '1',
        '2',
        '3',
        '4',
        '5',
        '6',
        '7',
        '8',
        '9',
        'A',
        'B',
        'C',
        'D',
        'E',
        'F'
    };

    /// <summary>
    /// Written with 5.0 so the division is done in floating point; 5 / 9 in integers would be 0.
    /// </summary>
    private const double FahrenheitToCelsiusFactor = 5.0 / 9;

    internal const double PosInfinity = double.PositiveInfinity;

    internal const double NegInfinity = double.NegativeInfinity;

    internal const double NotANumber = double.NaN;

    internal const float SinglePosInfinity = float.PositiveInfinity;

    internal const float SingleNegInfinity = float.NegativeInfinity;

    internal const float SingleNaN = float.NaN;

    [NonSerialized]
    internal string Tag;

    /// <summary>
    /// Private, so only code in this class can create an instance; the public members are static.
    /// </summary>
    private HexCodec()
    {
    }

    /// <summary>
    /// The first four hex characters give two bytes. In the first byte, bit 7 is the M2 flag, bit 6
    /// the M1 flag, and bits 0 to 5 the type. In the second byte, the low nibble is the M1 value
    /// and the high nibble the M2 value. "C523" gives first 0xC5 and second 0x23, so the result is
    /// "T:0x5 M1:3 M2:2". A nonzero value prints even when its flag is clear, a zero value prints
    /// nothing, and the type is in lowercase hex.
    /// </summary>
    public static string DescribeCode(string code)
    {
        int first = Convert.ToInt32(code.Substring(0, 2), 16);
        int second = Convert.ToInt32(code.Substring(2, 2), 16);
        int m2Flag = (first & 128) >> 7;
        int m1Flag = (first & 64) >> 6;
        int m1Value = second & 15;
        int m2Value = (second & 240) >> 4;
        int type = first & 63;
        string format = "T:0x{0} {1}{2} {3}{4}";
        return string.Format(format,
            Convert.ToString(type, 16),
            (m1Flag == 1) ? "M1:" : "",
            (m1Value > 0) ? m1Value.ToString() : "",
            (m2Flag == 1) ? "M2:" : "",
            (m2Value > 0) ? m2Value.ToString() : "");
    }

    /// <summary>
    /// Same decoding and text as DescribeCode, but the flags, values and type also come back
    /// through the ref parameters.
    /// </summary>
    public static string ParseHeader(
      string code,
      ref bool hasM1,
      ref int m1Value,
      ref bool hasM2,
      ref int m2Value,
      ref int type)
    {
        int first = Convert.ToInt32(code.Substring(0, 2), 16);
        int second = Convert.ToInt32(code.Substring(2, 2), 16);
        hasM2 = ((first & 128) >> 7 == 1);
        hasM1 = ((first & 64) >> 6 == 1);
        m1Value = (second & 15);
        m2Value = (second & 240) >> 4;
        type = (first & 63);
        string format = "T:0x{0} {1}{2} {3}{4}";
        return string.Format(format,
            Convert.ToString(type, 16),
            hasM1 ? "M1:" : "",
            (m1Value > 0) ? m1Value.ToString() : "",
            hasM2 ? "M2:" : "",
            (m2Value > 0) ? m2Value.ToString() : "");
    }

    /// <summary>
    /// Builds the DescribeCode text from already split fields, so passing it what ParseHeader
    /// returned gives the same string.
    /// </summary>
    public static string FormatHeader(bool hasM1, int m1Value, bool hasM2, int m2Value, int type)
    {
        string format = "T:0x{0} {1}{2} {3}{4}";
        return string.Format(format,
            Convert.ToString(type, 16),
            hasM1 ? "M1:" : "",
            (m1Value > 0) ? m1Value.ToString() : "",
            hasM2 ? "M2:" : "",
            (m2Value > 0) ? m2Value.ToString() : "");
    }

    public static double CelsiusToFahrenheit(double celsius)
    {
        return celsius * 1.8 + 32.0;
    }

    public static double FahrenheitToCelsius(double fahrenheit)
    {
        // Example: 212 gives 180 times 5/9, which is 100.
        return (fahrenheit - 32.0) * FahrenheitToCelsiusFactor;
    }

    /// <summary>
    /// Reverses the order of two-character pairs and keeps each pair's characters in order, so
    /// "ABCD" becomes "CDAB". Each step fills array[i] and array[i + 1] from the pair that ends at
    /// last - i.
    /// </summary>
    public static string ReverseText(string text)
    {
        char[] array = new char[text.Length];
        int last = text.Length - 1;
        for (int i = 0; i <= last; i += 2)
        {
            array[i + 1] = text[last - i];
            array[i] = text[last - i - 1];
        }
        return new string(array);
    }

    public static byte[] HexToBytes(string hex)
    {
        byte[] array = new byte[hex.Length / 2];
        for (int i = 0; i <= hex.Length - 1; i += 2)
        {
            // Convert.ToByte with base 16 accepts either letter case; "0AFF" gives 0x0A, 0xFF.
            array[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
        }
        return array;
    }

    public static string ToHexText(string text)
    {
        // Spaces are removed first. Each remaining char is cast to byte, which keeps only the low
        // 8 bits of its UTF-16 code, so "Hi" gives "4869".
        text = text.Replace(" ", "");
        // Starts as null, so text that is empty after removing spaces returns null rather than an
        // empty string.
        string result = null;
        for (int i = 0; i <= text.Length - 1; i++)
        {
            result += ToHexPair((byte)text[i]);
        }
        return result;
    }

    public static byte[] GetUtf8Bytes(string text)
    {
        text = text.Replace(" ", "");
        return Encoding.UTF8.GetBytes(text);
    }

    /// <summary>
    /// Builds the value from the last of the count bytes down to the first, shifting left by 8 each
    /// time, so buffer[offset] ends up least significant. Bytes 0x01, 0x02 with count 2 give
    /// 0x0201, which is 513. Count is capped at 8, the size of a long, and a count of zero or less
    /// returns 0.
    /// </summary>
    public static long ReadInt64BigEndian(byte[] buffer, int offset, int count)
    {
        long value = 0L;
        count = Math.Min(count, 8);
        for (int i = count - 1; i >= 0; i--)
        {
            value <<= 8;
            value |= (long)(buffer[offset + i] & 255);
        }
        return value;
    }

    public static long ReadInt64(byte[] buffer)
    {
        return ReadInt64BigEndian(buffer, 0, 8);
    }

    public static void WriteInt64(long value, byte[] buffer, int offset, int count)
    {
        int end = offset + count;
        // Stores the low 8 bits of value at each position, then continues with what
        // HexConverter.ArithmeticShiftRight(value, 8) returns. The byte at offset therefore holds
        // the lowest byte, the one ReadInt64BigEndian reads as least significant.
        for (int i = offset; i < end; i++)
        {
            buffer[i] = (byte)value;
            value = HexConverter.ArithmeticShiftRight(value, 8);
        }
    }

    public static void WriteInt64(long value, byte[] buffer)
    {
        WriteInt64(value, buffer, 0, 8);
    }

    public static byte[] GetBytesInt64(long value)
    {
        byte[] array = new byte[8];
        WriteInt64(value, array, 0, 8);
        return array;
    }

    /// <summary>
    /// Same byte order as ReadInt64BigEndian, with count capped at 4 for an int.
    /// </summary>
    public static int ReadInt32BigEndian(byte[] buffer, int offset, int count)
    {
        int value = 0;
        count = Math.Min(count, 4);
        for (int i = count - 1; i >= 0; i--)
        {
            value <<= 8;
            value |= (buffer[offset + i] & 255);
        }
        return value;
    }

    public static int ReadInt32(byte[] buffer)
    {
        return ReadInt32BigEndian(buffer, 0, 4);
    }

    public static void WriteInt32(int value, byte[] buffer, int offset, int count)
    {
        int end = offset + count;
        for (int i = offset; i < end; i++)
        {
            buffer[i] = (byte)value;
            value = HexConverter.ArithmeticShiftRight(value, 8);
        }
    }

    public static void WriteInt32(int value, byte[] buffer)
    {
        WriteInt32(value, buffer, 0, 4);
    }

    public static byte[] GetBytesInt32(int value)
    {
        byte[] array = new byte[4];
        WriteInt32(value, array, 0, 4);
        return array;
    }

    public static byte[] ParseHex(string hex)
    {
        // Twice the input length is more room than needed, since each decoded byte uses at least
        // one character; the result is trimmed to the count DecodeHexInto reports.
        byte[] buffer = new byte[hex.Length * 2];
        int written = DecodeHexInto(hex.ToUpper(), buffer, 0, buffer.Length);
        byte[] result = new byte[written];
        Array.Copy(buffer, 0, result, 0, written);
        return result;
    }

    public static int DecodeHexInto(string hex, byte[] buffer)
    {
        return DecodeHexInto(hex, buffer, 0, buffer.Length);
    }

    /// <summary>
    /// Fills buffer from offset until count bytes are written or hex runs out, and returns how many
    /// bytes it wrote. Letters must be uppercase, so callers other than ParseHex must uppercase
    /// their input first.
    /// </summary>
    public static int DecodeHexInto(string hex, byte[] buffer, int offset, int count)
    {
        int index = 0;
        int length = hex.Length;
        int position = offset;
        int end = count + offset;
        while (position < end && index < length)
        {
            char low = '0';
            // Whitespace before a digit pair is skipped.
            char high = hex[index++];
            while (index < length && char.IsWhiteSpace(high))
            {
                high = hex[index++];
            }
            if (index < length)
            {
                low = hex[index++];
                // A single digit followed by whitespace becomes a one-digit byte, so "A 5" decodes
                // to 0x0A and then 0x05.
                if (char.IsWhiteSpace(low))
                {
                    low = high;
                    high = '0';
                }
            }
            else if (char.IsWhiteSpace(high))
            {
                // Only whitespace was left, so both nibbles stay '0'.
                high = '0';
            }
            else
            {
                // A lone final digit becomes the low nibble, and the high nibble is zero.
                low = high;
                high = '0';
            }
            if (char.IsLetter(low))
            {
                // Moves 'A' to 'F' (codes 65 to 70) down by 7 to 58 to 63, so subtracting 48 below
                // gives 10 to 15.
                low = (char)(low - 7);
            }
            if (char.IsLetter(high))
            {
                high = (char)(high - 7);
            }
            // Subtraction binds tighter than shift, so this is (high - 48) shifted left 4, ORed
            // with (low - 48). "1F" gives 1 << 4 | 15, which is 0x1F.
            buffer[position++] = (byte)((high - 48 << 4) | (low - 48));
        }
        return position - offset;
    }

    public static string ToHexString(byte[] data)
    {
        return ToHexString(data, 0, data.Length, "");
    }

    public static string ToHexString(byte[] data, int offset, int count)
    {
        return ToHexString(data, offset, count, "");
    }

    public static string ToHexString(byte[] data, string separator)
    {
        return ToHexString(data, 0, data.Length, separator);
    }

    public static string ToHexString(byte[] data, int offset, int count, string separator)
    {
        // The capacity allows a separator after every byte, which is one more than is appended.
        StringBuilder stringBuilder = new StringBuilder(count * (2 + separator.Length));
        int end = count + offset;
        int last = end - 1;
        for (int i = offset; i < end; i++)
        {
            byte b = data[i];
            stringBuilder.Append(HexDigits[b >> 4 & 15]);
            stringBuilder.Append(HexDigits[b & 15]);
            // No separator follows the last byte, so {0x0A, 0xFF} with "-" gives "0A-FF".
            if (i >= last)
            {
                continue;
            }
            stringBuilder.Append(separator);
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// 0x3C gives "3C": high nibble first, then low.
    /// </summary>
    public static string ToHexPair(byte value)
    {
        return new string(new char[2]
        {
            HexDigits[value >> 4 & 15],
            HexDigits[value & 15]
        });
    }

    public static long HexToInt64(string hex)
    {
        // ReadInt64 reads 8 bytes, so hex must decode to at least 8 bytes. The first decoded byte
        // is least significant, so "0100000000000000" gives 1.
        return ReadInt64(ParseHex(hex));
    }

    public static string Int64ToHex(long value)
    {
        // The first two digits are the value's lowest byte.
        return ToHexString(GetBytesInt64(value));
    }

    public static int HexToInt32(string hex)
    {
        // Needs at least 4 decoded bytes, and the first byte is least significant.
        return ReadInt32(ParseHex(hex));
    }

    public static string Int32ToHex(int value)
    {
        return ToHexString(GetBytesInt32(value), "");
    }

    /// <summary>
    /// Infinities and NaN return fixed texts. Any other value gets exactly decimals digits after
    /// the point. With decimals of zero or less, the value is truncated toward zero rather than
    /// rounded, so 2.7 gives "2".
    /// </summary>
    public static string FormatDouble(double value, int decimals)
    {
        if (value == double.PositiveInfinity)
        {
            return "Infinity";
        }
        if (value == double.NegativeInfinity)
        {
            return "-Infinity";
        }
        if (double.IsNaN(value))
        {
            return "NaN";
        }
        long whole = (long)value;
        if (decimals <= 0)
        {
            return Convert.ToString(whole);
        }
        double sign = (value < 0.0) ? -1.0 : 1.0;
        double scale = 1.0;
        for (int i = 0; i < decimals; i++)
        {
            scale *= 10.0;
        }
        // The fraction's magnitude is scaled by 10^decimals and rounded half up; 1.05 with 2
        // decimals gives 5.
        string fraction = Convert.ToString((long)((value - whole) * sign * scale + 0.5));
        int fractionLength = fraction.Length;
        // Rounding can reach 10^decimals, one digit too many. For 1.996 with 2 decimals the
        // fraction is 100, so the whole part moves one away from zero, the fraction becomes all
        // zeros, and the result is "2.00".
        if (fractionLength > decimals)
        {
            whole += (long)sign;
            fractionLength = 0;
        }
        // A negative value whose whole part truncates to 0 still needs its minus sign, so -0.25
        // with 1 decimal gives "-0.3".
        string wholeText = (sign < 0.0 && whole == 0L) ? "-0" : Convert.ToString(whole);
        int wholeLength = wholeText.Length;
        char[] array = new char[wholeLength + 1 + decimals];
        HexConverter.CopyChars(wholeText, 0, wholeLength, array, 0);
        array[wholeLength] = '.';
        int position = wholeLength + 1;
        // Zeros fill the gap between the point and the fraction digits, so fraction 5 with 2
        // decimals becomes ".05".
        int fractionStart = position + decimals - fractionLength;
        for (; position < fractionStart; position++)
        {
            array[position] = '0';
        }
        if (fractionLength > 0)
        {
            HexConverter.CopyChars(fraction, 0, fractionLength, array, fractionStart);
        }
        return new string(array, 0, array.Length);
    }

    /// <summary>
    /// Same steps as FormatDouble, but the fraction is computed in float arithmetic, so its digits
    /// reflect float precision.
    /// </summary>
    public static string FormatSingle(float value, int decimals)
    {
        if (value == float.PositiveInfinity)
        {
            return "Infinity";
        }
        if (value == float.NegativeInfinity)
        {
            return "-Infinity";
        }
        if (float.IsNaN(value))
        {
            return "NaN";
        }
        long whole = (long)value;
        if (decimals <= 0)
        {
            return Convert.ToString(whole);
        }
        float sign = (value < 0f) ? -1f : 1f;
        float scale = 1f;
        for (int i = 0; i < decimals; i++)
        {
            scale *= 10f;
        }
        string fraction = Convert.ToString((long)((value - whole) * sign * scale + 0.5f));
        int fractionLength = fraction.Length;
        if (fractionLength > decimals)
        {
            whole += (long)sign;
            fractionLength = 0;
        }
        string wholeText = (sign < 0f && whole == 0L) ? "-0" : Convert.ToString(whole);
        int wholeLength = wholeText.Length;
        char[] array = new char[wholeLength + 1 + decimals];
        HexConverter.CopyChars(wholeText, 0, wholeLength, array, 0);
        array[wholeLength] = '.';
        int position = wholeLength + 1;
        int fractionStart = position + decimals - fractionLength;
        for (; position < fractionStart; position++)
        {
            array[position] = '0';
        }
        if (fractionLength > 0)
        {
            HexConverter.CopyChars(fraction, 0, fractionLength, array, fractionStart);
        }
        return new string(array, 0, array.Length);
    }
}
