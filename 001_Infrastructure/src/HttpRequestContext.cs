using System;
using System.Net.Http;

/// <summary>
/// Holds the HTTP method, request message and endpoint of an HTTP call.
/// </summary>
internal class HttpRequestContext : IDisposable
{
    private HttpMethod method;
    private HttpRequestMessage request;
    private string endpoint;

    /// <param name="methode">HTTP method used for the request.</param>
    /// <param name="request">Request message.</param>
    /// <param name="url">URL associated with the request.</param>
    public HttpRequestContext(HttpMethod methode, HttpRequestMessage request, string url)
    {
        SetMethod(methode);
        SetRequest(request);
        SetEndpoint(url);
    }

    /// <summary>
    /// Gets the HTTP method associated with the request.
    /// </summary>
    public HttpMethod GetMethod()
    {
        return method;
    }

    /// <summary>
    /// Sets the HTTP method associated with the request.
    /// </summary>
    public void SetMethod(HttpMethod value)
    {
        method = value;
    }

    /// <summary>
    /// Gets the request message.
    /// </summary>
    public HttpRequestMessage GetRequest()
    {
        return request;
    }

    /// <summary>
    /// Sets the request message.
    /// </summary>
    public void SetRequest(HttpRequestMessage value)
    {
        request = value;
    }

    /// <summary>
    /// Gets the URL associated with the request.
    /// </summary>
    public string GetEndpoint()
    {
        return endpoint;
    }

    /// <summary>
    /// Sets the URL associated with the request.
    /// </summary>
    public void SetEndpoint(string value)
    {
        endpoint = value;
    }

    /// <inheritdoc />
    public void Dispose()
    {
        GetRequest().Dispose();
    }
}
