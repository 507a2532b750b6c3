/*
 * Builds a slash-separated build identifier from VersionInfo's major.minor.build version and a
 * channel string that the flag provider switches between two values. Non-production builds also
 * append the build date, framework info and the lowercased server access key from configuration,
 * while production builds keep only version and channel.
 */
using Microsoft.Extensions.Configuration;
using JaldaTra.Shared;

/// <summary>
/// A type for retrieving a build identification
/// </summary>
internal class BuildInfoProvider : IBuildInfoProvider {
    private readonly IConfiguration _configuration;
    private readonly IFlagProvider _delayPolicy;

    public BuildInfoProvider(
        IConfiguration configuration,
        IFlagProvider delayPolicy) {
        _configuration = configuration;
        _delayPolicy = delayPolicy;
    }

    public string GetBuildInfo() {
        string accessKey = _configuration.GetValue<string>(Coupling.ServerAccessKey);
        Version version = VersionInfo.Version;
        string buildChannel = "UNREADABLE_BUILD_CHANNEL";
        if (_delayPolicy.IsEnabled) {
            buildChannel = "UNREADABLE_BUILD_CHANNEL_ALT";
        }

        // A missing access key interpolates as an empty string, so the identifier then ends with a
        // trailing slash.
        string buildId = $"{version.Major}.{version.Minor}.{version.Build}/{buildChannel}/{VersionInfo.BuildDate}/{VersionInfo.FrameworkInfo}" +
            $"/{accessKey?.ToLower()}";

        // This replaces the full string, so for version 2.1.5 the result is "2.1.5/" followed by
        // the channel.
        if (VersionInfo.IsProductionBuild) {
            buildId = $"{version.Major}.{version.Minor}.{version.Build}/{buildChannel}";
        }

        return buildId;
    }
}
