/*
 * Has the same two-flag shape as the SMS settings: the constructor sets both flags, and init
 * accessors can replace them during object initialization.
 */
namespace JaldaTra.Domain.Identity;

public class MfaSoftwareTokenConfiguration
{
    private readonly bool _enabled;

    private readonly bool _preferred;

    public bool Enabled
    {
        get => _enabled;
        init => _enabled = value;
    }

    public bool Preferred
    {
        get => _preferred;
        init => _preferred = value;
    }

    /// <summary>
    /// For example, new MfaSoftwareTokenConfiguration(true, false) { Preferred = true } ends with
    /// both flags true, because the initializer runs after this constructor.
    /// </summary>
    public MfaSoftwareTokenConfiguration(bool enabled, bool preferred)
    {
        _enabled = enabled;
        _preferred = preferred;
    }
}
