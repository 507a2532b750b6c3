using System;
using System.Threading;
using System.Threading.Tasks;
using JaldaTra.Domain.Keys;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Shared.Keys;

internal sealed class KeyRevocationAction : ProgrammingStep
{
    private readonly PageSource m_payloadUpdater;
    private readonly IKeysProvider m_keysProvider;
    private readonly IHardPacketService m_keyStore;
    private readonly KeyRecord m_key;

    public KeyRevocationAction(KeyRecord a_key, IKeysProvider a_keysProvider, IHardPacketService a_keyStore, PageSource a_payloadUpdater, IDeviceSession a_appContext, IClientEvents a_eventSource) : base(a_key, a_keyStore, a_appContext, a_eventSource)
    {
        m_keysProvider = a_keysProvider;
        m_payloadUpdater = a_payloadUpdater;
        m_keyStore = a_keyStore;
        m_key = a_key;
    }

    protected override async Task RunCoreAsync(CancellationToken a_cancellationToken)
    {
        a_cancellationToken.ThrowIfCancellationRequested();
        var l_key = await m_keysProvider.GetHardPacketData(m_key.Id);
        a_cancellationToken.ThrowIfCancellationRequested();
        m_payloadUpdater.WriteInitialDataPayload(m_keyStore.BuildPacketData(l_key));

        a_cancellationToken.ThrowIfCancellationRequested();
        m_payloadUpdater.WriteApplicationDataPayload(m_keyStore.ParsePacketData(l_key));

        a_cancellationToken.ThrowIfCancellationRequested();
        m_payloadUpdater.WriteApplicationHeaderPayload(l_key.BlocklistNumber);
    }
}
