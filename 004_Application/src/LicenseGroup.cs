/// <summary>
/// Group of license items
/// </summary>
public class LicenseGroup(Guid id, string name, LicenseKind kind, List<LicenseItem> items)
{
    /// <summary>
    /// Gets the value for id
    /// </summary>
    public Guid Id { get; } = id;

    /// <summary>
    /// Gets the value for name
    /// </summary>
    public string Name { get; } = name;

    /// <summary>
    /// Gets the value for kind
    /// </summary>
    public LicenseKind Kind { get; } = kind;

    /// <summary>
    /// Gets the value for items
    /// </summary>
    public List<LicenseItem> Items { get; } = items;
}

/// <summary>
/// Item of a license group
/// </summary>
public class LicenseItem(string label, int minimum, int maximum)
{
    /// <summary>
    /// Gets the value for label
    /// </summary>
    public string Label { get; } = label;

    /// <summary>
    /// Gets the value for minimum
    /// </summary>
    public int Minimum { get; } = minimum;

    /// <summary>
    /// Gets the value for maximum
    /// </summary>
    public int Maximum { get; } = maximum;
}
