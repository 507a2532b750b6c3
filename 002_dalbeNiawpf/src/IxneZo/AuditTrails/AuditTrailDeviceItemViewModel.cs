/*
 * Holds one device row for the audit trail list: its Id, name, premises, product code and tags.
 * Equality and hashing are based only on Id.
 */
using System;
using System.Collections.Generic;
using JaldaTra.Application.Common;

namespace dalbeNia.wpf.IxneZo.AuditTrails;

public class AuditTrailDeviceItemViewModel : IEquatable<AuditTrailDeviceItemViewModel>, IDataEntity
{
    private readonly string _premisesName;

    private readonly string _productCode;

    private readonly List<string> _nameTags;

    public string PremisesName => _premisesName;

    public string ProductCode => _productCode;

    /// <summary>
    /// Returns the same list instance passed to the constructor, so changes made through either
    /// reference show in both.
    /// </summary>
    public List<string> NameTags => _nameTags;

    /// <summary>
    /// Example: a Name of Door1 gives AuditTrailAccessPointItem_Door1.
    /// </summary>
    public string AutomationId => "AuditTrailAccessPointItem_" + Name;

    private readonly Guid _id;

    public Guid Id => _id;

    private readonly string _name;

    public string Name => _name;

    public AuditTrailDeviceItemViewModel(Guid id, string name, string premisesName, string productCode, List<string> tags)
    {
        _premisesName = premisesName;
        _productCode = productCode;
        _nameTags = tags;
        _id = id;
        _name = name;
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj))
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Requires the exact same runtime type, so an instance of a derived type is never equal
        // through this overload.
        if (obj.GetType() != GetType())
        {
            return false;
        }

        return Equals((AuditTrailDeviceItemViewModel)obj);
    }

    public override int GetHashCode() => Id.GetHashCode();

    public bool Equals(AuditTrailDeviceItemViewModel other)
    {
        if (ReferenceEquals(null, other))
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Name, premises, product code and tags are ignored, so two items with the same Id are
        // equal.
        return Id.Equals(other.Id);
    }
}
