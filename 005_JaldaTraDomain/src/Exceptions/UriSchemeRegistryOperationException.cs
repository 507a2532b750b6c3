namespace JaldaTra.Domain.Exceptions;

/// <summary>
/// Exception thrown when a registry operation fails (create, read, update, delete).
/// </summary>
public class UriSchemeRegistryOperationException : UriSchemeException
{
    /// <summary>
    /// Gets the registry operation that failed (e.g., "Create", "Read", "Update", "Delete").
    /// </summary>
    public string Operation { get; }

    /// <summary>
    /// The operation comes before uriScheme, unlike the base order. Both are strings, so a swap
    /// still compiles.
    /// </summary>
    public UriSchemeRegistryOperationException(string message, string operation, string uriScheme)
        : base(message, uriScheme)
    {
        Operation = operation;
    }

    public UriSchemeRegistryOperationException(string message, string operation, string uriScheme, Exception innerException)
        : base(message, uriScheme, innerException)
    {
        Operation = operation;
    }
}
