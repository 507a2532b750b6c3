/*
 * Wraps Windows DPAPI (ProtectedData with CurrentUser scope) to turn strings and an
 * environment-to-GUID map into Base64 ciphertext and back, and only the same Windows user account
 * can reverse it. To encrypt, the input is serialized or UTF-8 encoded, passed to Protect, and the
 * result is Base64-encoded. To decrypt, the same steps run in reverse order. SplitValue and
 * ProtectSecureValue work as a pair: SplitValue encrypts with fresh random entropy and returns
 * that entropy as Base64, and ProtectSecureValue decrypts only when given that same Base64 entropy
 * inside a SecureString. The class holds no state, so its methods may be called in any order.
 */
using System.Security;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using JaldaTra.Application.CustomerSystem;

public class DataProtector : IEnvironmentSecretStore
{
    public DataProtector() { }

    /// <summary>
    /// Encrypts the dictionary using Windows DPAPI and returns a Base64 encoded string.
    /// </summary>
    public string SerializeEnvironmentMap(Dictionary<CognitoEnvironment, Guid> dictionary)
    {
        // A null map throws, but an empty map is encrypted normally as the JSON text {}.
        ArgumentNullException.ThrowIfNull(dictionary);

        var json = System.Text.Json.JsonSerializer.Serialize(dictionary);
        var bytes = System.Text.Encoding.UTF8.GetBytes(json);
        var encryptedBytes = ProtectedData.Protect(bytes, null, DataProtectionScope.CurrentUser);

        return Convert.ToBase64String(encryptedBytes);
    }

    /// <summary>
    /// Decrypts a standard Base64 string back into a Dictionary using Windows DPAPI.
    /// </summary>
    public Dictionary<CognitoEnvironment, Guid> DeserializeEnvironmentMap(string secureString)
    {
        // Empty input is rejected with the same exception type as null, so callers cannot tell the
        // two cases apart.
        if (string.IsNullOrEmpty(secureString))
            throw new ArgumentNullException(nameof(secureString));

        var encryptedBytes = Convert.FromBase64String(secureString);
        var decryptedBytes = ProtectedData.Unprotect(encryptedBytes, null, DataProtectionScope.CurrentUser);
        var json = System.Text.Encoding.UTF8.GetString(decryptedBytes);

        // A payload whose JSON is the literal null deserializes to null, and this fallback turns
        // it into an empty map so callers never receive null.
        return System.Text.Json.JsonSerializer.Deserialize<Dictionary<CognitoEnvironment, Guid>>(json)
               ?? new Dictionary<CognitoEnvironment, Guid>();
    }

    /// <summary>
    /// Decrypts a Base64 encoded string back into a readable string using Windows DPAPI.
    /// </summary>
    public string UnprotectValue(string encryptedBase64)
    {
        // Unlike ProtectValue, this method has no empty check: the string is decoded and handed
        // straight to Unprotect with no entropy, which reverses both ProtectValue and
        // UnprotectSecureValue.
        var encryptedBytes = Convert.FromBase64String(encryptedBase64);
        var decryptedBytes = ProtectedData.Unprotect(encryptedBytes, null, DataProtectionScope.CurrentUser);
        return System.Text.Encoding.UTF8.GetString(decryptedBytes);
    }

    /// <summary>
    /// Decrypts a Base64 encoded string using Windows DPAPI with the Base64 encoded entropy held in the secure string.
    /// </summary>
    public string ProtectSecureValue(string base64String, SecureString optionalEntropy)
    {
        if (string.IsNullOrEmpty(base64String))
            throw new ArgumentNullException(nameof(base64String));

        // The entropy must not be empty because decryption needs the exact bytes given at
        // encryption time, which SplitValue generates as its salt. Unprotect fails when the
        // entropy differs.
        if (optionalEntropy == null || optionalEntropy.Length == 0)
            throw new ArgumentNullException(nameof(optionalEntropy), LocalizedStrings.ResourceTextFirst());

        byte[] bytes = Convert.FromBase64String(base64String);
        IntPtr ptr = IntPtr.Zero;
        byte[] entropy;

        try
        {
            // The SecureString is copied to unmanaged memory only long enough to read it as a
            // string. The finally block zeroes and frees that buffer even if the Base64 decode
            // throws.
            ptr = Marshal.SecureStringToGlobalAllocUnicode(optionalEntropy);
            // The SecureString must hold Base64 text. For example, SplitValue with a 16-byte salt
            // returns a 24-character string, and this line decodes it back to those 16 bytes.
            entropy = Convert.FromBase64String(Marshal.PtrToStringUni(ptr)!);
        }
        finally
        {
            if (ptr != IntPtr.Zero)
                Marshal.ZeroFreeGlobalAllocUnicode(ptr);
        }

        var decryptedBytes = ProtectedData.Unprotect(bytes, entropy, DataProtectionScope.CurrentUser);

        return System.Text.Encoding.UTF8.GetString(decryptedBytes);
    }

    /// <summary>
    /// Encrypt a secure string using Windows DPAPI and return as Base64 encoded string.
    /// </summary>
    public string UnprotectSecureValue(SecureString secureString)
    {
        IntPtr ptr = IntPtr.Zero;
        try
        {
            // This uses the same unmanaged copy-and-zero pattern as ProtectSecureValue. The text
            // is UTF-8 encoded and encrypted without entropy, so UnprotectValue can decrypt the
            // result.
            ptr = Marshal.SecureStringToGlobalAllocUnicode(secureString);
            System.Span<byte> plaintext = System.Text.Encoding.UTF8.GetBytes(Marshal.PtrToStringUni(ptr)!);
            var encryptedData = ProtectedData.Protect(plaintext.ToArray(), optionalEntropy: null, DataProtectionScope.CurrentUser);

            return Convert.ToBase64String(encryptedData);
        }
        finally
        {
            if (ptr != IntPtr.Zero)
                Marshal.ZeroFreeGlobalAllocUnicode(ptr);
        }

    }

    /// <summary>
    /// Encrypts a non-empty string with no entropy and returns Base64, the format UnprotectValue
    /// reverses.
    /// </summary>
    public string ProtectValue(string encrypted)
    {
        if (string.IsNullOrEmpty(encrypted))
            throw new ArgumentNullException(nameof(encrypted));

        var encryptedBytes = ProtectedData.Protect(System.Text.Encoding.UTF8.GetBytes(encrypted), optionalEntropy: null, DataProtectionScope.CurrentUser);
        return Convert.ToBase64String(encryptedBytes);
    }

    /// <summary>
    /// Encrypts plaintext using a newly generated random salt as DPAPI entropy and returns
    /// (ciphertext, salt), both as Base64. Both halves must be stored, because the ciphertext
    /// decrypts only through ProtectSecureValue with that exact salt.
    /// </summary>
    public (string, string) SplitValue(string plaintext, int saltSize)
    {
        // Empty input returns early, before saltSize is checked, so an empty plaintext gives two
        // empty strings even when saltSize is zero or negative.
        if (string.IsNullOrEmpty(plaintext))
            return (string.Empty, string.Empty);

        if (saltSize <= 0)
            throw new ArgumentOutOfRangeException(nameof(saltSize), LocalizedStrings.ResourceTextFourth());

        var salt = new byte[saltSize];
        RandomNumberGenerator.Fill(salt);

        // Base64 makes the salt about a third longer: with saltSize 16, the 16 random bytes become
        // a 24-character string ending in ==.
        var saltString = Convert.ToBase64String(salt);
        var encryptedData = ProtectedData.Protect(
                System.Text.Encoding.UTF8.GetBytes(plaintext),
                optionalEntropy: salt,
                DataProtectionScope.CurrentUser);

        var encrypted = Convert.ToBase64String(encryptedData);
        return (encrypted, saltString);
    }
}
