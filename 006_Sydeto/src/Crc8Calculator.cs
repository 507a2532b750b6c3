using System;

public class Crc8Calculator {
    private static byte[] table;

    /// <summary>
    /// Initializes the CRC-8 look-up table.
    /// Uses a look-up table as part of the calculation, which takes up a constant memory slot of 256 bytes.
    /// </summary>
    static Crc8Calculator() {
        table = new byte[256];
        for (var index1 = 0;;) {
            if (index1 >= 256) {
                break;
            }
            var num = index1;
            var crc = 0;
            var index2 = 0;
            while (index2 < 8) {
                // When the low bits differ, (crc ^ 24) >> 1 | 128 equals (crc >> 1) ^ 0x8C,
                // because bit 7 is clear after the shift.
                crc = ((num ^ crc) & 1) != 1 ? crc >> 1 : (crc ^ 24) >> 1 | 128;
                num >>= 1;
                ++index2;
            }
            // Entry n is the CRC of the single byte n from a zero register, so each data byte
            // needs one lookup.
            table[index1] = (byte)crc;
            ++index1;
        }
    }

    private Crc8Calculator() {
    }

    /// <summary>
    /// Calculates crc8 for one byte and an initial value.
    /// </summary>
    /// <param name="data">The input as a byte.</param>
    /// <param name="crcValue">The initial value of the crc calculation, for the first calculation, this will be 0.</param>
    /// <returns>System.UInt32.</returns>
    public static uint LookupXor(uint data, uint crcValue) {
        // Only the low byte of both values is used; higher bits of crcValue are ignored.
        uint num = table[(int)((crcValue ^ data) & byte.MaxValue)];
        return num & byte.MaxValue;
    }

    /// <summary>
    /// Calculates crc8 for one byte.
    /// </summary>
    /// <param name="data">The input as a byte.</param>
    /// <returns>System.UInt32.</returns>
    public static uint Lookup(uint data) {
        // Same as LookupXor with a crcValue of 0.
        uint num = table[(int)data & byte.MaxValue];
        return num & byte.MaxValue;
    }

    /// <summary>
    /// Calculates crc8 for a byte array.
    /// </summary>
    /// <param name="data">A byte array of numbers.</param>
    /// <returns>System.UInt32.</returns>
    public static uint Compute(byte[] data) {
        return ComputeSegment(data, 0, data.Length);
    }

    /// <summary>
    /// Calculates crc8 for a byte array with a specific length.
    /// </summary>
    /// <param name="data">A byte array of numbers.</param>
    /// <param name="start">The start index in the byte array data to start calculating.</param>
    /// <param name="length">The length of the byte array to calculate.</param>
    /// <returns>System.UInt32.</returns>
    public static uint ComputeSegment(byte[] data, int start, int length) {
        return UpdateSegment(data, start, length, 0U);
    }

    /// <summary>
    /// Calculates crc8 for a byte array with a specific length, and an initial crc value.
    /// </summary>
    /// <param name="data">A byte array of numbers.</param>
    /// <param name="start">The start index in the byte array data to start calculating.</param>
    /// <param name="length">The length of the byte array to calculate.</param>
    /// <param name="crcInitialValue">The initial value of the crc calculation, default for first is 0.</param>
    /// <returns>System.UInt32.</returns>
    public static uint UpdateSegment(byte[] data, int start, int length, uint crcInitialValue) {
        // There is no inversion, so passing a previous result continues it and split data gives
        // the same CRC. A length of zero or less returns the start value masked to a byte.
        uint crcValue = crcInitialValue;
        var index = 0;
        while (index < length) {
            // Indices are not checked first; a range past the array end throws
            // IndexOutOfRangeException.
            crcValue = table[((int)crcValue ^ data[index + start]) & byte.MaxValue];
            ++index;
        }
        return crcValue & byte.MaxValue;
    }

    /// <summary>
    /// Calculates crc8 for byte array with an initial crc value.
    /// </summary>
    /// <param name="data">A byte array of numbers.</param>
    /// <param name="crcValue">The initial value of the crc calculation, default for first is 0.</param>
    /// <returns>System.UInt32.</returns>
    public static uint Update(byte[] data, uint crcValue) {
        return UpdateSegment(data, 0, data.Length, crcValue);
    }
}
