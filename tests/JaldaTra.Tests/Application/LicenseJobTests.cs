using System.Net;
using JaldaTra.Application.Licenses;
using JaldaTra.Shared.Licenses;
using Xunit;
using Session = global::JaldaTra.Infrastructure.AWS.SessionState;

namespace JaldaTra.Tests.Application;

public class LicenseJobTests
{
	private static readonly Guid SystemId = Guid.NewGuid();

	private static LicenseService Service(JsonBackend backend, Session session) =>
		new(new CustomerLicenseProvider(backend, session));

	private static (JsonBackend, Session) Backend(string json, HttpStatusCode status = HttpStatusCode.OK)
	{
		var session = new Session { SessionId = SystemId };
		return (new JsonBackend(session).Answer($"/api/v1/licenses/customerSystem/get/{SystemId}", json, status), session);
	}

	// The front page shows the signed-in customer system's name, licence status and expiry.
	[Fact]
	public async Task FrontPageGetsTheCustomerSystemLicenceOfTheSession()
	{
		var (backend, session) = Backend("""{"agreementNumber":"A-7","name":"Hall","expirationDate":"2027-03-01T00:00:00","status":"ACTIVE","type":"Type2","segment":"COMMON"}""");

		var system = (await Service(backend, session).GetUserProfile()).CustomerSystem;

		Assert.Equal(("A-7", "Hall", new DateTime(2027, 3, 1), Status.ACTIVE, LicenseType.Type2, Segment.COMMON),
			(system.AgreementNumber, system.Name, system.ExpirationDate, system.Status, system.Type, system.Segment));
	}

	// Any REST error gives the inactive "not found" placeholder; a bad gateway, which is not a
	// REST error, reaches the front page.
	[Theory]
	[InlineData(HttpStatusCode.NotFound)]
	[InlineData(HttpStatusCode.Forbidden)]
	[InlineData(HttpStatusCode.InternalServerError)]
	[InlineData(HttpStatusCode.BadGateway)]
	public async Task RestErrorGivesTheInactivePlaceholder(HttpStatusCode status)
	{
		var (backend, session) = Backend("{}", status);
		var profile = Service(backend, session).GetUserProfile();

		if (status == HttpStatusCode.BadGateway)
		{
			await Assert.ThrowsAsync<JaldaTra.Domain.Common.Exceptions.IxneZoBadGatewayException>(() => profile);
			return;
		}
		var system = (await profile).CustomerSystem;
		Assert.Equal(("CUSTOMER_SYSTEM_NOT_FOUND_IN_LICENSE_SERVICE", Status.INACTIVE, DateTime.MaxValue), (system.Name, system.Status, system.ExpirationDate));
	}
}
