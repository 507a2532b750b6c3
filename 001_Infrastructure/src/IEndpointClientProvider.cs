using System.Net.Http;

/// <summary>
/// Supplies named HttpClient instances plus primary and backup REST endpoint clients.
/// </summary>
internal interface IEndpointClientProvider
{
    HttpClient CreateClient(string name);
    RestApiClient GetPrimaryEndpoint();
    RestApiClient GetBackupEndpoint();
}
