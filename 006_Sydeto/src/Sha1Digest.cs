using System;

public class Sha1Digest
{
    /// <summary>
    /// K
    /// </summary>
    private static readonly int[] roundConstants = { 0x5a827999, 0x6ed9eba1, unchecked((int)0x8f1bbcdc), unchecked((int)0xca62c1d6) };
    /// <summary>
    /// H0
    /// </summary>
    private const int H0 = 0x67452301;
    /// <summary>
    /// H1
    /// </summary>
    private const int H1 = unchecked((int)0xefcdab89);
    /// <summary>
    /// H2
    /// </summary>
    private const int H2 = unchecked((int)0x98badcfe);
    /// <summary>
    /// H3
    /// </summary>
    private const int H3 = 0x10325476;
    /// <summary>
    /// H4
    /// </summary>
    private const int H4 = unchecked((int)0xc3d2e1f0);

    /// <summary>
    /// Buffers
    /// </summary>
    private static int word, index, position, temp, sum;

    /// <summary>
    /// W
    /// </summary>
    private static int[] schedule = new int[80];
    /// <summary>
    /// H
    /// </summary>
    private static int[] state = new int[5];

    [NonSerialized]
    internal string description;


    private Sha1Digest()
    {
    }

    /// <summary>
    /// Computes the digest of a 64-byte block and writes it into a buffer.
    /// </summary>
    /// <param name="data">The 64-byte input block.</param>
    /// <param name="buf">The buffer that receives the 20-byte digest.</param>
    /// <param name="ofs">The offset in the buffer at which the digest is written.</param>
    /// <returns>The buffer holding the digest.</returns>
    public static byte[] ComputeDigest(byte[] data, byte[] buf, int ofs)
    {
        // The work buffers and state are static and shared by every caller, so the lock serialises
        // whole digests. ProcessBlock takes the same lock again, which is allowed because Monitor
        // locks are re-entrant.
        lock (typeof(Sha1Digest))
        {
            // ProcessBlock writes its result into the shared state array, which is read back below
            // while still under the same lock.
            ProcessBlock(data, state);
            index = 0;
            while (index < 5)
            {
                // The state words go out in reverse order, and each word is written low byte
                // first. So state[4] fills buf[ofs..ofs+3], and state[0] fills
                // buf[ofs+16..ofs+19]. The buffer needs at least ofs + 20 bytes.
                word = state[4 - index];
                position = (index << 2) + ofs;
                buf[position + 0] = (byte)(word & 0xFF);
                buf[position + 1] = (byte)((word >>= 8) & 0xFF);
                buf[position + 2] = (byte)((word >>= 8) & 0xFF);
                buf[position + 3] = (byte)((word >>= 8) & 0xFF);
                index++;
            }

            return buf;
        }
    }
    /// <summary>
    /// Runs the compression rounds over a 64-byte block.
    /// </summary>
    /// <param name="data">The 64-byte input block.</param>
    /// <param name="H">The five state words that receive the result.</param>
    public static void ProcessBlock(byte[] data, int[] H)
    {
        // Only the first 64 bytes of data are read, and no padding or length is appended, so data
        // must hold at least 64 bytes.
        lock (typeof(Sha1Digest))
        {
            index = 0;
            while (index < 16)
            {
                // Each schedule word is read big-endian: bytes 0x01,0x02,0x03,0x04 give
                // 0x01020304.
                schedule[index] = (data[(index * 4 + 0)] & 0xFF) << 24 |
                                  (data[(index * 4 + 1)] & 0xFF) << 16 |
                                  (data[(index * 4 + 2)] & 0xFF) << 8 |
                                  (data[(index * 4 + 3)] & 0xFF);
                index++;
            }
            index = 16;
            while (index < 80)
            {
                temp = (schedule[index - 3] ^ schedule[index - 8] ^ schedule[index - 14] ^ schedule[index - 16]);
                // Rotate left by 1. The unsigned shift >>> brings the top bit round to bit 0
                // without sign extension.
                schedule[index] = (temp << 1) & unchecked((int)0xFFFFFFFE) | (temp >>> 31) & 1;
                index++;
            }

            // The state is reset to the fixed start values on every call, so each block is
            // digested on its own and no state carries over between calls.
            H[0] = H0;
            H[1] = H1;
            H[2] = H2;
            H[3] = H3;
            H[4] = H4;
            index = 0;
            while (index < 80)
            {
                // Rotate left by 5.
                temp = (H[0] << 5) & unchecked((int)0xFFFFFFE0) | (H[0] >>> 27) & 0x1F;
                // The additions rely on int wrap-around modulo 2^32 and would throw if compiled in
                // a checked context. index / 20 picks constant 0 for steps 0-19 and 3 for steps
                // 60-79.
                sum = RoundFunction(H[1], H[2], H[3], index) + H[4] + roundConstants[index / 20] + schedule[index] + temp;
                H[4] = H[3];
                H[3] = H[2];
                // Rotate left by 30, which is the same as rotate right by 2.
                H[2] = (H[1] << 30) & unchecked((int)0xC0000000) | (H[1] >>> 2) & 0x3FFFFFFF;
                H[1] = H[0];
                H[0] = sum;
                index++;
            }
        }
    }

    /// <summary>
    /// A function that returns a different calculation based on the values passed in.
    /// </summary>
    /// <param name="x">A 32bit integer.</param>
    /// <param name="y">A 32bit integer.</param>
    /// <param name="z">A 32bit integer.</param>
    /// <param name="step">A step variable that determines which calculation to do and return.</param>
    /// <returns>A 32bit integer.</returns>
    private static int RoundFunction(int x, int y, int z, int step)
    {
        // Steps 0-19 select bits of y or z by x, 20-39 and 60-79 use parity, and 40-59 use the
        // bitwise majority.
        if (step < 20)
        {
            return (x & y) | ((~x) & z);
        }

        if (step < 40)
        {
            return x ^ y ^ z;
        }

        if (step < 60)
        {
            return (x & y) | (x & z) | (y & z);
        }

        return x ^ y ^ z;
    }
}

/// <summary>
/// Locates the serial port that the programmer is attached to.
/// </summary>
public class PortFinder
{
    /**********************************************************************
    * INSTANCE VARIABLES
    *********************************************************************/

    [System.NonSerialized]
    internal string portName;

    /**********************************************************************
    * CONSTRUCTORS
    **********************************************************************/

    /// <summary>
    /// Creates a new device object
    /// </summary>
    /// <returns>The created device object</returns>
    public static DeviceFrameArgs CreateDevice()
    {
        return new DeviceFrameArgs();
    }
    /**********************************************************************
    * PUBLIC STATIC METHODS
    **********************************************************************/
    /// <summary>
    /// Opens the device on the given port
    /// </summary>
    /// <param name="device">The device to open</param>
    /// <param name="strPortName">The name of the port</param>
    /// <returns>True if the port was opened, otherwise false</returns>
    public static bool TryConnect(DeviceFrameArgs device, string strPortName)
    {
        // Any exception while opening counts as a failed attempt, for example a port already in
        // use.
        try
        {
            return device.Open(strPortName);
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Try to find the programmer
    /// </summary>
    /// <param name="device">The device to open on the found port</param>
    /// <returns>True if the port was opened, otherwise false</returns>
    public static bool HasAvailablePort(DeviceFrameArgs device)
    {
        string strPortName = default;
        int i = default;
        string[] ports;
        int j;

        ports = System.IO.Ports.SerialPort.GetPortNames();

        j = 0;

        while (j < ports.Length)
        {
            strPortName = ports[j];
            // Characters 48-57 are '0'-'9'. Trailing non-digits are dropped while the name is
            // longer than 3, so "COM12x" becomes "COM12", and a name ending in a digit is
            // unchanged.
            i = Convert.ToInt16(strPortName[strPortName.Length - 1]);
            while (strPortName.Length > 3 && (i < 48 || i > 57))
            {
                strPortName =
                  strPortName.Substring(0, strPortName.Length - 1);
                i = Convert.ToInt16(strPortName[strPortName.Length - 1]);
            }

            // The first port that opens wins, in the order GetPortNames returns them, and the
            // device is left open on it.
            if (TryConnect(device, strPortName)) return true;
            j++;
        }

        return false;
    }

    public static bool MatchesPort(string strPortName)
    {
        string strPortCheck = default;
        int i = default;
        string[] ports;
        int j;

        ports = System.IO.Ports.SerialPort.GetPortNames();

        j = 0;

        while (j < ports.Length)
        {
            strPortCheck = ports[j];
            i = Convert.ToInt16(strPortCheck[strPortCheck.Length - 1]);
            while (strPortCheck.Length > 3 && (i < 48 || i > 57))
            {
                strPortCheck =
                  strPortCheck.Substring(0, strPortCheck.Length - 1);
                i = Convert.ToInt16(strPortCheck[strPortCheck.Length - 1]);
            }

            // The given name must equal the trimmed port name exactly. With no ports present the
            // result is false.
            if (strPortCheck.CompareTo(strPortName) == 0) return true;
            j++;
        }

        return false;
    }
    /**********************************************************************
    * PRIVATE STATIC METHODS
    **********************************************************************/

    /// <summary>
    /// Detects which USB to serial adapter is attached to the given port
    /// </summary>
    /// <param name="strFilter">The port name</param>
    /// <returns>2 for a CP210x bridge, 1 for a generic USB serial port, otherwise 0</returns>
    private static int DetectAdapterType(string strFilter)
    {
        string strPortNumber = string.Empty;
        int j = 0;
        System.Management.ManagementObjectCollection mocUSBSearch = null;
        // USB chip on PCB to serial conversion search filter
        System.Management.ManagementObjectSearcher msUSBSearcher =
          new System.Management.ManagementObjectSearcher(
          "Select * from Win32_PnPEntity where name = 'Silicon Labs CP210x USB to UART Bridge (" +
          EscapeWql(strFilter) +
          ")'");
        mocUSBSearch = msUSBSearcher.Get();
        System.Management.ManagementObjectCollection.ManagementObjectEnumerator moeUSBChip =
          mocUSBSearch.GetEnumerator();

        try
        {
            while (moeUSBChip.MoveNext())
            {
                // Substring(40) removes the 40-character prefix "Silicon Labs CP210x USB to UART
                // Bridge (".
                strPortNumber = Convert.ToString(
                  ((System.Management.ManagementObject)
                    moeUSBChip.Current)["Name"]).Substring(40).TrimEnd(')');
            }
        }
        finally
        {
            // Release the enumerator even if an exception occurs
            if (moeUSBChip != null)
                moeUSBChip.Dispose();
        }

        // The CP210x match takes precedence, and the generic query runs only when it found
        // nothing.
        if (mocUSBSearch.Count > 0)
            j = 2;

        if (j == 0)
        {
            msUSBSearcher =
              new System.Management.ManagementObjectSearcher("Select * from Win32_PnPEntity where name = 'USB Serial Port(" +
              EscapeWql(strFilter) +
              ")'");
            mocUSBSearch = msUSBSearcher.Get();
            moeUSBChip = mocUSBSearch.GetEnumerator();

            try
            {
                while (moeUSBChip.MoveNext())
                {
                    // Substring(16) removes the prefix "USB Serial Port(", which has no space
                    // before the bracket.
                    strPortNumber = Convert.ToString(
                      ((System.Management.ManagementObject)
                        moeUSBChip.Current)["Name"]).Substring(16).TrimEnd(')');
                }
            }
            finally
            {
                // Release the enumerator even if an exception occurs
                if (moeUSBChip != null)
                    moeUSBChip.Dispose();
            }

            if (mocUSBSearch.Count > 0)
                j = 1;
        }

        return j;
    }

    private static string EscapeWql(string value)
    {
        // Backslashes are doubled before quotes are escaped. In the other order, the backslash
        // added before a quote would be doubled too.
        return (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
    }
}

/// <summary>
/// Base class for the kinds of ports.
/// </summary>
public abstract class PortBase
{
    /**********************************************************************
    * INSTANCE VARIABLES
    *********************************************************************/
    private int value;

    [NonSerialized]
    internal string label;

    /**********************************************************************
    * PROPERTIES
    **********************************************************************/

    public abstract PortKind GetKind();

    public int GetValue() => value;

    public void SetValue(int newValue) => value = newValue;

    /**********************************************************************
    * PUBLIC METHODS
    **********************************************************************/
    public abstract void SetLabel(string text);

    public enum PortKind : int { Value0, Value1, Value2, Value3, Value4, Value5, Value6, Value7, Value8, Value9, Value10, Value11, Standard }
}
