/*
 * Keeps one generic credential in the Windows Credential Manager under a fixed target name.
 * StoreCredential protects the password through the environment secret store before SaveCredential
 * writes it. GetSecurePassword reads the entry back, unprotects its serialized record and returns
 * it as a SecureString.
 */
using System;
using System.Security;
using CredentialManagement;
using JaldaTra.Application.Common.SecureString;

public class CredentialStore : IUserCredentialManager {
    /// <summary>
    /// Every method addresses this same single target, so only one credential is managed.
    /// </summary>
    private static readonly string _target = "JaldaTra";
    private readonly IEnvironmentSecretStore _accountConverter;
    private readonly ISecureStringHelper _secureStringHelper;

    public CredentialStore(
        IEnvironmentSecretStore accountConverter,
        ISecureStringHelper secureStringHelper) {
        _accountConverter = accountConverter;
        _secureStringHelper = secureStringHelper;
    }

    public bool CredentialExists() {
        var credential = new Credential {
            Target = _target
        };

        return credential.Load();
    }

    public void DeleteCredential() {
        var credential = new Credential {
            Target = _target
        };

        // A false result from Delete, such as when nothing is stored, becomes an exception, so
        // callers can check CredentialExists first.
        if (!credential.Delete()) {
            throw new Exception("Failed to delete credential from credential manager");
        }
    }

    public StoredCredential? ReadCredential() {
        var credential = new Credential {
            Target = _target
        };

        // A false result from Load means no entry exists, which yields null instead of an
        // exception.
        if (!credential.Load()) {
            return null;
        }

        return new StoredCredential(string.Empty, credential.Password!, _target, credential.Username!);
    }

    public SecureString? GetSecurePassword() {
        var account = ReadCredential();

        if (account is null) {
            return null;
        }

        // Unprotecting reverses the ProtectValue call made in StoreCredential.
        return _secureStringHelper.ToSecureString(_accountConverter.UnprotectValue(account.Serialize()));
    }

    public void SaveCredential(string username, string password) {
        var credential = new Credential {
            Target = _target,
            Username = username,
            Password = password,
            PersistanceType = PersistanceType.LocalComputer,
            Type = CredentialType.Generic
        };
        credential.Save();
    }

    public void StoreCredential(string username, string password) {
        var nonSecureString = string.Empty;
        // A null or empty password skips protection and is saved as an empty string.
        if (!string.IsNullOrEmpty(password)) {
            nonSecureString = _accountConverter.ProtectValue(password);
        }

        SaveCredential(username, nonSecureString);
    }
}
