/*
 * Sends JSON REST requests to a base address for the current session, attaching header values
 * taken from that session, retrying once on transport or bad-gateway failures and turning each
 * non-success status into a typed exception. Every public verb method hands a request-building
 * lambda to SendWithRetryAsync, or to SendAndDeserializeAsync, which adds Newtonsoft
 * deserialization on top. The lambda runs again on each attempt. Unless the cache is bypassed,
 * requests pass through SendCachedAsync, which waits while the device connection reports open,
 * shares GET tasks per path for three seconds and clears the cache on any other method. Session
 * events control cancellation: clearing the title cancels in-flight work, and assigning a title
 * installs a fresh token source.
 */
using JaldaTra.Domain.Common.Exceptions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Microsoft.Extensions.Caching.Memory;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Polly;

/// <summary>
/// Derives from HttpClient so that the base SendAsync and CancelPendingRequests are used directly;
/// the handler given to the base constructor is disposed along with this client by default.
/// </summary>
internal class RestApiClient : HttpClient
{
    /// <summary>
    /// A second GET to the same path within 3 seconds of the first awaits the first call's task
    /// instead of sending again.
    /// </summary>
    private const int CacheLifetimeSeconds = 3;
    /// <summary>
    /// Supplies the title and endpoint header values, and the session id and host name copied into
    /// every status exception.
    /// </summary>
    private readonly JaldaTra.Infrastructure.AWS.SessionState session;
    /// <summary>
    /// Values are Task&lt;HttpResponseContext&gt; keyed by request path, so concurrent callers of
    /// one path await a single pending request.
    /// </summary>
    private readonly MemoryCache cache;
    /// <summary>
    /// Polled by SendCachedAsync, which holds back cached-path requests while IsOpen returns true.
    /// </summary>
    private readonly IDeviceConnection connection;

    /// <summary>
    /// Backs a string property that hides HttpClient.BaseAddress; URLs are built by concatenation
    /// in CreateRequest, so this class never sets the base Uri property.
    /// </summary>
    private string baseAddress;

    /// <summary>
    /// Its token goes to every send; it is replaced rather than reset, because a canceled
    /// CancellationTokenSource cannot be un-canceled.
    /// </summary>
    private CancellationTokenSource cancellation = new();

    public RestApiClient(
        string baseAddress,
        JaldaTra.Infrastructure.AWS.SessionState session,
        HttpClientHandler handler,
        IDeviceConnection connection) :
        base(handler)
    {
        // Resolves to the hiding string property, not to the Uri property of HttpClient.
        BaseAddress = baseAddress;
        this.session = session;
        // Clearing the title cancels pending and future sends until a title is assigned again,
        // which installs a new token source.
        this.session.TitleCleared += OnRequestsCanceled;
        this.session.TitleAssigned += OnRequestsReset;
        this.connection = connection;
        cache = new MemoryCache(new MemoryCacheOptions());
    }

    /// <summary>
    /// Callers holding this object as an HttpClient see the base Uri property instead of this
    /// string.
    /// </summary>
    public new string BaseAddress
    {
        get
        {
            return baseAddress;
        }
        set
        {
            baseAddress = value;
        }
    }

    /// <summary>
    /// A new policy is built per send; one retry means at most two attempts, and only for 502 (as
    /// IxneZoBadGatewayException) or HttpRequestException, so 404, 503 or a
    /// RequestCanceledException propagate at once.
    /// </summary>
    private static AsyncPolicy CreateRetryPolicy()
    {
        return Policy
            .Handle<IxneZoBadGatewayException>()
            .Or<HttpRequestException>()
            .RetryAsync(
                retryCount: 1);
    }

    /// <summary>
    /// Goes through the cached path, so as a non-GET it clears every cached GET before sending; the
    /// response context is returned only as a plain Task.
    /// </summary>
    public new Task DeleteAsync(
        string path)
    {
        return SendWithRetryAsync(
            path,
            () => CreateRequest(
                HttpMethod.Delete,
                path));
    }

    public Task<T> PutAsync<T>(
        string path,
        object body)
    {
        return SendAndDeserializeAsync<T>(
            path,
            () => CreateRequest(
                HttpMethod.Put,
                path,
                body));
    }

    /// <summary>
    /// Within the cache lifetime, repeated calls for the same path share one response.
    /// </summary>
    public Task<T> GetAsync<T>(
        string path)
    {
        return SendAndDeserializeAsync<T>(
            path,
            () => CreateRequest(
                HttpMethod.Get,
                path));
    }

    /// <summary>
    /// Passing true sends directly, skipping both the connection wait and the cache.
    /// </summary>
    public Task<T> GetRawAsync<T>(
        string path,
        bool bypassCache)
    {
        return SendAndDeserializeAsync<T>(
            path,
            () => CreateRequest(
                HttpMethod.Get,
                path),
            bypassCache);
    }

    /// <summary>
    /// Fails only through the status exceptions; the response body is not read by the caller.
    /// </summary>
    public Task PostAsync(
        string path,
        object body)
    {
        return SendWithRetryAsync(
            path,
            () => CreateRequest(
                HttpMethod.Post,
                path,
                body));
    }

    public Task PostNoBodyAsync(
        string path)
    {
        return SendWithRetryAsync(
            path,
            () => CreateRequest(
                HttpMethod.Post,
                path));
    }

    /// <summary>
    /// Returns the whole response context (message, content string, request context) instead of a
    /// deserialized value.
    /// </summary>
    public Task<HttpResponseContext> PostRawAsync(
        string path,
        object body,
        bool bypassCache)
    {
        return SendWithRetryAsync(
            path,
            () => CreateRequest(
                HttpMethod.Post,
                path,
                body));
    }

    public Task<T> PostTypedAsync<T>(
        string path,
        object body)
    {
        return SendAndDeserializeAsync<T>(
            path,
            () => CreateRequest(
                HttpMethod.Post,
                path,
                body));
    }

    public Task<T> PostNoBodyAsync<T>(
        string path)
    {
        return SendAndDeserializeAsync<T>(
            path,
            () => CreateRequest(
                HttpMethod.Post,
                path));
    }

    public Task PutAsync(
        string path,
        object body)
    {
        return SendWithRetryAsync(
            path,
            () => CreateRequest(
                HttpMethod.Put,
                path,
                body));
    }

    /// <summary>
    /// Runs when a title is assigned, so requests made after that use an uncanceled token.
    /// </summary>
    private void OnRequestsReset(
        object? sender,
        EventArgs args)
    {
        cancellation = new CancellationTokenSource();
    }

    /// <summary>
    /// CancelPendingRequests stops sends already started on the base client, and canceling the
    /// source makes later sends fail at once; both end up as RequestCanceledException.
    /// </summary>
    private void OnRequestsCanceled(
        object? sender,
        EventArgs args)
    {
        CancelPendingRequests();
        cancellation.Cancel();
    }

    /// <summary>
    /// Called inside the factory lambda so each retry gets a new HttpRequestMessage, since
    /// HttpClient does not send one message twice. Joining trims the slash at the seam: base "api/"
    /// and path "/items" give "api/items".
    /// </summary>
    private HttpRequestContext CreateRequest(
        HttpMethod method,
        string path,
        object? body = null)
    {
        const int keyIndex = 1;
        const string keyText = "7OZT7E1ESTHM568ZY7H05WCIC7ON7D9PTJ0SKS7UT02R54KN5IVN";

        var url = BaseAddress
            .TrimEnd('/') + "/" + path.TrimStart('/');

        var request = new HttpRequestMessage(
            method,
            url);

        // The authorization header is added only when the session has a non-empty title.
        if (!string.IsNullOrEmpty(session.Title))
        {
            request.Headers.Authorization = new AuthenticationHeaderValue(
                EnabledGate.DecodeString("žáÞÞÂÖŠ", keyIndex, keyText),
                session.Title);
        }

        // The second header's value is the same scheme followed by Endpoint, formatted through
        // AuthenticationHeaderValue.ToString.
        if (!string.IsNullOrEmpty(session.Endpoint))
        {
            request.Headers.Add(EnabledGate.DecodeString("àÒKãââáÉ", keyIndex, keyText), new AuthenticationHeaderValue(EnabledGate.DecodeString("žáÞÞÂÖŠ", keyIndex, keyText), session.Endpoint).ToString());
        }

        // Enums are written as names through StringEnumConverter; the JSON text is also kept in
        // the returned context.
        if (body != null)
        {
            var json = JsonConvert.SerializeObject(
                body,
                new StringEnumConverter()
            );

            request.Content = new StringContent(
                json,
                Encoding.UTF8,
                EnabledGate.DecodeString("ÂÊáñÈÈÊBáÆÂÍûÚÒáå", keyIndex, keyText));

            return new HttpRequestContext(
                method,
                request,
                json);
        }

        // A null body leaves the request with no content and records an empty JSON string.
        return new HttpRequestContext(
            method,
            request,
            string.Empty);
    }

    /// <summary>
    /// Sends with the current token and reads the whole body as a string, so the context returned
    /// holds the content. Cancellation, disposal and unexpected errors become
    /// RequestCanceledException, which the retry policy does not handle.
    /// </summary>
    private async Task<HttpResponseContext> SendRequestAsync(
        HttpRequestContext context)
    {
        const int keyIndex = 10;
        const string keyText = "T8CQ90428I9N6QB2GACASZ5HEDDX297ZIZ3EHU0RIRNJ59UIPZXF8";

        try
        {
            var response = await SendAsync(
                context.GetRequest(),
                cancellation.Token);

            var content = await response.Content.ReadAsStringAsync();

            return new HttpResponseContext(
                response,
                content,
                context);
        }
        catch (TaskCanceledException ex)
        {
            // A cancellation whose token was not requested is rethrown unchanged.
            if (ex.CancellationToken.IsCancellationRequested)
                throw new RequestCanceledException(
                    EnabledGate.DecodeString("ÚÖÈñÉáÙûáÂÃÖãô", keyIndex, keyText),
                    ex);
            throw;
        }
        catch (ObjectDisposedException ex)
        {
            throw new RequestCanceledException(
                EnabledGate.DecodeString("ÚÖÈñÉáÙûáÂÃÖãô", keyIndex, keyText),
                ex);
        }
        catch (HttpRequestException)
        {
            // Rethrown as is so the retry policy sees it and tries once more.
            throw;
        }
        catch (Exception ex)
        {
            // Appends the original message to the fixed text.
            throw new RequestCanceledException(
                EnabledGate.DecodeString("ÚÖÈñÉáÙûáÂÃÖãô", keyIndex, keyText) + ex.Message,
                ex);
        }
    }

    private Task<HttpResponseContext> SendWithRetryAsync(
        string path,
        Func<HttpRequestContext> requestFactory,
        bool bypassCache = false)
    {
        // Each attempt calls the factory anew, and for cached sends SendCachedAsync calls it after
        // the connection wait.
        return CreateRetryPolicy().ExecuteAsync(
            async () =>
            {
                var response = bypassCache
                    ? await SendRequestAsync(requestFactory())
                    : await SendCachedAsync(
                        requestFactory,
                        path);

                // Any 2xx status returns the response untouched.
                if (response.GetResponse()
                        .IsSuccessStatusCode)
                {
                    return response;
                }

                var statusCode = response.GetResponse()
                    .StatusCode;

                // 404, 403, 400 and 409 each map to their own exception carrying the parsed error,
                // the GetRequestId value, endpoint, path, method name, session id and host name,
                // which is null when Credential is null.
                switch (statusCode)
                {
                    case HttpStatusCode.NotFound:
                        throw new IxneZoNotFoundException(
                            ErrorResponseReader.ParseErrorResponse(
                                response.GetResponse(),
                                response.GetRequestId(),
                                path),
                            response.GetRequestId(),
                            response.GetOptions()
                                .GetEndpoint(),
                            path,
                            response.GetOptions()
                                .GetMethod()
                                .Method,
                            session.SessionId,
                            session.Credential?.HostName);
                    case HttpStatusCode.Forbidden:
                        throw new IxneZoForbiddenException(
                            ErrorResponseReader.ParseErrorResponse(
                                response.GetResponse(),
                                response.GetRequestId(),
                                path),
                            response.GetRequestId(),
                            response.GetOptions()
                                .GetEndpoint(),
                            path,
                            response.GetOptions()
                                .GetMethod()
                                .Method,
                            session.SessionId,
                            session.Credential?.HostName);
                    case HttpStatusCode.BadRequest:
                        throw new IxneZoBadRequestException(
                            ErrorResponseReader.ParseErrorResponse(
                                response.GetResponse(),
                                response.GetRequestId(),
                                path),
                            response.GetRequestId(),
                            response.GetOptions()
                                .GetEndpoint(),
                            path,
                            response.GetOptions()
                                .GetMethod()
                                .Method,
                            session.SessionId,
                            session.Credential?.HostName);
                    case HttpStatusCode.Conflict:
                        throw new IxneZoConflictException(
                            ErrorResponseReader.ParseErrorResponse(
                                response.GetResponse(),
                                response.GetRequestId(),
                                path),
                            response.GetRequestId(),
                            response.GetOptions()
                                .GetEndpoint(),
                            path,
                            response.GetOptions()
                                .GetMethod().Method,
                            session.SessionId,
                            session.Credential?.HostName);
                    // The only status retried; no error body is parsed for it.
                    case HttpStatusCode.BadGateway:
                        throw new IxneZoBadGatewayException(
                            response.GetRequestId(),
                            response.GetOptions()
                                .GetEndpoint(),
                            path,
                            response.GetOptions()
                                .GetMethod()
                                .Method,
                            session.SessionId,
                            session.Credential?.HostName);
                    default:
                        // For example, 503 lands here and becomes IxneZoServerErrorException
                        // without retry; 502 never reaches this range check because its own case
                        // comes first.
                        if ((int)statusCode >= 500 && (int)statusCode <= 505)
                        {
                            throw new IxneZoServerErrorException(
                                ErrorResponseReader.ParseErrorResponse(
                                    response.GetResponse(),
                                    response.GetRequestId(),
                                    path),
                                response.GetRequestId(),
                                response.GetOptions()
                                    .GetEndpoint(),
                                path,
                                response.GetOptions()
                                    .GetMethod()
                                    .Method,
                                session.SessionId,
                                session.Credential?.HostName);
                        }

                        // Every other non-success status, such as 401 or 429, ends in the generic
                        // exception.
                        throw new IxneZoRestException(
                            ErrorResponseReader.ParseErrorResponse(
                                response.GetResponse(),
                                response.GetRequestId(),
                                path),
                            response.GetRequestId(),
                            response.GetOptions()
                                .GetEndpoint(),
                            path,
                            response.GetOptions()
                                .GetMethod()
                                .Method,
                            session.SessionId,
                            session.Credential?.HostName);
                }
            });
    }

    /// <summary>
    /// Polls every 500 ms for as long as the connection reports open; the factory then runs once.
    /// </summary>
    private async Task<HttpResponseContext> SendCachedAsync(
        Func<HttpRequestContext> requestFactory,
        string cacheKey)
    {
        while (connection.IsOpen())
        {
            await Task.Delay(500);
        }

        var context = requestFactory();

        // A PUT, POST or DELETE drops all cached GETs so later reads fetch fresh data.
        if (context.GetMethod() != HttpMethod.Get)
        {
            cache.Clear();

            return await SendRequestAsync(context);
        }

        if (cache.TryGetValue(
                cacheKey.AsSpan(),
                out Task<HttpResponseContext>? cached)
            && cached != null)
        {
            return await cached;
        }

        var pending = SendRequestAsync(context);

        // Only a task that has already faulted when this line runs is kept out of the cache; a
        // task still running is stored.
        if (!pending.IsFaulted)
        {
            cache.Set(
                cacheKey,
                pending,
                TimeSpan.FromSeconds(CacheLifetimeSeconds));
        }

        // A failed task is removed so later callers send again instead of getting the same failure
        // for 3 seconds.
        try
        {
            return await pending;
        }
        catch
        {
            cache.Remove(cacheKey);
            throw;
        }
    }

    /// <summary>
    /// Sends through the retry path, then deserializes the string from the response's GetRequestId
    /// using the converters below.
    /// </summary>
    private async Task<T> SendAndDeserializeAsync<T>(
        string path,
        Func<HttpRequestContext> requestFactory,
        bool bypassCache = false)
    {
        const int keyIndex = 13;
        const string keyText = "NZANQBZ0FL20YNVWIK4T7CSH2BP2XWTEKJ5U4JIVBN7EB8S2I4LFT1";

        var response = await SendWithRetryAsync(
            path,
            requestFactory,
            bypassCache);

        // Settings are built per call; Newtonsoft applies the first converter whose CanConvert
        // accepts a type, so the product-code converter takes precedence.
        var settings = new JsonSerializerSettings();

        settings.Converters.Add(new OnlineDeviceProductCodeConverter());
        settings.Converters.Add(new FlexibleEnumConverter());

        var result = JsonConvert.DeserializeObject<T>(
            response.GetRequestId(),
            settings);

        // For reference types, text such as "null" gives a null result and ends in the exception
        // below; for value types this check always passes.
        if (result != null)
        {
            return result;
        }

        throw new JsonSerializationException(
            EnabledGate.DecodeString("ÃÙÀÖÊÛÈÞáÄáÇáÅÊÅÖéáÉÞáÍÞÈÂÆÊÞáÉ", keyIndex, keyText) +
            response.GetRequestId());
    }
}
