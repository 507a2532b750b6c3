using System;

/// <summary>This class calculates the 32-bit CRC.</summary>
public class Crc32Calculator {
    private static uint[] table;

    /// <summary>
    /// Most common polynomial is used.
    /// </summary>
    /// <remarks>
    /// The default polynomial is '0xEDB88320'
    /// </remarks>
    const uint DefaultPolynomial = 0xedb88320u;

    /// <summary>
    /// Initializes the look up table.
    /// </summary>
    static Crc32Calculator() {
        BuildTable();
    }

    private static void BuildTable() {
        var poly = DefaultPolynomial;
        var lookup = new uint[256];
        // Entry i is the reflected CRC of byte i after eight shift steps; i is advanced at the
        // assignment below, not in the loop header.
        for (uint i = 0; i < 256;) {
            var res = i;
            for (var j = 8; j > 0; --j) {
                if ((res & 1) == 1) {
                    res = System.Convert.ToUInt32((res >> 1) ^ poly);
                    continue;
                }
                res >>= 1;
            }
            var index = i++;
            lookup[index] = res;
        }
        table = lookup;
    }

    /// <summary>
    /// Calculates the crc32.
    /// </summary>
    /// <param name="data">Data in bytes.</param>
    /// <returns>
    /// Returns the crc32 as a uint
    /// </returns>
    public static uint Compute(byte[] data) {
        var lHash = uint.MaxValue;
        var lI = 0;
        while (lI < data.Length) {
            // & binds tighter than ^, so the index is always 0 to 255 and ToByte cannot overflow.
            var lKek = Convert.ToByte(lHash & 255 ^ data[lI]);
            lHash = System.Convert.ToUInt32((lHash >> 8) ^ table[lKek]);
            lI++;
        }
        // The register starts at all ones and is inverted at the end, so an empty array gives 0.
        return ~lHash;
    }

    /// <summary>
    /// Calculates the crc32 on incrementing data.
    /// </summary>
    /// <param name="data">Data in bytes.</param>
    /// <param name="crc">The crc that'll later be incremented.</param>
    /// <returns>
    /// Returns the crc32 as a uint, after being incremented.
    /// </returns>
    public static uint Update(byte[] data, uint crc) {
        // Undoes the final inversion to resume the register: Update(b, Compute(a)) equals
        // Compute(a+b), and Update(data, 0) equals Compute(data).
        crc = ~crc;
        var lI = 0;
        while (lI < data.Length) {
            var lKek = Convert.ToByte(crc & 255 ^ data[lI]);
            crc = System.Convert.ToUInt32((crc >> 8) ^ table[lKek]);
            lI++;
        }
        return ~crc;
    }

    /// <summary>
    /// Initializes.
    /// </summary>
    public Crc32Calculator() {
    }
}
