using System.Net;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using Newtonsoft.Json;
using Xunit;
using Session = global::JaldaTra.Infrastructure.AWS.SessionState;

namespace JaldaTra.Tests.Infrastructure;

public class RestResponseRulesTests
{
	// The first request breaks off on the network after the client has stored it; the next ones are answered.
	sealed class DroppingServer : HttpClientHandler
	{
		public int Requests { get; private set; }

		protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
			await Task.Yield();
			if (++Requests == 1)
				throw new HttpRequestException("connection reset");
			return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent("42") };
		}
	}

	[Fact]
	public async Task ReadThatFailsOnTheNetworkIsSentAgainOnRetry()
	{
		var session = new Session();
		var server = new DroppingServer();
		var client = new RestApiClient("http://backend.test/", session, server, new CacheRefresher(session));

		Assert.Equal(42, await client.GetAsync<int>("api/v1/locks/locks/all"));
		Assert.Equal(2, server.Requests);
	}

	[Fact]
	public void ErrorBodyOfTheServerIsKept()
	{
		using var response = new HttpResponseMessage(HttpStatusCode.Conflict);

		var error = ErrorResponseReader.ParseErrorResponse(response, "{\"detail\":\"taken\",\"errorCode\":\"E1\",\"status\":409}", "CreateUser");

		Assert.Equal("taken", error.Detail);
		Assert.Equal("E1", error.ErrorCode);
		Assert.Equal(409, error.Status);
	}

	[Theory]
	[InlineData("{\"errorCode\":\"E1\"}", 0)]
	[InlineData("<html>bad gateway</html>", 502)]
	public void MissingOrUnreadableErrorBodyNamesTheCallAndStatus(string body, int status)
	{
		using var response = new HttpResponseMessage(HttpStatusCode.BadGateway);

		var error = ErrorResponseReader.ParseErrorResponse(response, body, "GetUsers");

		Assert.StartsWith("GetUsers -> StatusCode: BadGateway-", error.Detail);
		Assert.Equal(status, error.Status);
	}

	[Theory]
	[InlineData("\"programmed\"", DeviceStatus.Programmed)]
	[InlineData("\"NoSuchStatus\"", DeviceStatus.Unknown)]
	public void EnumNamesAreReadCaseInsensitivelyElseAsUnknown(string json, DeviceStatus expected)
	{
		Assert.Equal(expected, JsonConvert.DeserializeObject<DeviceStatus>(json, new FlexibleEnumConverter()));
	}

	[Fact]
	public void EnumWithoutUnknownRejectsAStrangeName()
	{
		Assert.ThrowsAny<Exception>(() => JsonConvert.DeserializeObject<OrderBy>("\"Sideways\"", new FlexibleEnumConverter()));
	}
}
