/*
 * Keeps secure session data: stores or updates values by key, and returns a SecureString and
 * LockReferenceInfo.
 */
using System.Security;

public interface ISecureSessionStore
{
    bool IsSecureSessionActive();
    void ClearSecureSession();
    LockReferenceInfo GetSecureSession();
    SecureString GetSecureValue();
    void StoreSecureValue(string key, string value);
    void UpdateSecureValue(string key, string value);
}
