/// <summary>
/// The user's stored sign-in credential; implemented by Infrastructure's CredentialStore.
/// </summary>
public interface IUserCredentialManager
{
    void DeleteCredential();
}
