/*
 * Event data that carries a lock's connection parameters, the device state and the connection
 * handle, each of which any holder can read or replace through public properties.
 */
using JaldaTra.Application.Locks;
using JaldaTra.Shared;

using System;
using System.Security.Cryptography;

public sealed class DeviceLockEventArgs : EventArgs
{
    private DeviceState device;

    private LockConnectionParameters connectionParameters;

    private ConnectionState lockHandle;

    [NonSerialized]
    internal string Description;

    /// <summary>
    /// Only the connection parameters are set here, so Device and LockHandle keep their default
    /// values until a caller assigns them.
    /// </summary>
    public DeviceLockEventArgs(LockConnectionParameters connectionParameters)
    {
        this.ConnectionParameters = connectionParameters;
    }

    public DeviceState Device
    {
        get { return this.device; }
        set { this.device = value; }
    }

    public LockConnectionParameters ConnectionParameters
    {
        get { return this.connectionParameters; }
        set { this.connectionParameters = value; }
    }

    public ConnectionState LockHandle
    {
        get { return this.lockHandle; }
        set { this.lockHandle = value; }
    }
}
