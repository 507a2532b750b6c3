/*
 * Selectable network module item whose identity is its Guid alone. Equals and GetHashCode both use
 * only Id, so an edited Name never changes equality. ToString gives the display text.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;

namespace dalbeNia.wpf.IxneZo.Devices.Manage;

public partial class NetworkModuleSelectionViewModel(Guid id, string name, bool isNew) : ObservableObject, IEquatable<NetworkModuleSelectionViewModel>
{
    /// <summary>
    /// Nullable and settable after construction. While it is null, ToString shows DefaultName
    /// instead.
    /// </summary>
    [ObservableProperty] private string? _name = name!;

    [ObservableProperty]
    private string _defaultName = string.Empty;

    public Guid Id { get; } = id;

    public bool IsNew { get; } = isNew;

    public override string ToString()
    {
        return Name ?? DefaultName;
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj)) return true;
        if (obj is null) return false;
        // Requires the exact same runtime type, so an instance of a derived class never equals a
        // base instance with the same Id.
        if (obj.GetType() != GetType()) return false;
        return Equals((NetworkModuleSelectionViewModel)obj);
    }

    public override int GetHashCode()
    {
        // Hashes only Id to match Equals. Id is get-only, so the hash stays stable while the item
        // sits in a set or dictionary.
        return Id.GetHashCode();
    }

    public bool Equals(NetworkModuleSelectionViewModel? other)
    {
        if (ReferenceEquals(this, other)) return true;
        if (other is null) return false;
        // Two items with the same Guid but names "A" and "B" count as equal. Name and IsNew are
        // ignored.
        return Id.Equals(other.Id);
    }
}
