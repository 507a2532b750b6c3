namespace dalbeNia.wpf.IxneZo.Security.Sydeto;

/// <summary>
/// The remote-unlock licences of the customer system, as a relay lock's page reads and uses them:
/// how many are free, whether the option is shown and allowed, and taking or returning one when a
/// relay is set to be unlocked remotely. The namespace is the one the relay lock page names.
/// </summary>
public interface IRemoteUnlockLicenseService
{
    /// <summary>Raised with the new number of free remote-unlock licences.</summary>
    event EventHandler<int> RemoteOpenLicenseCountChanged;

    Task<int> GetAvailableLicensesAsync();

    bool IsRemoteUnlockSectionVisible();

    bool IsSystemAccess();

    void TakeLicense();

    void ReleaseLicense();
}
