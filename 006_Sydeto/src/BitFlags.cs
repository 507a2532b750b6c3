/// <summary>
/// Single bits of a byte buffer: bit 0 is the lowest bit of data[index].
/// </summary>
public static class BitFlags
{
    public static int GetBit(int bit, int index, byte[] data)
    {
        return (data[index] >> bit) & 1;
    }

    public static void SetBit(int value, int bit, int index, byte[] data)
    {
        data[index] = value == 1 ? (byte)(data[index] | (1 << bit)) : (byte)(data[index] & ~(1 << bit));
    }
}
