using System.Net;
using System.Web;
using JaldaTra.Domain.Common;
using Xunit;
using Session = global::JaldaTra.Infrastructure.AWS.SessionState;

namespace JaldaTra.Tests.Infrastructure;

public class PagedQueryTests
{
	// Answers a page of a 45-item list for the page that the query names, and records the paths asked for.
	sealed class PagedServer : HttpClientHandler
	{
		public List<string> Requests { get; } = [];

		protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
			Requests.Add(request.RequestUri!.PathAndQuery);
			var query = HttpUtility.ParseQueryString(request.RequestUri.Query);
			int page = int.Parse(query["page"]!), size = int.Parse(query["pageSize"]!);
			var items = Enumerable.Range((page - 1) * size, size).Where(i => i < 45);
			var body = $"{{\"data\":[{string.Join(",", items)}],\"page\":{page},\"pageSize\":{size},\"totalCount\":45}}";
			return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(body) });
		}
	}

	sealed class Endpoints(RestApiClient client) : IEndpointClientProvider
	{
		public HttpClient CreateClient(string name) => client;
		public RestApiClient GetPrimaryEndpoint() => client;
		public RestApiClient GetBackupEndpoint() => client;
	}

	[Fact]
	public async Task EveryFollowingPageIsFetchedAndAppendedToTheFirst()
	{
		var session = new Session();
		var server = new PagedServer();
		var client = new RestApiClient("http://backend.test/", session, server, new CacheRefresher(session));

		var result = await new LocksProvider(new Endpoints(client)).GetPageAsync<int>(client, "api/v1/locks/locks/all", new PaginationQueryParameters { PageSize = 20 });

		Assert.Equal(Enumerable.Range(0, 45), result.Data);
		Assert.Equal(1, result.Page);
		Assert.Equal(["/api/v1/locks/locks/all?page=1", "/api/v1/locks/locks/all?page=2", "/api/v1/locks/locks/all?page=3"], server.Requests.Select(r => r.Split('&')[0]));
	}
}
