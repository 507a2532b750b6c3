using JaldaTra.Shared;
using JaldaTra.Shared.Locks; 

/// <summary>
/// Represents a Lock in the system.
/// </summary>
public partial class LockSummary
{
    /// <summary>
    /// Creates a copy of the current instance of the <see cref="LockSummary"/> class.
    /// </summary>
    /// <returns>A new instance of the <see cref="LockSummary"/> class that is a copy of the current instance.</returns>
    public virtual LockSummary Clone()
    {
        // Without an override in a derived type, the copy is a plain LockSummary rather than the derived
        // type.
        return new LockSummary(this);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="LockSummary"/> class with the properties of another instance.
    /// </summary>
    protected LockSummary(LockSummary original)
    {
        // Copies references, so the strings are shared. cachedDisplayName is not copied and stays
        // null on the copy.
        this.id = original.id;
        this.name = original.name;
        this.placementCode = original.placementCode;
        this.premiseId = original.premiseId;
        this.serialNumber = original.serialNumber;
    }

    /// <summary>
    /// Deconstructs the Lock into its individual components.
    /// </summary>
    public void Deconstruct(out Guid id, out string name, out string placementCode, out Guid premiseId, out string? serialNumber)
    {
        // The order matches the public constructor's parameters.
        id = this.Id;
        name = this.Name;
        placementCode = this.GetPlacementCode();
        premiseId = this.GetPremiseId();
        serialNumber = this.GetSerialNumber();
    }
}
