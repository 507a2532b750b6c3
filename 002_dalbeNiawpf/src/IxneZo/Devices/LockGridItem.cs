/*
 * Describes one lock as a row of plain values: two Guid keys, text fields, a LockType with its tag
 * list, a nullable blocklist flag and a tag list. Every property has a private backing field, and
 * its setter writes only when the new value differs. Strings start as string.Empty and lists start
 * empty, so reads never return null unless a caller assigns null. Ten properties carry a
 * DisplayAttribute whose Order runs from 0 to 9 and whose Name key is looked up in a resource
 * class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Tags;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;

namespace dalbeNia.wpf.IxneZo.Devices;

/// <summary>
/// No change notification is raised by these setters, so a value is only picked up when a consumer
/// reads the property.
/// </summary>
public class LockGridItem
{
    private Guid _lockId;

    /// <summary>
    /// LockId, DeviceId and Type have no DisplayAttribute, so they have no column order or
    /// localized name, unlike the ten ordered properties.
    /// </summary>
    public Guid LockId
    {
        get => _lockId;
        set
        {
            if (_lockId != value)
            {
                _lockId = value;
            }
        }
    }

    private Guid _deviceId;

    public Guid DeviceId
    {
        get => _deviceId;
        set
        {
            if (_deviceId != value)
            {
                _deviceId = value;
            }
        }
    }

    private string _placementCode = string.Empty;

    /// <summary>
    /// Name is resolved through ResourceType, e.g. SharedStrings.PlacementCode, so the header
    /// follows the resource culture.
    /// </summary>
    [Display(Order = 0, Name = nameof(SharedStrings.PlacementCode), ResourceType = typeof(SharedStrings))]
    public string PlacementCode
    {
        get => _placementCode;
        set
        {
            if (_placementCode != value)
            {
                _placementCode = value;
            }
        }
    }

    private string _name = string.Empty;

    [Display(Order = 1, Name = nameof(SharedStrings.Name), ResourceType = typeof(SharedStrings))]
    public string Name
    {
        get => _name;
        set
        {
            if (_name != value)
            {
                _name = value;
            }
        }
    }

    private string _premise = string.Empty;

    [Display(Order = 2, Name = nameof(SharedStrings.Premises), ResourceType = typeof(SharedStrings))]
    public string Premise
    {
        get => _premise;
        set
        {
            if (_premise != value)
            {
                _premise = value;
            }
        }
    }

    private LockType _type;

    /// <summary>
    /// The raw enum is kept next to TypeTag, which holds the same type as tags for display at Order
    /// 3.
    /// </summary>
    public LockType Type
    {
        get => _type;
        set
        {
            if (_type != value)
            {
                _type = value;
            }
        }
    }

    private List<Tag> _typeTag = [];

    [Display(Order = 3, Name = nameof(SharedStrings.Type), ResourceType = typeof(SharedStrings))]
    public List<Tag> TypeTag
    {
        get => _typeTag;
        set
        {
            // For List<Tag> the != test compares references, so assigning a different list with
            // equal contents still replaces the field.
            if (_typeTag != value)
            {
                _typeTag = value;
            }
        }
    }

    private string _productCode = string.Empty;

    [Display(Order = 4, Name = nameof(SharedStrings.ProductCode), ResourceType = typeof(SharedStrings))]
    public string ProductCode
    {
        get => _productCode;
        set
        {
            if (_productCode != value)
            {
                _productCode = value;
            }
        }
    }

    private string _serialNumber = string.Empty;

    [Display(Order = 5, Name = nameof(SharedStrings.SerialNumber), ResourceType = typeof(SharedStrings))]
    public string SerialNumber
    {
        get => _serialNumber;
        set
        {
            if (_serialNumber != value)
            {
                _serialNumber = value;
            }
        }
    }

    private string _status = string.Empty;

    /// <summary>
    /// This label comes from CommonStrings while the others come from SharedStrings or
    /// DevicesStrings.
    /// </summary>
    [Display(Order = 6, Name = nameof(CommonStrings.Status), ResourceType = typeof(CommonStrings))]
    public string Status
    {
        get => _status;
        set
        {
            if (_status != value)
            {
                _status = value;
            }
        }
    }

    private string _softwareVersion = string.Empty;

    [Display(Order = 7, Name = nameof(SharedStrings.SoftwareVersion), ResourceType = typeof(SharedStrings))]
    public string SoftwareVersion
    {
        get => _softwareVersion;
        set
        {
            if (_softwareVersion != value)
            {
                _softwareVersion = value;
            }
        }
    }

    /// <summary>
    /// Three states: true, false, or null, which is also the default until a value is set.
    /// </summary>
    private bool? _blocklist;

    [Display(Order = 8, Name = nameof(DevicesStrings.BlocklistUpToDate), ResourceType = typeof(DevicesStrings))]
    public bool? Blocklist
    {
        get => _blocklist;
        set
        {
            if (_blocklist != value)
            {
                _blocklist = value;
            }
        }
    }

    private List<Tag> _tags = [];

    [Display(Order = 9, Name = nameof(SharedStrings.Tags), ResourceType = typeof(SharedStrings))]
    public List<Tag> Tags
    {
        get => _tags;
        set
        {
            if (_tags != value)
            {
                _tags = value;
            }
        }
    }
}
