namespace JaldaTra.Domain.Exceptions;

/// <summary>
/// Exception thrown when URI scheme unregistration operation fails.
/// </summary>
public class UriSchemeUnregistrationFailedException : UriSchemeException
{
    /// <summary>
    /// Both overloads set UriScheme. Catch this before UriSchemeException.
    /// </summary>
    public UriSchemeUnregistrationFailedException(string message, string uriScheme)
        : base(message, uriScheme)
    {
    }

    public UriSchemeUnregistrationFailedException(string message, string uriScheme, Exception innerException)
        : base(message, uriScheme, innerException)
    {
    }
}
