/*
 * Carries a device's identifier, type, product code, display name and owner identifier as
 * read-only values, set through the constructor or object initializers.
 */
using System;
using JaldaTra.Shared.OnlineDevices;

public class OnlineDeviceInfo
{
    private readonly Guid mId;
    private readonly OnlineDeviceType mDeviceType;
    private readonly OnlineDeviceProductCode mProductCode;
    /// <summary>
    /// Stored as passed; the constructor does not check it for null.
    /// </summary>
    private readonly string mDisplayName;
    private readonly Guid mOwnerId;

    public OnlineDeviceInfo(Guid id, OnlineDeviceType deviceType, OnlineDeviceProductCode productCode, string displayName, Guid ownerId)
    {
        mId = id;
        mDeviceType = deviceType;
        mProductCode = productCode;
        mDisplayName = displayName;
        mOwnerId = ownerId;
    }

    public Guid Id
    {
        get => mId;

        // Each init accessor lets an object initializer replace the value the constructor set,
        // after which the field stays fixed.
        init => mId = value;
    }

    public OnlineDeviceType DeviceType
    {
        get => mDeviceType;

        init => mDeviceType = value;
    }

    public OnlineDeviceProductCode ProductCode
    {
        get => mProductCode;

        init => mProductCode = value;
    }

    public string DisplayName
    {
        get => mDisplayName;

        init => mDisplayName = value;
    }

    public Guid OwnerId
    {
        get => mOwnerId;

        init => mOwnerId = value;
    }
}
