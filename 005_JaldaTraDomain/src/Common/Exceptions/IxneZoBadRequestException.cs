namespace JaldaTra.Domain.Common.Exceptions;

/// <summary>
/// Adds nothing to IxneZoRestException. The type alone lets callers catch this failure
/// separately.
/// </summary>
public class IxneZoBadRequestException : IxneZoRestException
{
    public IxneZoBadRequestException(
        IxneZoErrorResponse errorResponse,
        string responseBody,
        string requestBody,
        string url,
        string method,
        Guid customerSystemId,
        string environment)
        : base(errorResponse, responseBody, requestBody, url, method, customerSystemId, environment)
    {
    }
}
