namespace dalbeNia.wpf.IxneZo.Security.Sydeto;

/// <summary>
/// The customer system's licences as the manage-devices pages use them: the remote-unlock licences
/// of <see cref="IRemoteUnlockLicenseService"/> (handed on to each relay lock), their reservation
/// while devices are edited, and the phone numbers that devices can be sent an SMS from.
/// </summary>
public interface ILicenseService : IRemoteUnlockLicenseService
{
    Task<IList<LicensePhoneNumber>> GetPhoneNumbers();

    void StartRelayHasRemoteUnlock();

    int GetNumberOfFreeAvailableUnlockLicenses();

    void SetAmountOfReservedUnlockLicenses(int amount);

    /// <summary>Completes once pending licence changes are done.</summary>
    Task GetLicenseChangesProgress();
}
