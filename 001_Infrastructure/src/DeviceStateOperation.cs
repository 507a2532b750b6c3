/// <summary>
/// Validates the device against the cached settings and reports the outcome.
/// </summary>
/// <param name="config">Device configuration to validate.</param>
/// <param name="lockSession">Session of the connected lock, whose type and serial are checked.</param>
/// <param name="events">Event source notified of the outcome.</param>
internal sealed class DeviceStateOperation(
    LockRequest config,
    ILockDeviceSession lockSession,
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
        var deviceType = config.Kind;
        // A failed connected-type check rejects the device before the serial-number or device-type checks run.
        if (!lockSession.CanConnectDevice(lockSession.GetDeviceType()))
        {
            events.NotifyDisconnected();
            return false;
        }

        // A non-empty serial number value must equal the connected serial number exactly (ordinal string comparison); if it
        // matches, the device-type check is skipped.
        if (!string.IsNullOrEmpty(config.Reference))
        {
            if (config.Reference != lockSession.GetSessionId())
            {
                events.NotifyDisconnected();
                return false;
            }

            events.OnNetworkModuleReplaced(config);
            return true;
        }

        // Reached only when the serial number is null or empty; a rejection here raises
        // OnNetworkModuleTasksCompleted rather than NotifyDisconnected.
        if (!lockSession.IsDeviceTypeSupported(deviceType))
        {
            events.OnNetworkModuleTasksCompleted();
            return false;
        }

        events.OnNetworkModuleReplaced(config);
        return true;
    }
}
