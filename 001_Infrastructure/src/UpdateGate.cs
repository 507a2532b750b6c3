using System;
using System.IO;

/// <summary>
/// Tells whether the running copy was installed by the updater, so that updates can be applied to
/// it: an installed copy runs from the "current" folder beside the updater's Update.exe.
/// </summary>
public class UpdateGate
{
    public bool GetLocalFileInfo()
    {
        var root = Path.GetDirectoryName(Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory));
        return root is not null && File.Exists(Path.Join(root, "Update.exe"));
    }
}
