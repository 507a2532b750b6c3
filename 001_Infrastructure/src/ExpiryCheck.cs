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

    protected override async Task<bool> RunCoreAsync(CancellationToken a_cancellationToken)
    {
        a_cancellationToken.ThrowIfCancellationRequested();
        if (m_key.IsInitialDataUpdated())
        {
            return true;
        }

        if (string.IsNullOrEmpty(m_keyStore.GetKeyValidTo()))
        {
            throw new ProgrammingException("Cannot determine key definition by old key number");
        }

        var l_keyType = m_key.GetKeyType();
        if (l_keyType is KeyType.K5)
        {
            await m_keysProvider.UpdateK5KeyInitialData(m_key.ConvertToKeyDto(), m_keyStore.GetKeyId(), m_keyStore.GetKeyValidTo());
            m_key.SetKeyValidTo(m_keyStore.GetKeyValidTo());
            m_key.SetKeyId(m_keyStore.GetKeyId());
        }
        else if (l_keyType is KeyType.S10)
        {
            await m_keysProvider.UpdateInitialData(m_key.ConvertToKeyDto(), m_keyStore.GetKeyId(), m_keyStore.GetKeyValidTo(), m_keyStore.GetKeyIssued(), m_keyStore.GetApplicationNumber());
            m_key.SetKeyValidTo(m_keyStore.GetKeyValidTo());
            m_key.SetKeyId(m_keyStore.GetKeyId());
        }

        return true;
    }
}
