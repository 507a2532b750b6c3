/// <summary>
/// Loads the CustomerSite list asynchronously and returns it.
/// </summary>
public interface IItemListProvider
{
    Task<List<CustomerSite>> LoadItems();
}
