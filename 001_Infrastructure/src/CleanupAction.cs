using System.Threading;
using System.Threading.Tasks;

internal sealed class CleanupAction : ProgrammingStep
{
    private readonly IHardPacketService m_keyStore;

    public CleanupAction(KeyRecord a_key, IHardPacketService a_keyStore, IDeviceSession a_appContext, IClientEvents a_eventSource) : base(a_key, a_keyStore, a_appContext, a_eventSource)
    {
        m_keyStore = a_keyStore;
    }

    protected override Task RunCoreAsync(CancellationToken a_cancellationToken)
    {
        m_keyStore.ResetPacket();
        return Task.CompletedTask;
    }
}
