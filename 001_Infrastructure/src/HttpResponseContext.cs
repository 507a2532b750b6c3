using JaldaTra.Domain.Common;

// Helper classes to pass response with additional information
// Ensure that the parent response has all the properties
// of the HttpResponseMessage class and that can be passed 
// to the caller function
internal class HttpResponseContext(HttpResponseMessage response,
    string responseContent,
    HttpRequestContext requestContext)
{
    private readonly HttpResponseMessage _response = response;
    private readonly string _responseContent = responseContent;
    private readonly HttpRequestContext _requestContext = requestContext;

    // Public getters
    public HttpResponseMessage GetResponse() => _response;
    
    public string GetRequestId() => _responseContent;

    public HttpRequestContext GetOptions() => _requestContext;
}
