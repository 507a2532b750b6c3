/// <summary>
/// Holds a pair of text labels.
/// </summary>
/// <param name="primary">The primary label.</param>
/// <param name="secondary">The secondary label.</param>
public class LabelPair(string primary, string secondary)
{
    /// <summary>
    /// Both labels are fixed at construction; no setter exists, so a pair never changes once built.
    /// </summary>
    private readonly string _primary = primary;
    private readonly string _secondary = secondary;

    /// <summary>
    /// The primary label.
    /// </summary>
    public string GetPrimary() => _primary;

    /// <summary>
    /// The secondary label.
    /// </summary>
    public string GetSecondary() => _secondary;
}
