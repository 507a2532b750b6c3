using JaldaTra.Shared;

namespace JaldaTra;

/// <summary>
/// Debug builds look for no updates, as the updater itself skips them.
/// </summary>
public sealed class UpdateCheckSettings : IUpdateCheckSettings
{
	public bool IsUpdateCheckDisabled => VersionInfo.IsDebugBuild;
}
