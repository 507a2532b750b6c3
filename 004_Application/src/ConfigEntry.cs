/// <summary>
/// Holds a labelled text value with a flag marking it active.
/// </summary>
public class ConfigEntry
{
    public string? Label { get; set; }

    public string? Value { get; set; }

    public bool IsActive { get; set; }
}
