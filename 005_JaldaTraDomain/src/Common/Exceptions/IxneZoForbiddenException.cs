/*
 * Marks a forbidden failure of a REST call and passes every argument unchanged to
 * IxneZoRestException, which supplies the message, timestamp and Prettify report.
 */
using System;

namespace JaldaTra.Domain.Common.Exceptions;

public class IxneZoForbiddenException: IxneZoRestException
{

    public IxneZoForbiddenException(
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
