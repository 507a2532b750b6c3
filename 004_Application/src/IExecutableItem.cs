/// <summary>
/// Runs one item's task asynchronously and returns its outcome as an ErrorReport.
/// </summary>
public interface IExecutableItem
{
    Task<ErrorReport> ExecuteTask();
}
