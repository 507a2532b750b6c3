/// <summary>
/// Asynchronously runs work against one given device session.
/// </summary>
public interface ISessionRunner
{
    Task RunSession(IDeviceSession session);
}
