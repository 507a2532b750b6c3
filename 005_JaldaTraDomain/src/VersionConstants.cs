namespace JaldaTra.Domain;

/// <summary>
///     Provides constant values representing minimum and allowed software versions for supported devices.
/// </summary>
/// <remarks>These constants are typically used to validate device compatibility or enforce version requirements
///     in client or server applications. All values are expressed as integer version numbers, with higher numbers
///     indicating newer software. The constants are intended for internal use and should be referenced when comparing
///     device firmware or software versions to ensure proper feature support.</remarks>
public static class VersionConstants
{
    /// <summary>
    ///     The minimum required software version for a KeyFob device.
    /// </summary>
    public const int MinimumKeyFobSoftwareVersion = 2150;

    /// <summary>
    ///     The minimum required software version for a Programming Key device.
    /// </summary>
    public const int MinimumProgrammingKeySoftwareVersion = 10060;

    /// <summary>
    ///     The minimum required software version for a K5 device.
    /// </summary>
    public const int MinimumK5KeySoftwareVersion = 257;

    /// <summary>
    ///     The old software version that is allowed for K5 devices.
    /// </summary>
    public const int AllowedK5OldSoftwareVersion = 217;
}
