using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using JaldaTra.Application.Roles;
using JaldaTra.Shared.Roles;

namespace dalbeNia.wpf.IxneZo.Users;

/// <summary>
/// Two items are equal when their RoleId matches, whatever their header, name or locks.
/// SelectedKeyItems.Contains relies on this to spot an item that is already on the key.
/// </summary>
public sealed class KeySourceItem : IEquatable<KeySourceItem>
{
    public KeySourceItem(
        Guid roleId,
        string header,
        string name,
        KeySourceItemType type,
        List<string> locks,
        RoleType roleType,
        string sharedBy = "",
        List<ValidityPeriod>? validityPeriods = null)
    {
        RoleId = roleId;
        Header = header;
        Name = name;
        Type = type;
        Locks = locks;
        RoleType = roleType;
        SharedBy = sharedBy;
        // A null argument becomes an empty list, so callers can enumerate ValidityPeriods without
        // a null check.
        ValidityPeriods = validityPeriods ?? new List<ValidityPeriod>();
    }

    /// <summary>
    /// Gets a value indicating whether this item can be moved between nodes.
    /// Shared roles cannot be moved.
    /// </summary>
    public bool CanBeMoved => Type != KeySourceItemType.SharedRole;

    /// <summary>
    /// Gets the full name of the user who shared this key (for shared roles).
    /// </summary>
    public string SharedBy { get; }
    public Guid RoleId { get; }
    public string Header { get; }
    public string Name { get; }
    public RoleType RoleType { get; }
    public List<string> Locks { get; }
    public KeySourceItemType Type { get; }

    /// <summary>
    /// Gets the list of validity periods for this access (for shared roles).
    /// </summary>
    public List<ValidityPeriod> ValidityPeriods { get; }

    /// <summary>
    /// Whether the item's role is ticked among the key sources; the keys page clears it when the
    /// role is deselected and sets it when a phone key takes the role.
    /// </summary>
    public bool IsSelected { get; set; }

    /// <summary>
    /// Built from Header and Name, for example "Staff" and "Door" give "Staff_Door_Button". Two
    /// items sharing both values get the same id.
    /// </summary>
    public string AutomationIdForButton => Header + "_" + Name + "_Button";

    public string AutomationId => Header + "_" + Name + "_ListViewItem";

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return Equals(obj as KeySourceItem);
    }

    /// <summary>
    /// Hashes RoleId only, which keeps it consistent with Equals.
    /// </summary>
    public override int GetHashCode()
    {
        return RoleId.GetHashCode();
    }

    public bool Equals(KeySourceItem? other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        if (other is null)
        {
            return false;
        }

        return RoleId.Equals(other.RoleId);
    }
}
