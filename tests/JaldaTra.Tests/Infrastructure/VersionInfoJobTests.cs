using JaldaTra.Tests.Application;
using Xunit;
using Session = global::JaldaTra.Infrastructure.AWS.SessionState;

namespace JaldaTra.Tests.Infrastructure;

public class VersionInfoJobTests
{
	// The version-info dialog lists the release notes for the user's language, only of versions up
	// to the running one (a "-suffix" is ignored when comparing).
	[Fact]
	public async Task VersionInfoListsTheNotesOfVersionsUpToTheRunningOne()
	{
		var backend = new JsonBackend().Answer("/VersionInfo/VersionInfo-nb.json",
			"""{"versionInfo":[{"version":"3.0","newFeatures":["later"]},{"version":"2.1.0-beta","newFeatures":["keys"]},{"version":"1.0","bugFixes":["locks"]}]}""");
		var session = new Session { Credential = new ConnectionSettings("http://backend.test/", "", "", "") };

		var info = await new VersionInfoClient(session, backend).GetVersionInfo("nb", new Version(2, 5));

		Assert.Equal(["2.1.0-beta", "1.0"], info!.VersionInfo.Select(v => v.Version));
		Assert.Equal(["keys"], info.VersionInfo[0].NewFeatures);
		Assert.Equal(["GET /VersionInfo/VersionInfo-nb.json"], backend.Requests);
	}
}
