/// <summary>
/// The user-account operations of UserService, under which ServiceRegistry registers it. Written
/// from UserService's public members, which the first commit declared without the interface.
/// </summary>
public interface IAccountLookup
{
    Task ResetUserMfaAsync(Guid userId);

    Task<AccountKind> ResetUserMfaAndGetAccountKind(Guid userId);

    Task<AccountState> DeleteUserAndGetAccountState(Guid userId);

    string BuildDisplayName(string first, string second);
}
