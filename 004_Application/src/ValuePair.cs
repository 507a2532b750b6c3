/// <summary>
/// Mutable pair of two strings that callers can reassign after construction.
/// </summary>
public sealed class ValuePair
{
    public ValuePair(string primary, string secondary)
    {
        Primary = primary;
        Secondary = secondary;
    }

    public string Primary { get; set; }

    public string Secondary { get; set; }
}
