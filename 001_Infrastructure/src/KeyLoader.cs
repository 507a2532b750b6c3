internal sealed class KeyLoader(
    PageSource pageSource,
    IHardPacketService keyStore) : IConnectionChecker
{
    public async Task<bool> CheckAsync(CancellationToken ct)
    {
        // Without a transfer id there is nothing to verify.
        if (pageSource.TransferId == null)
            return false;

        // At the limit no new id is fetched, yet true is returned.
        if (keyStore.PacketSize < pageSource.MaxVerifyCount)
        {
            ct.ThrowIfCancellationRequested();

            pageSource.SetVerifyId(await keyStore.ValidatePacket(pageSource.TransferId));
        }

        return true;
    }
}
