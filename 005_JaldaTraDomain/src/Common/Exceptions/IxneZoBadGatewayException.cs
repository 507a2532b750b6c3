/*
 * Carries the raw request and response bodies of a failed gateway call, with its URL, method,
 * customer system id and environment. It derives from Exception directly, so catching
 * IxneZoRestException does not catch it, and it holds no parsed error response or custom message.
 */
namespace JaldaTra.Domain.Common.Exceptions;

public class IxneZoBadGatewayException : Exception
{
    private readonly string _responseBody;
    private readonly string _requestBody;
    private readonly string _url;
    private readonly string _method;
    private readonly Guid _customerSystemId;
    private readonly string _environment;

    public IxneZoBadGatewayException(
        string responseBody,
        string requestBody,
        string url,
        string method,
        Guid customerSystemId,
        string environment)
    {
        _responseBody = responseBody;
        _requestBody = requestBody;
        _url = url;
        _method = method;
        _customerSystemId = customerSystemId;
        _environment = environment;
    }

    public string ResponseBody => _responseBody;
    public string RequestBody => _requestBody;
    public string Url => _url;
    public string Method => _method;
    public Guid CustomerSystemId => _customerSystemId;
    public string Environment => _environment;
}
