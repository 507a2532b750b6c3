namespace JaldaTra.Domain.Exceptions;

/// <summary>
/// Exception thrown when URI scheme registration operation fails.
/// </summary>
public class UriSchemeRegistrationFailedException : UriSchemeException
{
    /// <summary>
    /// Gets the path to the executable file, if applicable.
    /// </summary>
    public string? ExecutablePath { get; }

    /// <summary>
    /// ExecutablePath stays null when it is omitted. Nothing checks the path.
    /// </summary>
    public UriSchemeRegistrationFailedException(
        string message,
        string uriScheme,
        string? executablePath = null)
        : base(message, uriScheme)
    {
        ExecutablePath = executablePath;
    }

    /// <summary>
    /// The cause is kept as InnerException. The path is still optional and last.
    /// </summary>
    public UriSchemeRegistrationFailedException(
        string message,
        string uriScheme,
        Exception innerException,
        string? executablePath = null)
        : base(message, uriScheme, innerException)
    {
        ExecutablePath = executablePath;
    }
}
