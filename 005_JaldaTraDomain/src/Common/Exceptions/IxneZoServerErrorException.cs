/*
 * Marks a server-error failure of a REST call and passes every argument unchanged to
 * IxneZoRestException, which builds the message and report.
 */
namespace JaldaTra.Domain.Common.Exceptions;

public class IxneZoServerErrorException: IxneZoRestException
{

    public IxneZoServerErrorException(
        IxneZoErrorResponse errorResponse,
        string responseBody,
        string requestBody,
        string url,
        string method,
        Guid customerSystemId,
        string environment
        )
        : base(errorResponse, responseBody, requestBody, url, method, customerSystemId, environment)
    {
    }
}
