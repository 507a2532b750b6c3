/*
 * Holds a device's identity and version data, and turns it into connection parameters for either a
 * lock or a key. Lock parameters carry only the serial number and the two list versions. Key
 * parameters also copy the hardware and software versions and pick a key type from the caller's
 * flag. Properties are init-only, so each builder call reflects the values set when the object was
 * created.
 */
using JaldaTra.Application.Keys;
using JaldaTra.Application.Locks;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;
using System;

public sealed class DeviceConnectionInfo
{

    public string SerialNumber { get; init; }
    public DeviceState State { get; init; }
    public int DstVersion { get; init; }
    public int BlockListVersion { get; init; }
    public string Model { get; init; }
    public int HardwareVersion { get; init; }
    public int SoftwareVersion { get; init; }

    /// <summary>
    /// 連線參數
    /// </summary>
    public LockConnectionParameters BuildLockParameters()
    {
        // State, Model, HardwareVersion and SoftwareVersion are not passed on to lock parameters.
        return new LockConnectionParameters
        {
            SerialNumber = SerialNumber,
            DstVersion = DstVersion,
            BlockListVersion = BlockListVersion
        };
    }
    /// <summary>
    /// 連線參數
    /// </summary>
    public KeyConnectionParameters BuildKeyParameters(bool isSystemKey)
    {
        // A true isSystemKey yields KeyType.K5Key and a false one yields KeyType.KeyFob; State and
        // Model are not copied.
        return new KeyConnectionParameters
        {
            SerialNumber = SerialNumber,
            DstVersion = DstVersion,
            BlockListVersion = BlockListVersion,
            HardwareVersion = HardwareVersion,
            SoftwareVersion = SoftwareVersion,
            Type = isSystemKey? KeyType.K5Key: KeyType.KeyFob
        };
    }
}
