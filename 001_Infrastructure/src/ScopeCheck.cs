using System.Threading;
using System.Threading.Tasks;
using JaldaTra.Domain.Keys;

internal sealed class ScopeCheck : ProgrammingStep
{
    private readonly IHardPacketService m_keyStore;
    private readonly IKeysProvider m_keysProvider;
    private readonly PageSource m_payloadUpdater;
    private readonly KeyRecord m_key;

    public ScopeCheck(KeyRecord a_key, IHardPacketService a_keyStore, IKeysProvider a_keysProvider, PageSource a_payloadUpdater, IDeviceSession a_appContext, IClientEvents a_eventSource) : base(a_key, a_keyStore, a_appContext, a_eventSource)
    {
        m_keysProvider = a_keysProvider;
        m_payloadUpdater = a_payloadUpdater;
        m_key = a_key;
        m_keyStore = a_keyStore;
    }

    protected override async Task RunCoreAsync(CancellationToken a_cancellationToken)
    {
        if (m_keyStore.IsPacketLocked)
        {
            return;
        }

        a_cancellationToken.ThrowIfCancellationRequested();
        var l_key = await m_keysProvider.GetHardPacket(m_key.Id);
        a_cancellationToken.ThrowIfCancellationRequested();
        m_payloadUpdater.WriteApplicationDataPayload(m_keyStore.ParsePacketInfo(l_key));
        a_cancellationToken.ThrowIfCancellationRequested();
        m_payloadUpdater.WriteApplicationHeaderPayload(l_key.BlocklistNumber);
    }
}
