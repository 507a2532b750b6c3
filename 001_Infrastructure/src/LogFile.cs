using System;
using System.IO;

/// <summary>
/// Appends timestamped lines to the application's log file beside its user configuration.
/// </summary>
internal static class LogFile
{
    public enum LogLevel
    {
        Info,
        Error
    }

    static readonly object Sync = new();

    public static void Write(Exception exception) => Write(exception.ToString(), LogLevel.Error);

    public static void Write(string message, LogLevel level = LogLevel.Error)
    {
        try
        {
            lock (Sync)
            {
                Directory.CreateDirectory(AppPaths.AppDataDirectory);
                File.AppendAllText(Path.Join(AppPaths.AppDataDirectory, "log.txt"), $"{DateTime.UtcNow:O} {level} {message}{System.Environment.NewLine}");
            }
        }
        catch (IOException)
        {
        }
    }
}
