/*
 * Holds an online device's identity, address, session, location, type, product code, status and
 * last-seen time in read-only properties, alongside a replaceable diagnostics request and state.
 */
using System;
using JaldaTra.Shared.NetworkModules;
using JaldaTra.Shared.OnlineDevices;

public class OnlineDevice
{
    /// <summary>
    /// The constructor never sets this label, so it stays null until code in the same assembly
    /// assigns it; serializers that honor the attribute skip it.
    /// </summary>
    [NonSerialized]
    internal string displayLabel;

    /// <summary>
    /// Copies every argument straight into its property without null checks or validation.
    /// </summary>
    public OnlineDevice(
        Guid id,
        string name,
        string address,
        Guid sessionId,
        string location,
        OnlineDeviceType deviceType,
        OnlineDeviceProductCode productCode,
        OnlineDeviceStatus status,
        DateTime? lastSeen,
        DiagnosticsRequest link,
        DiagnosticsState diagnostics)
    {
        Id = id;
        Name = name;
        Address = address;
        SessionId = sessionId;
        Location = location;
        DeviceType = deviceType;
        ProductCode = productCode;
        LastSeen = lastSeen;
        Status = status;
        Link = link;
        Diagnostics = diagnostics;
    }

    public Guid Id { get; }

    public string Name { get; }

    public string Address { get; }

    public Guid SessionId { get; }

    public string Location { get; }

    public OnlineDeviceStatus Status { get; }

    public OnlineDeviceType DeviceType { get; }

    public OnlineDeviceProductCode ProductCode { get; }

    public DateTime? LastSeen { get; }

    /// <summary>
    /// Link and Diagnostics are the only settable properties, so they can be replaced after
    /// construction while the other values stay fixed.
    /// </summary>
    public DiagnosticsRequest Link { get; set; }

    public DiagnosticsState Diagnostics { get; set; }
}
