/*
 * Keeps the login remember-me settings in a JSON file at AppPaths.ConfigFilePath. The user name,
 * region and per-environment user GUID map are encrypted through the injected secret store, while
 * the flags and language code are written as plain values. LoadRememberMe starts from defaults and
 * overlays whatever the file holds, and SaveRememberMe encrypts the state and writes it back.
 * StoreEnvironment and SetLanguage load the full state, change one part and save all of it, so
 * every field is re-encrypted and rewritten on each call.
 */
using JaldaTra.Application.CustomerSystem;
using Newtonsoft.Json;
using JaldaTra.Application.LocalStorage;


public class RememberMeStore(IEnvironmentSecretStore cryptographyService, IFileSystem fileSystem) : IRememberMeStore
{
    #region Users Cache files methods

    private readonly IEnvironmentSecretStore _cryptographyService = cryptographyService;
    private readonly IFileSystem _fileSystem = fileSystem;

    /// <summary>
    /// Both branches leave the map holding userId for environmentType and rewrite the file. An
    /// existing entry is replaced, so each environment keeps a single remembered user.
    /// </summary>
    public void StoreEnvironment(CognitoEnvironment environmentType, Guid userId)
    {
        var secureStorage = LoadRememberMe();

        if (secureStorage.UserGuids.ContainsKey(environmentType))
        {
            // Update existing value
            secureStorage.UserGuids[environmentType] = userId;
            SaveRememberMe(secureStorage);
        }
        else if (secureStorage.UserGuids.TryAdd(environmentType, userId))
        {
            SaveRememberMe(secureStorage);
        }
    }

    /// <summary>
    /// Returns the defaults when no file exists. Otherwise each encrypted field is decrypted only
    /// when it was stored non-empty, so the empty strings written by SaveRememberMe come back as
    /// defaults and never reach the decryptor.
    /// </summary>
    public RememberMeState LoadRememberMe()
    {
        var secureStorage = new RememberMeState
        {
            RememberMe = false,
            HasDismissedHelpBanner = false,
            SsoLogin = false,
            UserName = string.Empty,
            Region = string.Empty,
            LanguageCode = string.Empty,
            UserGuids = new Dictionary<CognitoEnvironment, Guid>()
        };
        var filePath = AppPaths.ConfigFilePath;
        if (!_fileSystem.FileExists(filePath))
            return secureStorage;

        // If the file holds the JSON literal null, the result is null and the defaults are
        // returned unchanged.
        var localData = JsonConvert.DeserializeObject<RememberMeEncryptedData>(_fileSystem.ReadAllText(filePath));
        if (localData != null)
        {

            if (!string.IsNullOrEmpty(localData.EncryptedUserName))
                secureStorage.UserName = _cryptographyService.UnprotectValue(localData.EncryptedUserName);

            if (!string.IsNullOrEmpty(localData.EncryptedRegion))
                secureStorage.Region = _cryptographyService.UnprotectValue(localData.EncryptedRegion);
            // An empty stored map string means no environments were saved. Skipping it keeps the
            // empty default dictionary and avoids DeserializeEnvironmentMap, which in
            // DataProtector throws on empty input.
            if (!string.IsNullOrEmpty(localData.PreviouslySelectedCustomerSystems))
                secureStorage.UserGuids = _cryptographyService.DeserializeEnvironmentMap(localData.PreviouslySelectedCustomerSystems);

            secureStorage.RememberMe = localData.RememberMe;
            secureStorage.SsoLogin = localData.SsoLogin;
            secureStorage.LanguageCode = localData.LanguageCode;
            secureStorage.HasDismissedHelpBanner = localData.HasDismissedHelpBanner;
        }
        return secureStorage;
    }

    public void SaveRememberMe(RememberMeState secureStorage)
    {
        // Each encrypted field starts as an empty string, which LoadRememberMe treats as unset, so
        // a blank region, a blank user name or an empty map round-trips to the defaults.
        string encryptedUserName = string.Empty;
        string encryptedRegion = string.Empty;
        string encryptedUserGuidsArray = string.Empty;

        if (!string.IsNullOrEmpty(secureStorage.Region))
            encryptedRegion = _cryptographyService.ProtectValue(secureStorage.Region);

        if (!string.IsNullOrEmpty(secureStorage.UserName))
            encryptedUserName = _cryptographyService.ProtectValue(secureStorage.UserName);

        // Encrypt the dictionary (serializes to JSON and encrypts to a Base64 string)
        if (secureStorage.UserGuids != null && secureStorage.UserGuids.Count > 0)
            encryptedUserGuidsArray = _cryptographyService.SerializeEnvironmentMap(secureStorage.UserGuids);

        // The directory is created before any file access so that WriteAllText does not fail on a
        // first run.
        if (!_fileSystem.DirectoryExists(AppPaths.AppDataDirectory))
            _fileSystem.CreateDirectory(AppPaths.AppDataDirectory);

        var filePath = AppPaths.ConfigFilePath;

        // currentData is written only when no file exists yet; an existing file is updated through
        // its deserialized object below.
        var currentData = new RememberMeEncryptedData()
        {
            RememberMe = secureStorage.RememberMe,
            SsoLogin = secureStorage.SsoLogin,
            EncryptedRegion = encryptedRegion,
            EncryptedUserName = encryptedUserName,
        };

        currentData.LanguageCode = secureStorage.LanguageCode ?? string.Empty;
        currentData.HasDismissedHelpBanner = secureStorage.HasDismissedHelpBanner;
        currentData.PreviouslySelectedCustomerSystems = encryptedUserGuidsArray;

        // Encryption runs above, outside this try, so its exceptions reach the caller unwrapped.
        // Only failures while reading, parsing or writing the file get the localized wrapper.
        try
        {
            if (_fileSystem.FileExists(filePath))
            {
                // Reusing the deserialized object keeps any stored property that this method does
                // not assign. Every property it does assign is overwritten with the new values.
                var existingData = JsonConvert.DeserializeObject<RememberMeEncryptedData>(_fileSystem.ReadAllText(filePath));
                if (existingData != null)
                {
                    // Update the VALUES of the existing object, but keep it as an object!
                    existingData.RememberMe = secureStorage.RememberMe;
                    existingData.SsoLogin = secureStorage.SsoLogin;
                    existingData.EncryptedRegion = encryptedRegion;
                    existingData.EncryptedUserName = encryptedUserName;
                    existingData.LanguageCode = secureStorage.LanguageCode ?? string.Empty;
                    existingData.HasDismissedHelpBanner = secureStorage.HasDismissedHelpBanner;
                    existingData.PreviouslySelectedCustomerSystems = encryptedUserGuidsArray;
                    var jsonData = JsonConvert.SerializeObject(existingData, Formatting.Indented);
                    this._fileSystem.WriteAllText(filePath, jsonData);
                }
            }
            else
            {
                // Create a new one
                _fileSystem.WriteAllText(filePath, JsonConvert.SerializeObject(currentData, Formatting.Indented));
            }
        }
        catch (Exception ex)
        {
            // The original exception is kept as InnerException so the underlying I/O or JSON cause
            // stays visible.
            throw new Exception(LocalizedStrings.ResourceTextSecond(), ex);
        }
    }

    /// <summary>
    /// The whole state is loaded first so that changing the language does not clear the remembered
    /// user, region or environment map when the file is rewritten.
    /// </summary>
    public void SetLanguage(string languageCode)
    {
        var secureStorage = LoadRememberMe();

        secureStorage.LanguageCode = languageCode;
        SaveRememberMe(secureStorage);
    }
    #endregion
}
