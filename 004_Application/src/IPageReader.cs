/// <summary>
/// Reads pages of T, optionally filtered, and gets or replaces a set of selected ids.
/// </summary>
public interface IPageReader<T>
{
    HashSet<Guid> GetSelectedIds();
    void SetSelectedIds(HashSet<Guid> value);
    Task<T> ReadPage();
    Task<T> ReadPageFiltered(string searchTerm, int pageSize, bool? isActive = null, string[]? columns = null);
}
