/*
 * Wraps one async loader delegate that returns either a list of reports or one report;
 * LoadPagesAsync adapts its result to a list and ExecuteTask adapts it to a single report.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

public class PageLoader : IExecutableItem
{
    /// <summary>
    /// Each constructor sets one of these fields and leaves the other null; both are null only if a
    /// null delegate was passed.
    /// </summary>
    private readonly Func<Task<List<ErrorReport>>> multiLoader;
    private readonly Func<Task<ErrorReport>> singleLoader;

    public PageLoader(Func<Task<List<ErrorReport>>> loader)
    {
        multiLoader = loader;
    }

    public PageLoader(Func<Task<ErrorReport>> loader)
    {
        singleLoader = loader;
    }

    public async Task<List<ErrorReport>> LoadPagesAsync()
    {
        if (multiLoader != null)
        {
            return await multiLoader();
        }

        if (singleLoader != null)
        {
            var report = await singleLoader();
            return new List<ErrorReport>(1) { report };
        }

        return new List<ErrorReport>();
    }

    public async Task<ErrorReport> ExecuteTask()
    {
        if (multiLoader != null)
        {
            var reports = await multiLoader();
            // Only the first report is kept here, and an empty list maps to ErrorReport.Empty().
            return reports.Count > 0 ? reports[0] : ErrorReport.Empty();
        }

        if (singleLoader != null)
        {
            return await singleLoader();
        }

        return ErrorReport.Empty();
    }
}
