/*
 * Protects and unprotects string and SecureString values, splits a value in two at an index, and
 * turns a CognitoEnvironment-to-Guid map into one string and back.
 */
using System.Security;
using JaldaTra.Application.CustomerSystem;

public interface IEnvironmentSecretStore
{
    string ProtectValue(string value);
    string ProtectSecureValue(string key, SecureString value);
    string UnprotectSecureValue(SecureString value);
    string UnprotectValue(string value);
    (string, string) SplitValue(string value, int index);
    string SerializeEnvironmentMap(Dictionary<CognitoEnvironment, Guid> environmentMap);
    Dictionary<CognitoEnvironment, Guid> DeserializeEnvironmentMap(string value);
}
