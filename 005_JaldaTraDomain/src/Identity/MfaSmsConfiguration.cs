/*
 * Holds enabled and preferred flags like the email settings, but its init accessors also let an
 * object initializer override the constructor's values.
 */
namespace JaldaTra.Domain.Identity;

public class MfaSmsConfiguration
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

    public MfaSmsConfiguration(bool enabled, bool preferred)
    {
        _enabled = enabled;
        _preferred = preferred;
    }
}
