namespace JaldaTra.Domain.Exceptions;

/// <summary>
/// Base exception for all URI scheme registration/unregistration operations.
/// </summary>
public class UriSchemeException : Exception
{
    /// <summary>
    /// Gets the URI scheme that was being processed when the exception occurred.
    /// </summary>
    public string UriScheme { get; }

    /// <summary>
    /// UriScheme stays null with this and the next constructor. Only the overloads taking uriScheme
    /// set it.
    /// </summary>
    public UriSchemeException(string message)
        : base(message)
    {
    }

    public UriSchemeException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    /// <summary>
    /// Use this overload when the scheme is known, so handlers can report it.
    /// </summary>
    public UriSchemeException(string message, string uriScheme)
        : base(message)
    {
        UriScheme = uriScheme;
    }

    public UriSchemeException(string message, string uriScheme, Exception innerException)
        : base(message, innerException)
    {
        UriScheme = uriScheme;
    }
}
