using System;

namespace JaldaTra.Application.Programming;

/// <summary>
/// A lock the programming cannot handle: its firmware is older than the minimum it suggests, or its
/// type is not supported at all. Raised by the device layer through
/// IHardwareProgrammingEventNotifier.UnsupportedLockConnected.
/// </summary>
public class UnsupportedLockConnectedEventArgs(
    bool isLockVersionOutdated,
    bool isLockTypeNotSupported,
    string minimumSuggestedLockState,
    string lockVersion) : EventArgs
{
    public bool IsLockVersionOutdated() => isLockVersionOutdated;

    public bool IsLockTypeNotSupported() => isLockTypeNotSupported;

    public string GetMinimumSuggestedLockStateString() => minimumSuggestedLockState;

    public string GetLockVersion() => lockVersion;
}
