/*
 * Holds two flags, enabled and preferred, that are fixed at construction; nothing here requires
 * preferred to imply enabled.
 */
namespace JaldaTra.Domain.Identity;

public class MfaEmailConfiguration
{
    private readonly bool _enabled;

    private readonly bool _preferred;

    public bool Enabled => _enabled;

    public bool Preferred => _preferred;

    public MfaEmailConfiguration(bool enabled, bool preferred)
    {
        _enabled = enabled;
        _preferred = preferred;
    }
}
