using JaldaTra.Domain.Common;
using JaldaTra.Domain.Roles.Get;

/// <summary>
/// Helper methods that fetch every page of a paginated backend query and merge the results.
/// </summary>
internal class PageQueryClient {
  private readonly IEndpointClientProvider endpointProvider;

  /// <summary>
  /// Initializes a new instance of the <see cref="PageQueryClient"/> class.
  /// </summary>
  public PageQueryClient(IEndpointClientProvider endpointProvider) {
    this.endpointProvider = endpointProvider;
  }

  /// <summary>
  /// Provides the backup endpoint client.
  /// </summary>
  protected RestApiClient GetGateway() {
    return endpointProvider.GetBackupEndpoint();
  }

  /// <summary>
  /// Executes a paginated query against the specified URL using the provided query parameters
  /// and appends the data of every following page to the first response.
  /// </summary>
  public virtual async Task<PaginatedResponse<List<T>>> GetPageAsync<T>(
    RestApiClient client, string url, PaginationQueryParameters queryParams) {
    if (queryParams is null)
      throw new ArgumentNullException(nameof(queryParams));

    PaginatedResponse<List<T>> paginatedResponse = await client.GetAsync<PaginatedResponse<List<T>>>(url + queryParams);

    if (paginatedResponse?.Data is null)
      return paginatedResponse;

    if (paginatedResponse.TotalCount == 0)
      return paginatedResponse;

    int totalItems = paginatedResponse.TotalCount;

    if (totalItems <= queryParams.PageSize)
      return paginatedResponse;

    int totalPages = (int)Math.Ceiling((decimal)totalItems / queryParams.PageSize);
    int currentPage = 0;
    int maxPage = totalPages - 1;

    while (currentPage < maxPage) {
      queryParams.Page++;

      PaginatedResponse<List<T>> nextPage = await client.GetAsync<PaginatedResponse<List<T>>>(url + queryParams);

      paginatedResponse.Data.AddRange(nextPage.Data);
      currentPage++;
    }

    paginatedResponse.Page = 1;
    return paginatedResponse;
  }

  /// <summary>
  /// Executes a paginated query against the specified URL using the provided query parameters
  /// and appends the data of every following page to the first response, keeping the visibility totals.
  /// </summary>
  public virtual async Task<PaginatedResponseWithTotalVisibilityIndication<List<T>>> GetPageWithTotalVisibilityAsync<T>(
    RestApiClient client, string url, PaginationQueryParameters queryParams) {
    if (queryParams is null)
      throw new ArgumentNullException(nameof(queryParams));

    PaginatedResponseWithTotalVisibilityIndication<List<T>> paginatedResponse =
      await client.GetAsync<PaginatedResponseWithTotalVisibilityIndication<List<T>>>(url + queryParams);

    if (paginatedResponse?.Data is null)
      return paginatedResponse;

    if (paginatedResponse.TotalCount == 0)
      return paginatedResponse;

    int totalItems = paginatedResponse.TotalCount;

    if (totalItems <= queryParams.PageSize)
      return paginatedResponse;

    int totalPages = (int)Math.Ceiling((decimal)totalItems / queryParams.PageSize);
    int currentPage = 0;
    int maxPage = totalPages - 1;

    while (currentPage < maxPage) {
      queryParams.Page++;

      PaginatedResponseWithTotalVisibilityIndication<List<T>> nextPage =
        await client.GetAsync<PaginatedResponseWithTotalVisibilityIndication<List<T>>>(url + queryParams);

      paginatedResponse.Data.AddRange(nextPage.Data);
      currentPage++;
    }

    paginatedResponse.Page = 1;
    return paginatedResponse;
  }

  /// <summary>
  /// Executes a token-paginated query against the specified URL using the provided query parameters
  /// and follows the next page token until the backend returns none.
  /// </summary>
  public virtual async Task<TokenPaginatedResponse<List<T>>> GetRolePageAsync<T>(
    RestApiClient client, string url, RoleQueryParameters queryParams) {
    TokenPaginatedResponse<List<T>> paginatedResponse = await client.GetAsync<TokenPaginatedResponse<List<T>>>(url + queryParams);

    string nextPageToken = paginatedResponse.NextPageToken;

    while (nextPageToken != null) {
      queryParams.PageToken = nextPageToken;
      TokenPaginatedResponse<List<T>> nextPage = await client.GetAsync<TokenPaginatedResponse<List<T>>>(url + queryParams);

      paginatedResponse.Data.AddRange(nextPage.Data);
      nextPageToken = nextPage.NextPageToken;
    }

    return paginatedResponse;
  }
}
