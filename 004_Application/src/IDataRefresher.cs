/// <summary>
/// An asynchronous RefreshData hook, a separate contract from IDataLoader.
/// </summary>
public interface IDataRefresher
{
    Task RefreshData();
}
