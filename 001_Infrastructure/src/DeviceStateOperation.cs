/// <summary>
/// Validates the device against the cached settings and reports the outcome.
/// </summary>
/// <param name="config">Device configuration to validate.</param>
/// <param name="cacheOptions">Cached settings used for validation.</param>
/// <param name="events">Event source notified of the outcome.</param>
internal sealed class DeviceStateOperation(
    LockRequest config,
    IDeviceSession2 cacheOptions,
    IClientEvents events)
    : IConnectionChecker
{
    /// <summary>
    /// Checks the device state.
    /// </summary>
    /// <param name="cancellationToken">Token used to stop execution.</param>
    /// <returns><see langword="true"/> when the device is accepted; otherwise <see langword="false"/>.</returns>
    public async Task<bool> CheckAsync(CancellationToken cancellationToken)
    {
        var deviceType = config.f();
        // A failed kf() check rejects the device before the c() or device-type checks run.
        if (!cacheOptions.kn(cacheOptions.kf()))
        {
            events.e1();
            return false;
        }

        // A non-empty c() value must equal kl() exactly (ordinal string comparison); if it
        // matches, the device-type check is skipped.
        if (!string.IsNullOrEmpty(config.c()))
        {
            if (config.c() != cacheOptions.kl())
            {
                events.e1();
                return false;
            }

            events.hh(config);
            return true;
        }

        // Reached only when c() is null or empty; a rejection here raises hi rather than e1.
        if (!cacheOptions.kj(deviceType))
        {
            events.hi();
            return false;
        }

        events.hh(config);
        return true;
    }
}
