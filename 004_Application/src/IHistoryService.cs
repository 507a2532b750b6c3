/*
 * Loads history as LicenseItem entries and the user profile as LicenseContext.
 */
using JaldaTra.Application.Licenses;
public interface IHistoryService
{
    Task<List<LicenseItem>> GetHistoryEntries();
    Task<LicenseContext> GetUserProfile();
}
