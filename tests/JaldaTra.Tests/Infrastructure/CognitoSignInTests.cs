using System.Security;
using Amazon;
using Amazon.CognitoIdentityProvider;
using Amazon.Runtime;
using CommunityToolkit.Mvvm.Messaging;
using JaldaTra.Application.CustomerSystem;
using JaldaTra.Domain.Identity;
using Microsoft.Extensions.Configuration;
using Xunit;
using Session = global::JaldaTra.Infrastructure.AWS.SessionState;

namespace JaldaTra.Tests.Infrastructure;

public class CognitoSignInTests : IDisposable
{
	readonly string poolDir = Path.Combine(Path.GetTempPath(), "cognito-" + Guid.NewGuid().ToString("N"));
	readonly string? previousPoolDir = Environment.GetEnvironmentVariable("JALDATRA_SIGNIN_POOL_DIR");

	public CognitoSignInTests() => Environment.SetEnvironmentVariable("JALDATRA_SIGNIN_POOL_DIR", poolDir);

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("JALDATRA_SIGNIN_POOL_DIR", previousPoolDir);
		if (Directory.Exists(poolDir)) Directory.Delete(poolDir, true);
	}

	[Fact]
	public async Task SignedUpUserSignsInAndIsSentToMfaSetupWhileAWrongPasswordFails()
	{
		var session = new Session();
		var helper = new SecureStringHelper();
		ICognitoAuthService service = new CognitoAuthService(new ClientSession(session, new CacheRefresher(session)), session, helper,
			new AmazonCognitoIdentityProviderClient(new AnonymousAWSCredentials(), RegionEndpoint.EUCentral1), new WeakReferenceMessenger(),
			new ReachabilityChecker(new NetworkSource()), new ProductionBuildFlag(new ConfigurationBuilder().Build()), new SrpAuthenticator());
		service.SetEnvironment(CognitoEnvironment.Frankfurt);

		var signup = await service.SignUp(CognitoEnvironment.Frankfurt, "anna", "anna@example.org", "Secret-123");
		Assert.Equal(SignupResult.Ok, signup.Result);
		var code = File.ReadLines(Path.Combine(poolDir, "codes.txt")).Last().Split('\t').Last();
		await service.ConfirmSignUpAsync(CognitoEnvironment.Frankfurt, code, "anna");

		var response = await service.SignInWithPassword(CognitoEnvironment.Frankfurt, "anna", helper.ToSecureString("Secret-123"));

		Assert.Equal(AuthResult.RequiresSettingUpMfa, response.AuthResult);
		Assert.StartsWith("eyJ", session.Title);
		Assert.False(service.IsMfaEnabled());

		var wrong = await service.SignInWithPassword(CognitoEnvironment.Frankfurt, "anna", helper.ToSecureString("Secret-124"));
		Assert.False(wrong.IsSuccessful);
	}

	[Fact]
	public void NoOneIsLoggedInWhileNoTokenIsHeld()
	{
		var session = new Session();
		var service = new CognitoAuthService(new ClientSession(session, new CacheRefresher(session)), session, new SecureStringHelper(),
			new AmazonCognitoIdentityProviderClient(new AnonymousAWSCredentials(), RegionEndpoint.EUCentral1), new WeakReferenceMessenger(),
			new ReachabilityChecker(new NetworkSource()), new ProductionBuildFlag(new ConfigurationBuilder().Build()), new SrpAuthenticator());

		Assert.False(service.IsLoggedIn());
	}

	[Theory]
	[InlineData(CognitoEnvironment.Australia, "ap-southeast-2")]
	[InlineData(CognitoEnvironment.Usa, "us-east-1")]
	[InlineData(CognitoEnvironment.ProductionUs, "us-east-1")]
	[InlineData(CognitoEnvironment.Canada, "ca-central-1")]
	[InlineData(CognitoEnvironment.Nordic, "eu-north-1")]
	[InlineData(CognitoEnvironment.SapDev, "eu-central-1")]
	[InlineData(CognitoEnvironment.Frankfurt, "eu-central-1")]
	public void EachEnvironmentSignsInAtItsRegion(CognitoEnvironment environment, string region)
	{
		Assert.Equal(region, CognitoSettings.GetRegion(environment).SystemName);
	}

	[Fact]
	public void AnEnvironmentWithoutSettingsIsRefused()
	{
		Assert.Throws<NotImplementedException>(() => CognitoSettings.GetRegion(CognitoEnvironment.Ring));
	}
}
