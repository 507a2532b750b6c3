using Xunit;
using Session = global::JaldaTra.Infrastructure.AWS.SessionState;

namespace JaldaTra.Tests.Infrastructure;

public class SessionRenewalTests
{
	[Theory]
	[InlineData(1, true)]
	[InlineData(30, false)]
	public async Task TokenIsRenewedOnlyOnceLessThanOneLifetimeIsLeft(int minutesLeft, bool renewed)
	{
		var renewals = 0;
		var session = new Session
		{
			Timeout = TimeSpan.FromMilliseconds(10),
			ExpiresAt = DateTime.UtcNow.AddMinutes(minutesLeft),
			TokenFactory = () =>
			{
				Interlocked.Increment(ref renewals);
				return Task.CompletedTask;
			}
		};
		using var refresher = new CacheRefresher(session);

		refresher.Open();
		for (var waited = 0; waited < 3000 && Volatile.Read(ref renewals) == 0; waited += 20)
		{
			await Task.Delay(20);
			if (!renewed && waited >= 300)
			{
				break;
			}
		}

		Assert.Equal(renewed, Volatile.Read(ref renewals) > 0);
	}
}
