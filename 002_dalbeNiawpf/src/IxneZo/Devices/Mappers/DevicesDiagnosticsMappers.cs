/*
 * Turns a device's diagnostics state into UI text: menu item states, confirmation dialog data,
 * action result messages and time-left headers. Work runs in two steps: ToMenuStateResult or
 * ToConfirmationResult reduce an OnlineDevice to an intermediate result, and ToMenuItemState or
 * ToConfirmationData turn that result into strings from DevicesStrings. Time left comes from the
 * link's StatusChangedAt in local time plus ActiveDurationMinutes, measured against DateTime.Now,
 * so output depends on the clock at the moment of the call. The class keeps no state between
 * calls.
 */
using System;
using JaldaTra.Application.OnlineDevices.Diagnostics;
using JaldaTra.Shared.NetworkModules;
using JaldaTra.Shared.OnlineDevices;
using dalbeNia.wpf.IxneZo.Devices.Diagnostics;
using dalbeNia.wpf.IxneZo.OnlineDevices.OnlineModuleProperties;

namespace dalbeNia.wpf.IxneZo.Devices.Mappers;


public static class DevicesDiagnosticsMappers
{
    /// <summary>
    /// Runs both steps in one call, so a NotApplicable device or an unhandled state gives null.
    /// </summary>
    public static MenuItemState? ToMenuItemState(OnlineDevice device)
        => ToMenuItemState(ToMenuStateResult(device));

    public static MenuItemState? ToMenuItemState(DiagnosticsMenuStateResult? result)
    {
        if (result is null)
            return null;

        var licenseState = result.State;

        switch (licenseState)
        {
            case DiagnosticsState.Active:
                // The null-forgiving Value throws if TimeLeft is missing, so any producer of an
                // Active result must fill it, as ToMenuStateResult does through
                // GetDiagnosticsTimeLeft.
                var timeLeft = result.TimeLeft!.Value;
                return FormatActiveMenuItemState(timeLeft);

            case DiagnosticsState.Inactive:
                return new MenuItemState(true, true, DevicesStrings.DiagnosticsLogs);

            // Both pending states pass false as the second flag, unlike Inactive and a running
            // Active state; the text shows the time the request was made.
            case DiagnosticsState.PendingDeactivation:
                return new MenuItemState(true, false, string.Format(DevicesStrings.AbortDiagnosticsLogsRequestedAt, result.RequestedAt));

            case DiagnosticsState.PendingActivation:
                return new MenuItemState(true, false, string.Format(DevicesStrings.DiagnosticsLogsRequestedAt, result.RequestedAt));
        }

        // Any other state, such as NotApplicable, gives no menu item.
        return null;
    }

    public static DiagnosticsConfirmationData? ToConfirmationData(OnlineDevice device)
        => ToConfirmationData(ToConfirmationResult(device));

    /// <summary>
    /// Only Active and Inactive produce dialog data; both pending states fall through to null.
    /// </summary>
    public static DiagnosticsConfirmationData? ToConfirmationData(DiagnosticsConfirmationResult? result)
    {
        if (result is null)
            return null;

        var licenseState = result.State;

        switch (licenseState)
        {
            case DiagnosticsState.Active:
                return BuildActiveConfirmationData(result);

            case DiagnosticsState.Inactive:
            {
                var header = DevicesStrings.RequestDiagnosticsLogs + '?';

                // Any device type other than NetworkModule gets the online-module wording.
                var message = result.DeviceType == OnlineDeviceType.NetworkModule ? string.Format(DevicesStrings.RequestDiagnosticsLogsForNetworkModule, result.DeviceName) : string.Format(DevicesStrings.RequestDiagnosticsLogsForOnlineModule, result.DeviceName);

                return new(header, message);
            }
        }

        return null;
    }

    /// <summary>
    /// Activate and Deactivate each pick between a failure text and a sent text, split by device
    /// type; any other action returns an empty string, not null.
    /// </summary>
    public static string? ToActionMessage(DiagnosticsActionResult result)
    {
        var action = result.Action;
        var isFailure = result.IsError;
        var deviceType = result.DeviceType;

        switch (action)
        {
            case DiagnosticsAction.Activate:
                if (isFailure)
                    return deviceType == OnlineDeviceType.NetworkModule ? string.Format(DevicesStrings.UnableToRequestDiagnosticsLogsForNetworkModule, result.DeviceName) : string.Format(DevicesStrings.UnableToRequestDiagnosticsLogsForOnlineModule, result.DeviceName);

                var sentForNetworkModule = deviceType == OnlineDeviceType.NetworkModule;
                return sentForNetworkModule ? string.Format(DevicesStrings.RequestDiagnosticsLogsForNetworkModuleSent, result.DeviceName) : string.Format(DevicesStrings.RequestDiagnosticsLogsForOnlineModuleSent, result.DeviceName);

            case DiagnosticsAction.Deactivate:
                if (isFailure)
                    return deviceType == OnlineDeviceType.NetworkModule ? string.Format(DevicesStrings.UnableToAbortDiagnosticsLogsForNetworkModule, result.DeviceName) : string.Format(DevicesStrings.UnableToAbortDiagnosticsLogsForOnlineModule, result.DeviceName);

                sentForNetworkModule = deviceType == OnlineDeviceType.NetworkModule;
                return sentForNetworkModule ? string.Format(DevicesStrings.RequestDiagnosticsLogCollectionAborForNetworkModuletSent, result.DeviceName) : string.Format(DevicesStrings.RequestDiagnosticsLogCollectionAbortForOnlineModuleSent, result.DeviceName);

            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Buckets the time left. Under a minute shows the seconds component, under an hour shows whole
    /// minutes, truncated (90 seconds gives 1). From an hour up it shows total hours plus the
    /// two-digit minute component (1h 5m 30s gives "1" and "05"). Zero or negative gives null.
    /// </summary>
    public static string? FormatTimeLeftHeader(TimeSpan timeLeft)
    {
        switch (timeLeft)
        {
            case var _ when timeLeft > TimeSpan.Zero && timeLeft < TimeSpan.FromMinutes(1):
                // Fractions are dropped, so 0.5 seconds left shows "0".
                return string.Format(DevicesStrings.AbortDiagnosticsLogsTimeLeftSeconds, $"{timeLeft.Seconds}");

            case var _ when timeLeft >= TimeSpan.FromMinutes(1) && timeLeft < TimeSpan.FromHours(1):
                return string.Format(DevicesStrings.AbortDiagnosticsLogsTimeLeftMinutes, $"{(int)timeLeft.TotalMinutes}");

            case var _ when timeLeft >= TimeSpan.FromHours(1):
                return string.Format(DevicesStrings.AbortDiagnosticsLogsTimeLeft, $"{(int)timeLeft.TotalHours}", $"{timeLeft.Minutes:D2}");

            default:
                return null;
        }
    }

    /// <summary>
    /// An expired timer (zero time left) gets no header, so the item falls back to an end-requested
    /// text with the second flag false.
    /// </summary>
    private static MenuItemState FormatActiveMenuItemState(TimeSpan timeLeft)
    {
        var header = FormatTimeLeftHeader(timeLeft);

        if (header is not null)
            return new(true, true, header);

        var submitTime = DateTime.Now;
        // Uses the current local clock, not the link's status timestamp.
        var timeStr = $"{submitTime.Hour:D2}:{submitTime.Minute:D2}";

        return new(true, false, string.Format(DevicesStrings.EndDiagnosticsLogsRequestedAt, timeStr));
    }

    private static DiagnosticsConfirmationData BuildActiveConfirmationData(DiagnosticsConfirmationResult result)
    {
        var message = FormatActiveConfirmationText(result.DeviceType, result.DeviceName, result.TimeLeft!.Value);

        return new(DevicesStrings.RequestLogCollectionAbort + '?', message);
    }

    /// <summary>
    /// Negative time is clamped to zero. Under an hour, minutes are rounded up with a floor of 1:
    /// zero gives "01", and 59m30s gives "60". Otherwise total hours are truncated and padded to
    /// two digits, with the minute component beside them: 2h 5m 40s gives "02" and "05".
    /// </summary>
    public static string FormatActiveConfirmationText(OnlineDeviceType deviceType, string deviceName, TimeSpan timeLeft)
    {
        if (timeLeft <= TimeSpan.Zero)
            timeLeft = TimeSpan.Zero;

        string formatted;

        switch (timeLeft)
        {
            case var _ when timeLeft.TotalHours < 1:
                formatted = string.Format(DevicesStrings.Minutes, $"{Math.Max(1, (int)Math.Ceiling(timeLeft.TotalMinutes)):D2}");
                break;

            default:
                formatted = string.Format(DevicesStrings.HoursAndMinutes, $"{(int)timeLeft.TotalHours:D2}", $"{timeLeft.Minutes:D2}");
                break;
        }

        var sentForNetworkModule = deviceType == OnlineDeviceType.NetworkModule;
        var message = sentForNetworkModule ? string.Format(DevicesStrings.AbortDiagnosticsLogsForNetworkModule, deviceName, formatted) : string.Format(DevicesStrings.AbortDiagnosticsLogsForOnlineModule, deviceName, formatted);

        return message;
    }

    /// <summary>
    /// NotApplicable gives null, and Inactive returns before device.Link is read. Pending states
    /// carry the link's status change time as a local short time string, and Active carries the
    /// computed time left.
    /// </summary>
    public static DiagnosticsMenuStateResult? ToMenuStateResult(OnlineDevice device)
    {
        if (device.Diagnostics == DiagnosticsState.NotApplicable)
            return null;

        if (device.Diagnostics == DiagnosticsState.Inactive)
            return new(DiagnosticsState.Inactive, default(TimeSpan?), null);

        // This runs before the switch, so every remaining state reads device.Link, including
        // states the switch then maps to null.
        var localSubmitTime = device.Link.StatusChangedAt.ToLocalTime();

        var requestedAt = localSubmitTime.ToShortTimeString();

        var licenseState = device.Diagnostics;

        switch (licenseState)
        {
            case DiagnosticsState.PendingActivation:
                return new(DiagnosticsState.PendingActivation, default(TimeSpan?), requestedAt);

            case DiagnosticsState.Active:
                return new(DiagnosticsState.Active, GetDiagnosticsTimeLeft(device), null);

            case DiagnosticsState.PendingDeactivation:
                return new(DiagnosticsState.PendingDeactivation, default(TimeSpan?), requestedAt);

            default:
                return null;
        }
    }

    /// <summary>
    /// Only Inactive and Active give a result, and TimeLeft stays null for Inactive.
    /// </summary>
    public static DiagnosticsConfirmationResult? ToConfirmationResult(OnlineDevice device)
    {
        var licenseState = device.Diagnostics;

        switch (licenseState)
        {
            case DiagnosticsState.Inactive:
                return new(DiagnosticsState.Inactive, device.DeviceType, device.Name, default(TimeSpan?));

            case DiagnosticsState.Active:
                return new DiagnosticsConfirmationResult(DiagnosticsState.Active, device.DeviceType, device.Name, GetDiagnosticsTimeLeft(device));

            default:
                return null;
        }
    }

    /// <summary>
    /// Reads the Hours and Minutes components, not totals, so whole days are dropped: 1 day 2 hours
    /// reads as 2 hours. For example, 2h 1m picks HoursAndMinute, 1h 0m picks Hour, and 0h 0m 45s
    /// picks LessThanOneMinute with 45.
    /// </summary>
    public static string FormatDiagnosticModeInfoHeader(TimeSpan timeLeft)
        => timeLeft.Hours switch
        {
            > 1 when timeLeft.Minutes > 1 => string.Format(OnlineModulesStrings.DiagnosticModeInfoHeader_HoursAndMinutes, timeLeft.Hours, timeLeft.Minutes),
            > 1 when timeLeft.Minutes == 1 => string.Format(OnlineModulesStrings.DiagnosticModeInfoHeader_HoursAndMinute, timeLeft.Hours),
            > 1 => string.Format(OnlineModulesStrings.DiagnosticModeInfoHeader_Hours, timeLeft.Hours),
            1 when timeLeft.Minutes > 1 => string.Format(OnlineModulesStrings.DiagnosticModeInfoHeader_HourAndMinutes, timeLeft.Minutes),
            1 when timeLeft.Minutes == 1 => OnlineModulesStrings.DiagnosticModeInfoHeader_HourAndMinute,
            1 => OnlineModulesStrings.DiagnosticModeInfoHeader_Hour,

            _ when timeLeft.Minutes > 1 => string.Format(OnlineModulesStrings.DiagnosticModeInfoHeader_Minutes, timeLeft.Minutes),
            _ when timeLeft.Minutes == 1 => OnlineModulesStrings.DiagnosticModeInfoHeader_Minute,
            _ => string.Format(OnlineModulesStrings.DiagnosticModeInfoHeader_LessThanOneMinute, timeLeft.Seconds)
        };

    /// <summary>
    /// A public wrapper over the private calculation, so callers outside the class get the same
    /// clamped value.
    /// </summary>
    public static TimeSpan GetTimeLeft(OnlineDevice device)
        => GetDiagnosticsTimeLeft(device);

    private static TimeSpan GetDiagnosticsTimeLeft(OnlineDevice device)
    {
        var timeNow = DateTime.Now;
        var localSubmitTime = device.Link.StatusChangedAt.ToLocalTime();

        // The end time is the local status change time plus the active duration. For example, a
        // change at 10:00 with 30 minutes ends at 10:30; at 10:12 this returns 18 minutes, and
        // after 10:30 it returns zero.
        var sentTime = localSubmitTime.AddMinutes(device.Link.ActiveDurationMinutes);

        if (sentTime < timeNow)
            return TimeSpan.Zero;

        return sentTime - timeNow;
    }

}
