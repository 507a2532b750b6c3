using System.Web;
using CommunityToolkit.Mvvm.Messaging;
using JaldaTra.Application.CustomerSystem;
using Xunit;

namespace JaldaTra.Tests.Infrastructure;

public class InstanceHandOffTests
{
	[Fact]
	public async Task SecondInstanceHandsItsCallbackToTheRunningOne()
	{
		using var running = new PipeNotifier();
		var received = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
		running.AddMessageHandler((_, message) => received.TrySetResult(message));
		running.Start();

		var second = new PipeNotifier();
		var sent = false;
		for (var attempt = 0; attempt < 5 && !sent; attempt++)
		{
			sent = second.TrySend("app://callback?code=abc&state=xyz");
		}

		Assert.True(sent);
		Assert.Equal("app://callback?code=abc&state=xyz", await received.Task.WaitAsync(TimeSpan.FromSeconds(10)));
	}

	[Fact]
	public void SsoSignInAsksForTheCodeWithAnS256Challenge()
	{
		var session = new global::JaldaTra.Infrastructure.AWS.SessionState { Environment = CognitoEnvironment.SapDev };
		using var sso = new SsoAuthenticationService(new TokenValidator(), new WeakReferenceMessenger(), new PipeNotifier(), session);

		var url = sso.BuildAuthorizeUrl("anna@example.org");
		var query = HttpUtility.ParseQueryString(url.Substring(url.IndexOf('?')));

		Assert.Equal("S256", query["code_challenge_method"]);
		Assert.Matches("^[A-Za-z0-9_-]{43}$", query["code_challenge"]);
	}
}
