/*
 * Opens URLs through the shell. Processes started for new-window requests go into a shared map
 * keyed by process id, so that CloseAllTrackedBrowsers can close them later. Each newly tracked
 * start also prunes entries whose process has exited or can no longer be queried.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using JaldaTra.Presentation;

namespace dalbeNia.wpf.Common;

public static class WebHelper
{
    private static readonly ConcurrentDictionary<int, Process> TrackedProcesses = new();

    public static void OpenUrl(string url)
    {
        Process.Start(new ProcessStartInfo { FileName = url, UseShellExecute = true });
    }

    public static void OpenUserGuide()
    {
        OpenUrl(UserInterfaceConstants.UserGuide);
    }

    public static void OpenAcceptableUsePolicy()
    {
        OpenUrl(UserInterfaceConstants.AcceptableUsePolicy);
    }

    public static void OpenUrlInNewWindow(string url)
    {
        try
        {
            var process = Process.Start(new ProcessStartInfo
            {
                FileName = url,
                UseShellExecute = true,
                Arguments = "--new-window"
            });

            // With shell execute, Process.Start may return null when no new process is started, so
            // only a returned process is tracked.
            if (process != null)
            {
                TrackedProcesses[process.Id] = process;
                CleanupExpiredProcesses();
            }
        }
        catch
        {
        }
    }

    public static int CloseAllTrackedBrowsers()
    {
        var closedCount = 0;
        var processIdsToRemove = new List<int>();

        foreach (var kvp in TrackedProcesses)
        {
            try
            {
                if (TryCloseProcess(kvp.Value))
                {
                    closedCount++;
                }
            }
            catch
            {
            }
            finally
            {
                // This runs in finally, so every entry is dropped whether it was closed, had
                // already exited or threw. The count includes only the processes that
                // TryCloseProcess reported as closed.
                processIdsToRemove.Add(kvp.Key);
            }
        }

        foreach (var key in processIdsToRemove)
        {
            TrackedProcesses.TryRemove(key, out _);
        }

        return closedCount;
    }

    private static void CleanupExpiredProcesses()
    {
        var expiredKeys = new List<int>();

        foreach (var kvp in TrackedProcesses)
        {
            try
            {
                if (kvp.Value.HasExited)
                {
                    expiredKeys.Add(kvp.Key);
                }
            }
            catch
            {
                // A process whose state cannot be read is treated as expired and dropped.
                expiredKeys.Add(kvp.Key);
            }
        }

        foreach (var key in expiredKeys)
        {
            TrackedProcesses.TryRemove(key, out _);
        }
    }

    private static bool TryCloseProcess(Process? process)
    {
        if (process == null)
        {
            return false;
        }

        if (process.HasExited)
        {
            return false;
        }

        process.CloseMainWindow();

        // The process gets 5000 ms to exit after the close request before it is killed, and true
        // is returned in both cases.
        if (!process.WaitForExit(5000))
        {
            process.Kill();
        }

        return true;
    }
}
