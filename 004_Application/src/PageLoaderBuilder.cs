/*
 * Builds a titled, hidden collection of PageLoader items; each AddLoader call wraps a delegate in
 * a new PageLoader and returns the builder so calls can be chained.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

public class PageLoaderBuilder : IItemCollection
{
    private readonly string title;
    private readonly bool isSelectable;
    private readonly List<PageLoader> loaders = new List<PageLoader>();

    public PageLoaderBuilder(string title, bool isSelectable = false)
    {
        this.title = title;
        this.isSelectable = isSelectable;
    }

    public int Limit { get; set; }

    /// <summary>
    /// Exposes the backing list itself, so loaders added later also appear, in the order they were
    /// added.
    /// </summary>
    public IEnumerable<IExecutableItem> Items => loaders;

    public string Title => title;

    /// <summary>
    /// Hidden regardless of constructor arguments.
    /// </summary>
    public bool IsVisible => false;

    public bool IsSelectable => isSelectable;

    public PageLoaderBuilder AddLoader(Func<Task<List<ErrorReport>>> loader)
    {
        loaders.Add(new PageLoader(loader));
        return this;
    }

    public PageLoaderBuilder AddLoader(Func<Task<ErrorReport>> loader)
    {
        loaders.Add(new PageLoader(loader));
        return this;
    }
}
