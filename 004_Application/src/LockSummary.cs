using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using System.Runtime.CompilerServices;
using System.Text;

/// <summary>
/// Represents a Lock in the system.
/// </summary>
public partial class LockSummary : IIdentifiedItem
{
    private Guid id;
    private string name;
    private string placementCode;
    private Guid premiseId;
    private string? serialNumber;

    [NonSerialized]
    internal string? cachedDisplayName;

    /// <summary>
    /// Initializes a new instance of the <see cref="LockSummary"/> class with the specified properties.
    /// </summary>
    public LockSummary(Guid id, string name, string placementCode, Guid premiseId, string? serialNumber)
    {
        this.id = id;
        this.name = name;
        this.placementCode = placementCode;
        this.premiseId = premiseId;
        this.serialNumber = serialNumber;
    }

    /// <summary>
    /// Gets the identifier of the Lock.
    /// </summary>
    public Guid Id
    {
        get { return id; }
    }

    /// <summary>
    /// Sets the identifier of the Lock.
    /// </summary>
    public void SetId(Guid value)
    {
        // Id, name, placement code, premise and serial number all feed Equals and GetHashCode.
        // Changing any of them while the Lock is a key in a hash-based collection leaves it
        // unreachable there.
        id = value;
    }

    /// <summary>
    /// Gets the name of the Lock.
    /// </summary>
    public string Name
    {
        get { return name; }
    }

    /// <summary>
    /// Sets the name of the Lock.
    /// </summary>
    public void SetName(string value)
    {
        name = value;
    }

    /// <summary>
    /// Gets the placement code of the Lock.
    /// </summary>
    public string GetPlacementCode()
    {
        return placementCode;
    }

    /// <summary>
    /// Sets the placement code of the Lock.
    /// </summary>
    public void SetPlacementCode(string value)
    {
        placementCode = value;
    }

    /// <summary>
    /// Gets the identifier of the premise the Lock belongs to.
    /// </summary>
    public Guid GetPremiseId()
    {
        return premiseId;
    }

    /// <summary>
    /// Sets the identifier of the premise the Lock belongs to.
    /// </summary>
    public void SetPremiseId(Guid value)
    {
        premiseId = value;
    }

    /// <summary>
    /// Gets the serial number of the Lock.
    /// </summary>
    public string? GetSerialNumber()
    {
        return serialNumber;
    }

    /// <summary>
    /// Sets the serial number of the Lock.
    /// </summary>
    public void SetSerialNumber(string? value)
    {
        serialNumber = value;
    }

    /// <summary>
    /// Gets the display name of the Lock built from its placement code and name.
    /// </summary>
    public string GetDisplayName()
    {
        // This is rebuilt on every call from the current placement code and name, so setter
        // changes show up at once.
        return LockNameMapper.MapPlacementCodeAndNameToString(GetPlacementCode(), Name);
    }

    /// <summary>
    /// Returns a string representation of this Lock including the display name.
    /// </summary>
    /// <returns>A string representation of this Lock.</returns>
    public override string ToString()
    {
        StringBuilder builder;

        builder = new StringBuilder();
        builder.Append("Lock");
        builder.Append(" { ");

        // A true result adds the space before the closing brace, giving "Lock { Id = ...,
        // DisplayName = ... }". A false result gives "Lock { }".
        if (AppendFields(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');

        return builder.ToString();
    }

    /// <summary>
    /// Appends the properties of the Lock to the provided StringBuilder.
    /// </summary>
    /// <param name="builder">The StringBuilder to append the properties to.</param>
    /// <returns><c>true</c> if any properties were appended; otherwise, <c>false</c>.</returns>
    protected virtual bool AppendFields(StringBuilder builder)
    {
        // Throws InsufficientExecutionStackException instead of letting deep recursion through an
        // overriding AppendFields end the process with a stack overflow.
        RuntimeHelpers.EnsureSufficientExecutionStack();

        builder.Append(nameof(Id));
        builder.Append(" = ");
        builder.Append(Id.ToString());

        builder.Append(", ");
        builder.Append(nameof(Name));
        builder.Append(" = ");
        builder.Append(Name);

        builder.Append(", ");
        // These labels are literals because the values come from methods, and nameof would yield
        // the method names.
        builder.Append("PlacementCode");
        builder.Append(" = ");
        builder.Append(GetPlacementCode());

        builder.Append(", ");
        builder.Append("PremiseId");
        builder.Append(" = ");
        builder.Append(GetPremiseId().ToString());

        builder.Append(", ");
        builder.Append("SerialNumber");
        builder.Append(" = ");
        // A null serial number appends nothing, so the text reads "SerialNumber = , DisplayName =
        // ...".
        builder.Append(GetSerialNumber());

        builder.Append(", ");
        builder.Append("DisplayName");
        builder.Append(" = ");
        builder.Append(GetDisplayName());

        return true;
    }
}
