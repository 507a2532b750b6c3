/*
 * Fetches a language-specific version info JSON document over HTTP and keeps only the entries
 * whose version is not newer than the running app. The constructor creates an HTTP client only
 * when the session has a credential. Without a client, GetVersionInfo skips the request and
 * returns a newly constructed DTO. Dispose releases the client.
 */
using System.Net.Http.Json;
using System.Text.RegularExpressions;
using JaldaTra.Domain.VersionInfo;
using JaldaTra.Domain.VersionInfo.Get;
using Newtonsoft.Json;

internal partial class VersionInfoClient : IVersionInfoProvider, IDisposable
{
    private const string VersionInfoPathFormat = "VersionInfo/VersionInfo-{0}.json";

    /// <summary>
    /// Stays null when the session had no credential at construction.
    /// </summary>
    private readonly HttpClient? httpClient;

    public VersionInfoClient(JaldaTra.Infrastructure.AWS.SessionState env, IEndpointClientProvider httpClientFactory)
    {
        if (env.Credential != null)
        {
            this.httpClient = httpClientFactory.CreateClient(env.Credential!.HostName);
        }
    }
    public async Task<VersionInfoDto?> GetVersionInfo(string language, Version appVersion)
    {
        // For example, language "en" gives "VersionInfo/VersionInfo-en.json".
        var url = string.Format(VersionInfoPathFormat, language);
        using var request = GetGetRequestMessege(url);

        var versionInfo = new VersionInfoDto();
        if (httpClient == null)
        {
            return versionInfo;
        }

        using CancellationTokenSource cts = new CancellationTokenSource();
        var response = await httpClient.SendAsync(request.GetRequest(), cts.Token);

        // On a null or unsuccessful response, the default DTO created above is returned.
        if (response?.IsSuccessStatusCode ?? false)
        {
            var result = await response.Content.ReadAsStringAsync();

            // Deserialization can yield null, which is returned as is.
            versionInfo = JsonConvert.DeserializeObject<VersionInfoDto>(result, new Newtonsoft.Json.Converters.StringEnumConverter());

            if (versionInfo != null)
            {
                versionInfo.VersionInfo = versionInfo.VersionInfo.Where(n =>
                {
                    // The suffix is stripped, so "1.2.3-beta" becomes "1.2.3"; entries that fail
                    // to parse are dropped.
                    if (Version.TryParse(VersionRegex().Replace(n.Version, "$1"), out var parsed))
                        return parsed <= appVersion;
                    return false;
                }).ToList();
            }
        }
        return versionInfo;
    }

    private static HttpRequestContext GetGetRequestMessege(string url)
    {
        var req = new HttpRequestMessage(HttpMethod.Get, url);
        return new HttpRequestContext(HttpMethod.Get, req, "");
    }

    /// <summary>
    /// Needs at least major.minor; any suffix after a hyphen must be word characters.
    /// </summary>
    [GeneratedRegex(@"^(\d+\.\d+(?:\.\d+)*)(?:-\w+)?$")]
    private static partial Regex VersionRegex();

    public void Dispose()
    {
        httpClient?.Dispose();
    }
}
