/*
 * Holds sections and page groups in the order they were added and hands them out one at a time
 * through a shared cursor. It then runs a collection's items either one after another, stopping
 * early, or all at once. Check IsLoaded before each GetItemCollection call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

public class EntryPager : IItemProvider
{
    readonly List<IItemCollection> _items = [];
    /// <summary>
    /// Index of the next collection to hand out; nothing resets it.
    /// </summary>
    int _position;

    public bool IsLoaded => _position < _items.Count;

    public Workflow AddSection(string value, bool required = false, bool failFast = false)
    {
        Workflow r;
        _items.Add(r = new(value, required, failFast));
        return r;
    }

    public PageLoaderBuilder AddPage(string value, bool multiple = false)
    {
        PageLoaderBuilder r;
        _items.Add(r = new(value, multiple));
        return r;
    }

    public async Task<IEnumerable<ErrorReport>> ResolveItems(IItemCollection collection)
    {
        // Hidden collections run one item at a time; visible ones run concurrently.
        if (!collection.IsVisible)
        {
            return await CollectEntries(collection);
        }
        return await FetchAll(collection);
    }

    public IItemCollection GetItemCollection()
    {
        // Post-increment returns the current collection, then advances; calling past the end
        // throws.
        return _items[_position++];
    }

    async Task<IEnumerable<ErrorReport>> CollectEntries(IItemCollection collection)
    {
        List<ErrorReport> reports = [];
        foreach (IExecutableItem item in collection.Items)
        {
            if (item is PageLoader loader)
            {
                List<ErrorReport> pageReports = await loader.LoadPagesAsync();
                reports.AddRange(pageReports);
                // One non-reportable page report ends the loop, but the whole batch is already
                // kept.
                if (pageReports.Any(w => !w.IsReportable))
                {
                    return reports;
                }
            }
            else
            {
                ErrorReport report = await item.ExecuteTask();
                reports.Add(report);
                if (!report.IsReportable)
                {
                    return reports;
                }
            }
        }
        return reports;
    }

    async Task<IEnumerable<ErrorReport>> FetchAll(IItemCollection collection)
    {
        // No early stop here: every item runs, and results keep item order.
        return await Task.WhenAll(collection.Items.Select(w => w.ExecuteTask()));
    }
}
