/*
 * Checks for and installs application updates through Velopack's UpdateManager.
 * CheckForUpdateAsync picks the feed: a fixed value in production builds, otherwise a
 * configuration value with the fixed value as fallback. It then creates the manager, consults the
 * update gate and stores any release found. HasUpdate, GetLatestVersion and InstallUpdateAsync
 * read that stored state, so a check must run before an install. The delay policy flag suppresses
 * checking and hides HasUpdate.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using JaldaTra.Shared;
using Velopack;

internal class AppUpdater : IUpdateProvider
{
    private readonly IConfiguration _configuration;
    private readonly UpdateGate _updateGate;
    private readonly IFlagProvider _delayPolicy;
    /// <summary>
    /// Assigned by CheckForUpdateAsync just before the gate check.
    /// </summary>
    private UpdateManager? _manager;
    /// <summary>
    /// The release from the last completed query; null if none was found.
    /// </summary>
    private UpdateInfo? _newVersion;

    public AppUpdater(IConfiguration configuration, UpdateGate updateGate,
        IFlagProvider delayPolicy)
    {
        _configuration = configuration;
        _updateGate = updateGate;
        _delayPolicy = delayPolicy;
    }

    public event EventHandler<string>? StatusChanged;

    public string GetLatestVersion()
    {
        if (_newVersion is null)
        {
            return string.Empty;
        }

        return _newVersion.TargetFullRelease.Version.ToString() ?? string.Empty;
    }

    public bool HasUpdate
    {
        get
        {
            // While the delay flag is on, a stored release is reported as absent.
            if (_delayPolicy.IsEnabled)
            {
                return false;
            }

            return _newVersion is not null;
        }
    }

    public async Task<string?> CheckForUpdateAsync()
    {
        if (_delayPolicy.IsEnabled)
        {
            return null;
        }

        // Debug builds never query the feed.
        if (VersionInfo.IsDebugBuild)
        {
            return null;
        }

        try
        {
            string? url;
            if (VersionInfo.IsProductionBuild)
            {
                url = EnabledGate.DecodeString("", 5, "WLTYTND3JJX41VK8J54G3X2AYIKI39NU45IG7PJ4YGHXP58YS6CFE2N7W");
            }
            else
            {
                url = _configuration.GetValue<string>(EnabledGate.DecodeString("", 5, "WLTYTND3JJX41VK8J54G3X2AYIKI39NU45IG7PJ4YGHXP58YS6CFE2N7W"));
            }

            // Covers configuration that lacks the value or holds an empty one.
            if (string.IsNullOrEmpty(url))
            {
                url = EnabledGate.DecodeString("", 5, "WLTYTND3JJX41VK8J54G3X2AYIKI39NU45IG7PJ4YGHXP58YS6CFE2N7W");
            }

            _manager = new UpdateManager(url);
            // A false result ends the check before the feed is queried, leaving any earlier
            // _newVersion in place.
            if (!_updateGate.GetLocalFileInfo())
            {
                return null;
            }

            _newVersion = await _manager.CheckForUpdatesAsync();
            string? version = _newVersion?.TargetFullRelease.Version.ToString();
            if (version == null)
            {
                return null;
            }

            // Raised only when a release was found.
            StatusChanged?.Invoke(this, version);
            return version;
        }
        catch (Exception ex)
        {
            // Any failure is rethrown wrapped, keeping the original as inner exception.
            throw new UpdateException(LocalizedStrings.ResourceTextEighth(), ex);
        }
    }

    public async Task InstallUpdateAsync(bool restart = false)
    {
        try
        {
            // Returns silently when no check has produced a release.
            if (_manager is null || _newVersion is null)
            {
                return;
            }

            await _manager.DownloadUpdatesAsync(_newVersion);
            // True waits for this process to exit before applying, with both flags set; false
            // applies and restarts at once.
            if (restart)
            {
                _manager.WaitExitThenApplyUpdates(_newVersion, true, true);
            }
            else
            {
                _manager.ApplyUpdatesAndRestart(_newVersion);
            }
        }
        catch (Exception e)
        {
            throw new UpdateException(EnabledGate.DecodeString("", 2, "AGC8PDWDI7GRRH7PW6W70K1JJ1LYAYJH65L7TKEIDAX0A45GYK02Z6"), e);
        }
    }
}
