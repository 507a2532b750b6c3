/// <summary>
/// Holds a lock's code, label, description and reference, set once by the constructor and read-only
/// afterwards, with no validation of the strings.
/// </summary>
public class LockReferenceInfo
{
    public LockReferenceInfo(string code, string label, string description, string reference)
    {
        Code = code;
        Label = label;
        Description = description;
        Reference = reference;
    }

    public string Code { get; }

    public string Label { get; }

    public string Description { get; }

    public string Reference { get; }
}
