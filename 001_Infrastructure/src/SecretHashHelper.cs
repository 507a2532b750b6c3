using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The secret hash that Cognito asks of an app client with a secret: Base64 of
/// HMAC-SHA256(secret, username + clientId). A client without a secret sends none (null).
/// </summary>
internal static class SecretHashHelper
{
    public static string? GetSecretHash(string username, string clientId, string? clientSecret)
    {
        if (string.IsNullOrEmpty(clientSecret))
        {
            return null;
        }
        using var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(clientSecret));
        return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(username + clientId)));
    }
}
