namespace JaldaTra.Domain;

/// <summary>
///     Provides constant values for device related configurations and calculations.
/// </summary>
/// <remarks>This class contains fixed values used to control relay timing and to identify supported device
///     options. All members are constants and intended for direct use in application logic or configuration checks.
///     Consult these values when integrating with devices or validating device options to ensure compatibility and
///     correct behavior.</remarks>
public static class DeviceConstants
{
    /// <summary>
    ///     Constant value representing the duration of a relay control operation measured in seconds.
    /// </summary>
    public const int RelayControlDurationInSeconds = 8;

    /// <summary>
    ///     The default number of seconds from midnight to begin an update window.
    ///     Accepted range 0 (midnight) to 86400 (a day in seconds. End of day)
    /// </summary>
    public const int DefaultUpdateTimeFromMidnightInSeconds = 7200; // 120 minutes

    /// <summary>
    ///     The default number of seconds that a device can attempt to update (from
    ///     <see cref="DefaultUpdateTimeFromMidnightInSeconds" />).
    ///     Accepted range 0 (no window, update immediately) to 86400 (window is 24 hours long)
    /// </summary>
    public const int DefaultUpdateWindowLengthInSeconds = 10800; // 180 minutes

    /// <summary>
    ///     Must contain this value to be valid
    /// </summary>
    public const string S50OptionsMustContain = "C50Type1";

    /// <summary>
    ///     Must contain this value to be valid
    /// </summary>
    public const string MaximusOptionsMustContain = "Maximus";

    /// <summary>
    ///     Must contain this value to be valid
    /// </summary>
    public const string HybridOptionsMustContain = "Hybrid";
}
