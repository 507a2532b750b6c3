/*
 * Reads, stores and removes LicenseSettings sessions, and records an owner id for an environment.
 */
using JaldaTra.Application.CustomerSystem;

public interface ISessionStorage
{
    LicenseSettings GetStoredSession();
    void StoreSession(LicenseSettings settings);
    void RemoveSession(string key);
    void SetSessionOwner(CognitoEnvironment environment, Guid ownerId);
}
