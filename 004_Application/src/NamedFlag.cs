/// <summary>
/// Read-only pairing of an enabled state with a possibly null name.
/// </summary>
public class NamedFlag(bool isEnabled, string? name)
{
    private readonly bool _isEnabled = isEnabled;
    private readonly string? _name = name;

    public bool IsEnabled => _isEnabled;

    public string? Name => _name;
}
