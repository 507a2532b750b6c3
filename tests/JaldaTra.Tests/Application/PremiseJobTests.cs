using System.Net;
using System.Web;
using JaldaTra.Domain.Common;
using Xunit;
using Session = global::JaldaTra.Infrastructure.AWS.SessionState;

namespace JaldaTra.Tests.Application;

public class PremiseJobTests
{
	// Answers each request with the body that the test builds for its path and query, and records the requests.
	internal sealed class Server(Func<string, string> answer) : HttpClientHandler
	{
		public List<string> Requests { get; } = [];

		protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
			Requests.Add($"{request.Method} {request.RequestUri!.PathAndQuery}");
			return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(answer(request.RequestUri.PathAndQuery)) });
		}
	}

	internal sealed class Endpoints(RestApiClient client) : IEndpointClientProvider
	{
		public HttpClient CreateClient(string name) => client;
		public RestApiClient GetPrimaryEndpoint() => client;
		public RestApiClient GetBackupEndpoint() => client;
	}

	static readonly Guid Hall = Guid.NewGuid(), Annex = Guid.NewGuid(), Office = Guid.NewGuid(), Link = Guid.NewGuid();

	// The premises queries as the container builds them: PremiseQueries over 001's PremisesService.
	static PremiseQueries Queries(Server server)
	{
		var session = new Session();
		var client = new RestApiClient("http://backend.test/", session, server, new CacheRefresher(session));
		return new PremiseQueries(new PremisesService(new Endpoints(client)), null!);
	}

	static string Page(int page, int total, string premises) =>
		$"{{\"data\":{{\"premiseLinks\":[],\"premises\":[{premises}],\"premiseTypes\":[{{\"id\":\"{Office}\",\"name\":\"Office\",\"icon\":\"Building\"}}]}},\"page\":{page},\"pageSize\":1000,\"totalCount\":{total}}}";

	[Fact]
	public async Task ThePremisesPageAsksForThePremisesSortedByNameAndMapsThemWithTheirTypeLocationAndLinks()
	{
		var server = new Server(_ =>
			$"{{\"data\":{{\"premiseLinks\":[{{\"id\":\"{Link}\",\"sourceId\":\"{Annex}\",\"targetId\":\"{Hall}\"}}]," +
			$"\"premises\":[{{\"id\":\"{Hall}\",\"name\":\"Hall\",\"typeId\":\"{Office}\",\"timeZoneId\":\"Europe/Oslo\",\"tags\":{{\"manager\":{{\"nodeLocation\":{{\"x\":40,\"y\":7}}}}}}}}," +
			$"{{\"id\":\"{Annex}\",\"name\":\"Annex\",\"typeId\":\"{Office}\",\"tags\":null}}]," +
			$"\"premiseTypes\":[{{\"id\":\"{Office}\",\"name\":\"Office\",\"icon\":\"Building\"}}]}},\"page\":1,\"pageSize\":1000,\"totalCount\":2}}");

		var premises = await Queries(server).GetPremisesPageAsync(new PaginationQueryParameters { Sort = "name" });

		Assert.Equal(["GET /premises/GetPremises?page=1&pageSize=1000&order=asc&sort=name"], server.Requests);
		Assert.Equal(["Hall", "Annex"], premises.Select(p => p.Name));
		Assert.All(premises, p => Assert.Equal(("Office", Office), (p.Type.Name, p.Type.Id)));
		Assert.Equal((40, 7), (premises[0].Location.X, premises[0].Location.Y));
		Assert.Equal((100, 100), (premises[1].Location.X, premises[1].Location.Y));
		Assert.Equal("Europe/Oslo", premises[0].TimeZoneId);
		var link = Assert.Single(premises[0].Links);
		Assert.Equal((Link, Annex, Hall), (link.Identifier, link.NodeId, link.ParentId));
	}

	[Fact]
	public async Task MorePremisesThanOnePageHoldsAreFetchedPageByPageAndJoinedUnderOneTypeList()
	{
		var server = new Server(path => HttpUtility.ParseQueryString(path.Split('?')[1])["page"] == "1"
			? Page(1, 1500, $"{{\"id\":\"{Hall}\",\"name\":\"Hall\",\"typeId\":\"{Office}\"}}")
			: Page(2, 1500, $"{{\"id\":\"{Annex}\",\"name\":\"Annex\",\"typeId\":\"{Office}\"}}"));

		var premises = await Queries(server).GetAllPremisesAsync();

		Assert.Equal(["GET /premises/GetPremises?page=1&pageSize=1000&order=asc&sort=", "GET /premises/GetPremises?page=2&pageSize=1000&order=asc&sort="], server.Requests);
		Assert.Equal([Hall, Annex], premises.Select(p => p.Id));
		Assert.All(premises, p => Assert.Equal(Office, p.Type.Id));
	}

	[Fact]
	public async Task APageSizeBelowTheMaximumFetchesEveryPageOfTheTotal()
	{
		var server = new Server(path => Page(int.Parse(HttpUtility.ParseQueryString(path.Split('?')[1])["page"]!), 120, $"{{\"id\":\"{Guid.NewGuid()}\",\"name\":\"P\",\"typeId\":\"{Office}\"}}"));

		var premises = await Queries(server).GetPremisesPageAsync(new PaginationQueryParameters { PageSize = 50 });

		Assert.Equal(3, premises.Count);
		Assert.Equal(3, server.Requests.Count);
	}
}
