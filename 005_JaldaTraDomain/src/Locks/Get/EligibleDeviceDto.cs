/*
 * Holds one device's data as a plain mutable object. Each property reads and writes its own
 * backing field with no checks. The string fields start empty and Premise starts null.
 */
using System;

namespace JaldaTra.Domain.Locks.Get;

using Shared.Locks;

public class EligibleDeviceDto
{
    private Guid _auditTrailId;
    private Guid _id;
    /// <summary>
    /// Starts empty so reads return no null unless a caller assigns one, since the setter does not
    /// reject null.
    /// </summary>
    private string _name = string.Empty;
    private string _placementCode = string.Empty;
    private DeviceType _type;
    /// <summary>
    /// Stays null until a premise is assigned.
    /// </summary>
    private PremiseDto? _premise;
    private string _productCode = string.Empty;

    private string _serialNumber = string.Empty;

    public Guid AuditTrailId
    {
        get { return _auditTrailId; }
        set { _auditTrailId = value; }
    }

    public Guid Id
    {
        get { return _id ; }
        set { _id = value ; }
    }

    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }

    public string PlacementCode
    {
        get { return _placementCode; }
        set { _placementCode = value; }
    }

    /// <summary>
    /// Holds the enum's zero value until a caller assigns a type.
    /// </summary>
    public DeviceType Type
    {
        get { return _type ; }
        set { _type = value ; }
    }

    public PremiseDto? Premise
    {
        get { return _premise ; }
        set { _premise = value ; }
    }

    public string ProductCode
    {
        get { return _productCode; }
        set { _productCode = value; }
    }

    public string SerialNumber
    {
        get { return _serialNumber ; }
        set { _serialNumber = value ; }
    }
}
