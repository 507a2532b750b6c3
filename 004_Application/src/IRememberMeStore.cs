using JaldaTra.Application.CustomerSystem;
using JaldaTra.Application.LocalStorage;

/// <summary>
/// Keeps the remembered sign-in settings between runs; implemented by Infrastructure's
/// RememberMeStore.
/// </summary>
public interface IRememberMeStore
{
    RememberMeState LoadRememberMe();

    void SaveRememberMe(RememberMeState secureStorage);

    void SetLanguage(string languageCode);

    void StoreEnvironment(CognitoEnvironment environmentType, Guid userId);
}
