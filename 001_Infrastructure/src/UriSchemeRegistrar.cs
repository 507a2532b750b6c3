/*
 * Manages URI scheme handler entries under HKEY_CURRENT_USER\Software\Classes for the running
 * executable: it writes them, checks them, detects whether a given executable name is the
 * registered handler, and deletes them. Every public operation first calls GetUriSchemes, so
 * production builds touch one scheme and other builds touch the whole configured list.
 * RegisterSchemeKey writes the key layout that IsSchemeKeyCurrent later reads back, so the two
 * must stay in step. ExtractExecutablePath recovers the executable from a stored command line.
 * Registry exceptions are rethrown as the domain's URI scheme exception types, split into
 * access-denied, registry-operation and general failures.
 */
using Microsoft.Win32;
using JaldaTra.Domain.Exceptions;
using JaldaTra.Shared;

// Platform adapter for URI scheme handling on Microsoft Windows.
// This service owns all Microsoft Windows-specific registry operations (HKCU) and performs no message parsing or deep-link processing.
public class UriSchemeRegistrar : SchemeRegistrarBase
{
    /// <summary>
    /// Written into each scheme key's default value after a "URL:" prefix.
    /// </summary>
    private const string ProtocolDisplayName = "Sample Access Console Protocol";

    [NonSerialized]
    internal string SchemeTag;

    /// <summary>
    /// Production builds return a new one-element array holding ConfigValues.KeyName; other builds
    /// return ConfigValues.BlockedPrefixes directly, so the set of schemes handled depends on the
    /// build flavour.
    /// </summary>
    public static string[] GetUriSchemes()
    {
        if (VersionInfo.IsProductionBuild)
        {
            return new[] { ConfigValues.KeyName };
        }

        return ConfigValues.BlockedPrefixes;
    }

    /// <summary>
    /// Takes the program part of a shell command line. "\"C:\\App\\x.exe\" \"%1\"" yields
    /// C:\App\x.exe through the quoted branch. "C:\\x.exe arg" yields C:\x.exe through the space
    /// split. A string with no space comes back unchanged.
    /// </summary>
    private static string ExtractExecutablePath(string commandPath)
    {
        if (string.IsNullOrEmpty(commandPath))
        {
            return string.Empty;
        }

        if (commandPath.StartsWith('"'))
        {
            // Searching from index 1 skips the opening quote. If there is no closing quote,
            // IndexOf gives -1 and control drops to the space split, whose result then still
            // starts with the quote.
            var closingQuoteIndex = commandPath.IndexOf('"', 1);
            if (closingQuoteIndex > 0)
            {
                return commandPath.Substring(1, closingQuoteIndex - 1);
            }
        }

        var spaceIndex = commandPath.IndexOf(' ');
        // A space at index 0 is not treated as a separator, so in that case the whole string is
        // returned.
        if (spaceIndex > 0)
        {
            return commandPath.Substring(0, spaceIndex);
        }

        return commandPath;
    }

    public bool UnregisterSchemes()
    {
        var success = true;
        var failedSchemes = new List<string>();
        var schemes = GetUriSchemes();
        foreach (var uriScheme in schemes)
        {
            try
            {
                // Passing false lets a scheme that was never registered count as success instead
                // of throwing.
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\" + uriScheme, false);
            }
            catch (ArgumentNullException)
            {
                // Argument failures are collected rather than thrown so that the remaining schemes
                // are still deleted. Access and I/O failures abort the loop at once.
                failedSchemes.Add(uriScheme);
                success = false;
            }
            catch (ArgumentException)
            {
                failedSchemes.Add(uriScheme);
                success = false;
            }
            catch (UnauthorizedAccessException registryEx)
            {
                throw new UriSchemeAccessDeniedException($"Failed to unregister URI scheme '{uriScheme}'.", uriScheme, registryEx);
            }
            catch (System.Security.SecurityException securityEx)
            {
                throw new UriSchemeAccessDeniedException($"Failed to unregister URI scheme '{uriScheme}'.", uriScheme, securityEx);
            }
            catch (IOException ioEx)
            {
                throw new UriSchemeRegistryOperationException($"Failed to unregister URI scheme '{uriScheme}'.", @"Software\Classes", uriScheme, ioEx);
            }
            catch (ObjectDisposedException disposedEx)
            {
                throw new UriSchemeRegistryOperationException($"Failed to unregister URI scheme '{uriScheme}'.", @"Software\Classes", uriScheme, disposedEx);
            }
        }

        if (failedSchemes.Count > 0)
        {
            // The failed scheme names are joined with a backslash, both in the message and in the
            // value carried by the exception.
            throw new UriSchemeUnregistrationFailedException($"One or more URI schemes could not be unregistered: {string.Join(@"\", failedSchemes)}", string.Join(@"\", failedSchemes));
        }

        return success;
    }

    /// <summary>
    /// Compares only the file name of the registered command, case-insensitively.
    /// "C:\\Tools\\App.EXE" therefore matches "app.exe" whatever its folder. Returns true at the
    /// first scheme that matches.
    /// </summary>
    public bool IsSchemeRegistered(string executableName)
    {
        if (string.IsNullOrWhiteSpace(executableName))
        {
            throw new ArgumentException("Executable name must not be empty.", nameof(executableName));
        }

        var schemes = GetUriSchemes();
        foreach (var uriScheme in schemes)
        {
            try
            {
                // The command key is opened read-only. A missing key gives null and that scheme is
                // simply skipped.
                using var key = Registry.CurrentUser.OpenSubKey(@"Software\Classes\" + uriScheme + @"\shell\open\command");
                if (key is not null)
                {
                    var value = key.GetValue("") as string;
                    if (!string.IsNullOrEmpty(value))
                    {
                        var path = ExtractExecutablePath(value);
                        if (!string.IsNullOrEmpty(path) && string.Equals(Path.GetFileName(path), executableName, StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (ArgumentNullException ex)
            {
                throw new UriSchemeException("Failed to check URI scheme registration.", ex);
            }
            catch (ArgumentException ex)
            {
                throw new UriSchemeException("Failed to check URI scheme registration.", ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                // This check is not tied to a single scheme, so an empty scheme name is passed to
                // the exception.
                throw new UriSchemeAccessDeniedException("Failed to check URI scheme registration.", string.Empty, ex);
            }
            catch (System.Security.SecurityException ex)
            {
                throw new UriSchemeAccessDeniedException("Failed to check URI scheme registration.", string.Empty, ex);
            }
            catch (IOException ex)
            {
                throw new UriSchemeRegistryOperationException("Failed to check URI scheme registration.", @"Software\Classes", string.Empty, ex);
            }
            catch (ObjectDisposedException ex)
            {
                throw new UriSchemeRegistryOperationException("Failed to check URI scheme registration.", @"Software\Classes", string.Empty, ex);
            }
        }

        return false;
    }

    /// <summary>
    /// RegisterSchemeKey signals failure by throwing, so an exception on one scheme stops the loop
    /// and leaves the schemes before it already written.
    /// </summary>
    public bool RegisterScheme(string executablePath)
    {
        if (string.IsNullOrWhiteSpace(executablePath))
        {
            throw new ArgumentException("Executable path must not be empty.", nameof(executablePath));
        }

        var success = true;
        var schemes = GetUriSchemes();
        foreach (var uriScheme in schemes)
        {
            if (!RegisterSchemeKey(uriScheme, executablePath))
            {
                success = false;
            }
        }

        return success;
    }

    /// <summary>
    /// Both the check and the re-registration use Environment.ProcessPath, the path of the running
    /// executable.
    /// </summary>
    public bool EnsureRegistered(string applicationPath)
    {
        if (string.IsNullOrWhiteSpace(applicationPath))
        {
            throw new ArgumentException("Application path must not be empty.", nameof(applicationPath));
        }

        var path = Environment.ProcessPath;
        if (string.IsNullOrEmpty(path))
        {
            throw new InvalidOperationException("Cannot check URI scheme registration: current process path is unavailable.");
        }

        var needsRegistration = false;
        var schemes = GetUriSchemes();
        // Every scheme is checked without breaking early. If any one is missing or out of date,
        // RegisterScheme rewrites all of them.
        foreach (var uriScheme in schemes)
        {
            if (!IsSchemeKeyCurrent(uriScheme, path))
            {
                needsRegistration = true;
            }
        }

        if (!needsRegistration)
        {
            // Everything already matches, so nothing is written.
            return true;
        }

        return RegisterScheme(path);
    }

    // Performs platform-specific URI scheme registration under HKCU\Software\Classes.
    private bool RegisterSchemeKey(string uriScheme, string executablePath)
    {
        try
        {
            using var key = Registry.CurrentUser.CreateSubKey(@"Software\Classes\" + uriScheme);
            if (key is null)
            {
                throw new UriSchemeRegistrationFailedException($@"Failed to create registry subkey 'Software\Classes\{uriScheme}'.", uriScheme, executablePath);
            }

            // The default value of the scheme key is the display name with a "URL:" prefix.
            key.SetValue("", "URL:" + ProtocolDisplayName);
            // Register with the Windows URI scheme handler - do NOT remove this as it informs the OS that this application is the handler for the specified URI scheme.
            key.SetValue("URL Protocol", "");
            // IsSchemeKeyCurrent reads this value back and treats a different application name as
            // stale.
            key.SetValue("Application", VersionInfo.ApplicationName);

            using var iconKey = key.CreateSubKey(@"DefaultIcon");
            if (iconKey is null)
            {
                throw new UriSchemeRegistrationFailedException($@"Failed to create registry subkey 'Software\Classes\{uriScheme}\DefaultIcon'.", uriScheme, executablePath);
            }

            // The value ",0" after the quoted path selects the first icon resource in the
            // executable.
            iconKey.SetValue("", $"\"{executablePath}\",0");

            using var commandKey = key.CreateSubKey(@"shell\open\command");
            if (commandKey is null)
            {
                throw new UriSchemeRegistrationFailedException($@"Failed to create registry subkey 'Software\Classes\{uriScheme}\shell\open\command'.", uriScheme, executablePath);
            }

            // The quoted "%1" is where the shell puts the full URI when the scheme is invoked.
            // Quoting the path keeps ExtractExecutablePath on its quoted branch even when the path
            // contains spaces.
            commandKey.SetValue("", $"\"{executablePath}\" \"%1\"");

            using var applicationKey = key.CreateSubKey("Application");
            if (applicationKey is null)
            {
                throw new UriSchemeRegistrationFailedException($@"Failed to create registry subkey 'Software\Classes\{uriScheme}\Application'.", uriScheme, executablePath);
            }

            // These three values are compared exactly, ignoring case, by IsSchemeKeyCurrent. A
            // change to any of these strings must be made in both places, or every start will
            // register again.
            applicationKey.SetValue("ApplicationName", VersionInfo.ApplicationName);
            applicationKey.SetValue("ApplicationDescription", "URI scheme handler");
            applicationKey.SetValue("ApplicationIcon", $"\"{executablePath}\",0");

            return true;
        }
        catch (ArgumentNullException ex)
        {
            // Argument errors become registration failures that carry the scheme and the path.
            // Access errors and I/O errors map to the same exception kinds used by the other
            // operations.
            throw new UriSchemeRegistrationFailedException($"Failed to register URI scheme '{uriScheme}'.", uriScheme, ex, executablePath);
        }
        catch (ArgumentException ex)
        {
            throw new UriSchemeRegistrationFailedException($"Failed to register URI scheme '{uriScheme}'.", uriScheme, ex, executablePath);
        }
        catch (UnauthorizedAccessException ex)
        {
            throw new UriSchemeAccessDeniedException($"Failed to register URI scheme '{uriScheme}'.", uriScheme, ex);
        }
        catch (System.Security.SecurityException ex)
        {
            throw new UriSchemeAccessDeniedException($"Failed to register URI scheme '{uriScheme}'.", uriScheme, ex);
        }
        catch (IOException ex)
        {
            throw new UriSchemeRegistryOperationException($"Failed to register URI scheme '{uriScheme}'.", @"Software\Classes", uriScheme, ex);
        }
        catch (ObjectDisposedException ex)
        {
            throw new UriSchemeRegistryOperationException($"Failed to register URI scheme '{uriScheme}'.", @"Software\Classes", uriScheme, ex);
        }
    }

    /// <summary>
    /// Returns false at the first missing key or mismatched value, and EnsureRegistered then
    /// rewrites the entry. It checks the root Application value, the command's executable path and
    /// the three Application subkey values. It does not check DefaultIcon, "URL Protocol" or the
    /// root default value.
    /// </summary>
    private bool IsSchemeKeyCurrent(string uriScheme, string executablePath)
    {
        try
        {
            using var key = Registry.CurrentUser.OpenSubKey(@"Software\Classes\" + uriScheme);
            if (key is null)
            {
                return false;
            }

            if (!string.Equals(key.GetValue("Application") as string, VersionInfo.ApplicationName, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            using var commandKey = key.OpenSubKey(@"shell\open\command");
            if (commandKey is null)
            {
                return false;
            }

            var command = commandKey.GetValue("") as string;
            if (string.IsNullOrEmpty(command))
            {
                return false;
            }

            var registeredPath = ExtractExecutablePath(command);
            // The path must match exactly apart from case. A command of "\"C:\\A\\app.exe\"
            // \"%1\"" counts as current only when the process path is C:\A\app.exe, so moving the
            // executable triggers a new registration.
            if (string.IsNullOrEmpty(registeredPath) || !string.Equals(registeredPath, executablePath, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            using var applicationKey = key.OpenSubKey("Application");
            if (applicationKey is null)
            {
                return false;
            }

            return string.Equals(applicationKey.GetValue("ApplicationName") as string, VersionInfo.ApplicationName, StringComparison.OrdinalIgnoreCase)
                && string.Equals(applicationKey.GetValue("ApplicationDescription") as string, "URI scheme handler", StringComparison.OrdinalIgnoreCase)
                && string.Equals(applicationKey.GetValue("ApplicationIcon") as string, $"\"{executablePath}\",0", StringComparison.OrdinalIgnoreCase);
        }
        catch (UnauthorizedAccessException ex)
        {
            throw new UriSchemeAccessDeniedException($"Failed to verify URI scheme registration '{uriScheme}'.", uriScheme, ex);
        }
        catch (System.Security.SecurityException ex)
        {
            throw new UriSchemeAccessDeniedException($"Failed to verify URI scheme registration '{uriScheme}'.", uriScheme, ex);
        }
        catch (ObjectDisposedException ex)
        {
            throw new UriSchemeRegistryOperationException($"Failed to verify URI scheme registration '{uriScheme}'.", @"Software\Classes", uriScheme, ex);
        }
        catch (ArgumentNullException ex)
        {
            // Unlike in IsSchemeRegistered, argument errors here carry the scheme name into the
            // general URI scheme exception.
            throw new UriSchemeException($"Failed to verify URI scheme registration '{uriScheme}'.", uriScheme, ex);
        }
        catch (ArgumentException ex)
        {
            throw new UriSchemeException($"Failed to verify URI scheme registration '{uriScheme}'.", uriScheme, ex);
        }
        catch (IOException ex)
        {
            throw new UriSchemeRegistryOperationException($"Failed to verify URI scheme registration '{uriScheme}'.", @"Software\Classes", uriScheme, ex);
        }
    }
}
