using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace JaldaTra.Shared;

public static class VersionInfo
{
    private static string? _cachedBuildHash;

    public const string LicenseKey = "";

    public static string ApplicationName => "sydeTo Manager+";

    public static Version Version
    {
        get
        {
            var version = Assembly.GetAssembly(typeof(VersionInfo))?.GetName().Version;

            if (version == null)
            {
                throw new InvalidOperationException("Version information not retrievable from assembly");
            }

            return version;
        }
    }

    public static bool IsDebugBuild
    {
        get
        {
#if DEBUG
            return true;
#else
            return false;
#endif
        }
    }

    public static bool IsProductionBuild => !IsDebugBuild;

    /// <summary>
    /// A build hash based on assembly version, DLL path, file size, creation timestamp, and framework version.
    /// </summary>
    public static string BuildHash
    {
        get
        {
            if (_cachedBuildHash != null)
            {
                return _cachedBuildHash;
            }

            var assembly = Assembly.GetAssembly(typeof(VersionInfo))
                ?? throw new InvalidOperationException("Assembly information not available");

            var assemblyVersion = assembly.GetName().Version?.ToString() ?? "0.0.0.0";
            var dllPath = assembly.Location;
            var assemblyName = assembly.GetName().Name ?? "Unknown";

            string fileSize;
            string creationTimestamp;

            try
            {
                var dllFile = new FileInfo(dllPath);
                if (dllFile.Exists)
                {
                    fileSize = dllFile.Length.ToString();
                    creationTimestamp = dllFile.CreationTimeUtc.Ticks.ToString();
                }
                else
                {
                    fileSize = "0";
                    creationTimestamp = "0";
                }
            }
            catch
            {
                fileSize = "0";
                creationTimestamp = "0";
            }

            var assemblyFullName = assembly.FullName ?? "Unknown";
            var frameworkVersion = assembly.ImageRuntimeVersion;

            var hashInput = $"{assemblyName}|{assemblyVersion}|{creationTimestamp}|{fileSize}|{dllPath}|{assemblyFullName}|{frameworkVersion}";
            var hashBytes = SHA256.HashData(Encoding.UTF8.GetBytes(hashInput));

            _cachedBuildHash = Convert.ToHexString(hashBytes)[..8];

            return _cachedBuildHash;
        }
    }

    public static string BuildDate
    {
        get
        {
            var semVer = SemVer2;
            var idx = semVer.IndexOf('-') + 1;
            return semVer[idx..];
        }
    }

    public static string FrameworkInfo => RuntimeInformation
        .FrameworkDescription
        .ToLower()
        .TrimStart('.')
        .Replace(" ", "");

    private static string SemVer2
    {
        get
        {
            var assembly = Assembly.GetAssembly(typeof(VersionInfo));
            if (assembly == null)
            {
                return "debug";
            }

            var attribute = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>();
            return attribute?.InformationalVersion ?? "debug";
        }
    }
}
