/// <summary>
/// Holds a label and its own copy of the scope strings. Clone passes the list back through the
/// constructor, which copies it again, so a clone never shares its list.
/// </summary>
public sealed class TagCollection : ICloneable
{
    private readonly ICollection<string> scopeList;
    private readonly string labelText;

    public TagCollection(IEnumerable<string> scopes, string label)
    {
        scopeList = new List<string>(scopes);
        labelText = label;
    }

    public ICollection<string> ScopeList => scopeList;

    public string LabelText => labelText;

    public object Clone()
    {
        return new TagCollection(scopeList, labelText);
    }
}
