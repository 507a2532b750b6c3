/// <summary>
/// A single asynchronous LoadData entry point for callers to await.
/// </summary>
public interface IDataLoader
{
    Task LoadData();
}
