/*
 * Contract for fetching version information for a language and an application version.
 */
using JaldaTra.Domain.VersionInfo.Get;

namespace JaldaTra.Domain.VersionInfo;

public interface IVersionInfoProvider
{
    Task<VersionInfoDto> GetVersionInfo(string language, Version appVersion);
}
