/*
 * Fetches the commissioning packet for the key record's Id from the keys provider. It then gives
 * the page source the response's time-limit packet and a packet info built by the key store from
 * the whole response. All of this is skipped when the key store already reports a pending packet.
 */
using System.Threading;
using System.Threading.Tasks;
using JaldaTra.Domain.Keys;

internal sealed class FetchCommissioningPacketStep : ProgrammingStep
{
    private readonly IKeysProvider _keysProvider;
    private readonly PageSource _pageSource;
    private readonly IHardPacketService _keyStore;
    private readonly KeyRecord _keyContext;

    public FetchCommissioningPacketStep(KeyRecord keyContext, IKeysProvider keysProvider, IHardPacketService keyStore, PageSource pageSource, IDeviceSession appContext, IClientEvents eventSource)
        : base(keyContext, keyStore, appContext, eventSource)
    {
        _keysProvider = keysProvider;
        _pageSource = pageSource;
        _keyStore = keyStore;
        _keyContext = keyContext;
    }

    protected override async Task RunCoreAsync(CancellationToken cancellationToken)
    {
        // With a packet pending there is no cancellation check, no request, and the page source
        // keeps its current values.
        if (_keyStore.IsPacketPending)
        {
            return;
        }

        cancellationToken.ThrowIfCancellationRequested();
        var response = await _keysProvider.GetCommissioningPacket(_keyContext.Id);
        _pageSource.SetCommissioningTimeLimitPacket(response.CommissioningTimeLimitPacket);
        _pageSource.SetHardPacket(_keyStore.BuildPacketInfo(response));
    }
}
