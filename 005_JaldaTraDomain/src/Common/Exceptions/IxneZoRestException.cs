/*
 * Holds a failed REST call's parsed error response, raw bodies, URL, method, customer system id
 * and environment, all fixed at construction. Message is built once from the error response, and
 * Prettify renders the stored fields as a text report.
 */
using System.Text;

namespace JaldaTra.Domain.Common.Exceptions;

public class IxneZoRestException : Exception
{
    private readonly string _message;
    private readonly IxneZoErrorResponse _errorResponse;
    private readonly string _requestBody;
    private readonly string _responseBody;
    /// <summary>
    /// The field initializer runs before the constructor body, so this records the UTC time the
    /// object was created, not when it is thrown.
    /// </summary>
    private DateTime _timestamp = DateTime.UtcNow;
    private readonly string _url;
    private readonly string _method;
    private readonly Guid _customerSystemId;
    private readonly string _environment;

    public IxneZoRestException(
        IxneZoErrorResponse errorResponse,
        string responseBody,
        string requestBody,
        string url,
        string method,
        Guid customerSystemId,
        string environment)
    {
        _errorResponse = errorResponse;
        _responseBody = responseBody;
        _requestBody = requestBody;

        _url = url;
        _method = method;

        _customerSystemId = customerSystemId;
        _environment = environment;
        // Reads ErrorResponse, so errorResponse must not be null; for example, code X with detail
        // Y gives "Error code: X, Details: Y".
        _message = $"Error code: {ErrorResponse.ErrorCode}, Details: {ErrorResponse.Detail}";
    }

    public override string Message => _message;
    public IxneZoErrorResponse ErrorResponse => _errorResponse;
    public string RequestBody => _requestBody;
    public string ResponseBody => _responseBody;
    public DateTime Timestamp
    {
        get => _timestamp;
        private set => _timestamp = value;
    }

    public string Url => _url;
    public string Method => _method;
    public Guid CustomerSystemId => _customerSystemId;
    public string Environment => _environment;


    public string Prettify()
    {
        var buffer = new StringBuilder();

        buffer.AppendLine($"Customer system Id: {CustomerSystemId}");

        // A null environment prints as unknown-environment, but an empty string prints as it is.
        buffer.AppendLine($"Environment: {Environment ?? "unknown-environment"}");

        buffer.AppendLine();
        buffer.AppendLine($"Url: {Method} {Url}");

        // The request section is left out when the body is null or whitespace, but the response
        // section below is always written, even when it is empty.
        if (!string.IsNullOrWhiteSpace(RequestBody))
        {
            buffer.AppendLine();
            buffer.AppendLine($"Request body:");
            buffer.AppendLine(RequestBody);
        }

        buffer.AppendLine();
        buffer.AppendLine($"Response body:");
        buffer.AppendLine(ResponseBody);

        return buffer.ToString();
    }
}
