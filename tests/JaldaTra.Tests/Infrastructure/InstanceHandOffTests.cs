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
}
