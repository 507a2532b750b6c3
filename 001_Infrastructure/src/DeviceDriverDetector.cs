using System.Threading.Tasks;

/// <summary>
/// Runs a programming key session once the key is ready (ProgrammingKeyViewModel starts it): the
/// key's data is loaded onto it, then the programming results it holds are sent to the server.
/// </summary>
public class DeviceDriverDetector : ISessionRunner
{
    public async Task RunSession(IDeviceSession session)
    {
        await session.ConnectAsync();
        await session.SynchronizeAsync();
    }
}
