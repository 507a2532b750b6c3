// Plain stand-in for the remote-unlock licence server, which the first commit doesn't name.
// It always refuses: no licence is free (every count is 0), TakeLicense never gets one, a
// reservation changes nothing and no phone number is known. Nothing can be set to pass it.
using dalbeNia.wpf.IxneZo.Security.Sydeto;

namespace JaldaTra.RemoteUnlockLicense;

public sealed class RemoteUnlockLicenseService : ILicenseService
{
    public event EventHandler<int>? RemoteOpenLicenseCountChanged;

    public Task<int> GetAvailableLicensesAsync() => Task.FromResult(0);

    public int GetNumberOfFreeAvailableUnlockLicenses() => 0;

    // Shown, so the relay page tells that no licence is available.
    public bool IsRemoteUnlockSectionVisible() => true;

    // Answered as system access, so a relay page never enables the remote-unlock option (with no
    // licence taken, a cleared option could otherwise be set again).
    public bool IsSystemAccess() => true;

    // No licence is taken; the pages are told again that none is free.
    public void TakeLicense() => RemoteOpenLicenseCountChanged?.Invoke(this, 0);

    public void ReleaseLicense() => RemoteOpenLicenseCountChanged?.Invoke(this, 0);

    public void StartRelayHasRemoteUnlock()
    {
    }

    public void SetAmountOfReservedUnlockLicenses(int amount)
    {
    }

    public Task GetLicenseChangesProgress() => Task.CompletedTask;

    public Task<IList<LicensePhoneNumber>> GetPhoneNumbers() => Task.FromResult<IList<LicensePhoneNumber>>([]);
}
