/// <summary>
/// Splits a sequence into fixed-size chunks and maps each chunk through an async function, starting
/// every chunk's mapping before awaiting any, then joins the outputs in chunk order.
/// </summary>
public static class BatchExtensions
{
    public static IEnumerable<IEnumerable<TInput>> Batch<TInput>(
        IEnumerable<TInput> source, int batchSize)
    {
        var items = source as List<TInput> ?? source.ToList();
        for (int i = 0; i < items.Count; i += batchSize)
        {
            // With 5 items and a size of 2, this yields items 0-1, 2-3, then 4.
            yield return items.Skip(i).Take(batchSize);
        }
    }

    public static async Task<List<TResult>> SelectBatchesAsync<TInput, TResult>(
        this IEnumerable<TInput> source, int batchSize,
        Func<List<TInput>, Task<IEnumerable<TResult>>> mapper)
    {
        var batchResults = await Task.WhenAll(
            Batch(source, batchSize)
            .Select(batch => batch.ToList())
            .ToList()
            .Select(mapper)
            .ToList()
        );

        var results = batchResults
            .SelectMany(result => result)
            .ToList();

        return results;
    }
}
