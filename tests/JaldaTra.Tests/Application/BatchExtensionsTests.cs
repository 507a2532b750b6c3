using Xunit;

namespace JaldaTra.Tests.Application;

public class BatchExtensionsTests
{
	[Fact]
	public async Task ItemsAreQueriedInBatchesAndResultsKeepInputOrder()
	{
		var batches = new List<int>();

		var result = await new[] { 1, 2, 3, 4, 5 }.SelectBatchesAsync<int, int>(2, async batch =>
		{
			lock (batches) batches.Add(batch.Count);
			await Task.Delay(batch[0] == 1 ? 30 : 0);
			return batch.Select(n => n * 10);
		});

		Assert.Equal([10, 20, 30, 40, 50], result);
		Assert.Equal([1, 2, 2], batches.Order());
	}
}
