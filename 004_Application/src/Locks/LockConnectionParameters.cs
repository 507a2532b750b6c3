/*
 * Holds a serial number plus DST and block-list version numbers that can be set only in an object
 * initializer and then stay fixed.
 */
namespace JaldaTra.Application.Locks;

public sealed class LockConnectionParameters
{
    /// <summary>
    /// A property left out of the initializer keeps its default: null here, 0 for the versions.
    /// </summary>
    private readonly string serialNumber;
    private readonly int dstVersion;
    private readonly int blockListVersion;

    public string SerialNumber
    {
        get
        {
            return this.serialNumber;
        }
        init
        {
            this.serialNumber = value;
        }
    }

    public int DstVersion
    {
        get
        {
            return this.dstVersion;
        }
        init
        {
            this.dstVersion = value;
        }
    }

    public int BlockListVersion
    {
        get
        {
            return this.blockListVersion;
        }
        init
        {
            this.blockListVersion = value;
        }
    }
}
