/// <summary>
/// Supplies an IItemCollection and resolves its items, returning their ErrorReports asynchronously.
/// </summary>
public interface IItemProvider
{
    bool IsLoaded { get; }
    Task<IEnumerable<ErrorReport>> ResolveItems(IItemCollection collection);
    IItemCollection GetItemCollection();
}
