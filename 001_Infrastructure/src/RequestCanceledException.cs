/*
 * A cancellation exception derived from OperationCanceledException, so handlers for that base type
 * also catch it; each constructor only forwards its message, inner exception and cancellation
 * token to the matching base constructor.
 */
using JaldaTra.Domain.Common;

/// <summary>
/// Represents a request operation that was canceled.
/// </summary>
public class RequestCanceledException : OperationCanceledException
{
    public RequestCanceledException(string message, Exception exception) : base(message, exception)
    {
    }

    public RequestCanceledException()
    {
    }

    public RequestCanceledException(string message) : base(message)
    {
    }

    public RequestCanceledException(string message, Exception exception, CancellationToken token) : base(message, exception, token)
    {
    }

    public RequestCanceledException(string message, CancellationToken token) : base(message, token)
    {
    }

    public RequestCanceledException(CancellationToken token) : base(token)
    {
    }
}
