namespace JaldaTra.Domain.Exceptions;

/// <summary>
/// Exception thrown when access to the Windows Registry is denied (permission issues).
/// This typically occurs when the application lacks administrator privileges.
/// </summary>
public class UriSchemeAccessDeniedException : UriSchemeException
{
    /// <summary>
    /// This derives from UriSchemeException, so catch it before the base type. Both overloads set
    /// UriScheme.
    /// </summary>
    public UriSchemeAccessDeniedException(string message, string uriScheme)
        : base(message, uriScheme)
    {
    }

    public UriSchemeAccessDeniedException(string message, string uriScheme, Exception innerException)
        : base(message, uriScheme, innerException)
    {
    }
}
