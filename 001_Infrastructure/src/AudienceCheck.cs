using System;
using System.Threading;
using System.Threading.Tasks;
using JaldaTra.Domain.Keys;

internal sealed class AudienceCheck : ProgrammingStep
{
    private readonly IHardPacketService m_keyStore;
    private readonly PageSource m_payloadUpdater;
    private readonly KeyRecord m_key;
    private readonly IKeysProvider m_keysProvider;

    public AudienceCheck(KeyRecord a_key, IHardPacketService a_keyStore, IKeysProvider a_keysProvider, PageSource a_payloadUpdater, IDeviceSession a_appContext, IClientEvents a_eventSource) : base(a_key, a_keyStore, a_appContext, a_eventSource)
    {
        m_keyStore = a_keyStore;
        m_payloadUpdater = a_payloadUpdater;
        m_key = a_key;
        m_keysProvider = a_keysProvider;
    }

    protected override async Task RunCoreAsync(CancellationToken a_cancellationToken)
    {
        if (m_keyStore.IsPacketLocked)
        {
            return;
        }

        if (m_payloadUpdater.ReadHardPacket() == null)
        {
            return;
        }

        a_cancellationToken.ThrowIfCancellationRequested();
        await m_keysProvider.UpdateHardPacket(m_key.Id, m_payloadUpdater.ReadHardPacket());
    }
}
