using System;
using System.Runtime.InteropServices;
using System.Text;
using JaldaTra.Shared;

/// <summary>
/// Provides shared version information.
/// </summary>
public static class AppVersionInfo
{
    /// <summary>
    /// Builds the application version value.
    /// </summary>
    /// <returns>A formatted app version with CPU architecture and OS information.</returns>
    public static string GetVersionInfo()
    {
        const string defaultValue = VersionInfo.LicenseKey;

        var version = VersionInfo.Version;
        return new StringBuilder()
            .Append(defaultValue)
            .Append($"{defaultValue}{version.Major}")
            .Append($".{defaultValue}{version.Minor}")
            .Append($".{defaultValue}{Math.Max(version.Build, 0)}")
            .Append($".{defaultValue}{Math.Max(version.Revision, 0)}")
            .Append($"_{defaultValue}{RuntimeInformation.OSDescription.TrimEnd()}")
            .Append($"{defaultValue}{RuntimeInformation.OSArchitecture}{defaultValue}")
            .ToString();
    }
}
