using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// The last step of a key's programming (AuthorizationChecks, KeyProcessor). It writes nothing
/// itself: as every ProgrammingStep, it then checks that the key held is still the one programmed
/// and reports the key written.
/// </summary>
internal sealed class FinalizeAction : ProgrammingStep
{
    public FinalizeAction(KeyRecord a_key, IHardPacketService a_keyStore, IDeviceSession a_appContext, IClientEvents a_eventSource) : base(a_key, a_keyStore, a_appContext, a_eventSource)
    {
    }

    protected override Task RunCoreAsync(CancellationToken a_cancellationToken) => Task.CompletedTask;
}
