using System;
using System.Threading;
using System.Threading.Tasks;
using JaldaTra.Domain.Keys;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Shared.Keys;

internal sealed class ExpiryCheck : ProgrammingStep
{
    private readonly KeyRecord m_key;
    private readonly IHardPacketService m_keyStore;
    private readonly IKeysProvider m_keysProvider;
    public ExpiryCheck(KeyRecord a_key, IHardPacketService a_keyStore, IKeysProvider a_keysProvider, IDeviceSession a_appContext, IClientEvents a_eventSource) : base(a_key, a_keyStore, a_appContext, a_eventSource)
    {
        m_key = a_key;
        m_keyStore = a_keyStore;
        m_keysProvider = a_keysProvider;
    }

    protected override async Task RunCoreAsync(CancellationToken a_cancellationToken)
    {
        a_cancellationToken.ThrowIfCancellationRequested();
        if (m_key.HasCode)
        {
            return;
        }

        if (string.IsNullOrEmpty(m_keyStore.PacketSerial))
        {
            throw new ProgrammingException("Cannot determine key definition by old key number");
        }

        var l_keyType = m_key.Kind;
        if (l_keyType is KeyType.K5Key)
        {
            await m_keysProvider.UpdateK5KeyInitialData(m_key.Id, m_keyStore.PacketLabel, m_keyStore.PacketSerial);
            m_key.Code = m_keyStore.PacketSerial;
            m_key.Title = m_keyStore.PacketLabel;
        }
        else if (l_keyType is KeyType.KeyFob)
        {
            await m_keysProvider.UpdateInitialData(m_key.Id, m_keyStore.PacketLabel, m_keyStore.PacketSerial, m_keyStore.PacketVersion, m_keyStore.PacketDescription);
            m_key.Code = m_keyStore.PacketSerial;
            m_key.Title = m_keyStore.PacketLabel;
        }
    }
}
