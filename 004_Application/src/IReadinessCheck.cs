/// <summary>
/// Pairs an IsReady query with a Prepare call.
/// </summary>
public interface IReadinessCheck
{
    bool IsReady();
    void Prepare();
}
