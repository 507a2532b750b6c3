// Stand-in for the unserved AWSSDK.CognitoIdentityProvider package: the user pool that the plain
// stand-in of the sign-in service keeps, as a JSON file, with its password, token and code helpers.
using System.Buffers.Text;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Amazon.CognitoIdentityProvider;

internal sealed class UserPool
{
    public string SigningKey { get; set; } = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
    public Dictionary<string, PoolUser> Users { get; set; } = [];
    public Dictionary<string, PendingChallenge> Challenges { get; set; } = [];

    static readonly Lock FileLock = new();
    static readonly JsonSerializerOptions Json = new() { WriteIndented = true };

    // Loads the pool, lets the call change it and saves it again, unless the call failed.
    public static T Update<T>(string path, Func<UserPool, T> call)
    {
        lock (FileLock)
        {
            var pool = File.Exists(path) ? JsonSerializer.Deserialize<UserPool>(File.ReadAllText(path))! : new UserPool();
            var result = call(pool);
            Directory.CreateDirectory(Path.GetDirectoryName(path)!);
            File.WriteAllText(path, JsonSerializer.Serialize(pool, Json));
            return result;
        }
    }

    public static string HashPassword(string password)
    {
        var salt = RandomNumberGenerator.GetBytes(16);
        return Convert.ToBase64String(salt) + "." + Convert.ToBase64String(Pbkdf2(password, salt));
    }

    public static bool CheckPassword(string password, string stored)
    {
        var parts = stored.Split('.');
        return CryptographicOperations.FixedTimeEquals(Pbkdf2(password, Convert.FromBase64String(parts[0])), Convert.FromBase64String(parts[1]));
    }

    static byte[] Pbkdf2(string password, byte[] salt) =>
        Rfc2898DeriveBytes.Pbkdf2(password ?? string.Empty, salt, 100_000, HashAlgorithmName.SHA256, 32);

    public static string NewCode() => RandomNumberGenerator.GetInt32(0, 1_000_000).ToString("D6");

    public static string NewToken() => Base64Url.EncodeToString(RandomNumberGenerator.GetBytes(48));

    // HS256 JWT signed with the pool's own key.
    public string SignJwt(JsonObject claims)
    {
        var header = Base64Url.EncodeToString(Encoding.UTF8.GetBytes("{\"alg\":\"HS256\",\"typ\":\"JWT\"}"));
        var body = header + "." + Base64Url.EncodeToString(Encoding.UTF8.GetBytes(claims.ToJsonString()));
        return body + "." + Base64Url.EncodeToString(HMACSHA256.HashData(Convert.FromBase64String(SigningKey), Encoding.UTF8.GetBytes(body)));
    }

    // The claims of a token that this pool signed, or null if it did not sign it.
    public JsonObject? ReadJwt(string token)
    {
        var parts = (token ?? string.Empty).Split('.');
        if (parts.Length != 3 || !Base64Url.IsValid(parts[2]))
        {
            return null;
        }

        var expected = HMACSHA256.HashData(Convert.FromBase64String(SigningKey), Encoding.UTF8.GetBytes(parts[0] + "." + parts[1]));
        if (!CryptographicOperations.FixedTimeEquals(expected, Base64Url.DecodeFromChars(parts[2])))
        {
            return null;
        }

        return JsonNode.Parse(Base64Url.DecodeFromChars(parts[1])) as JsonObject;
    }
}

internal sealed class PoolUser
{
    public string Sub { get; set; } = Guid.NewGuid().ToString();
    public string PasswordHash { get; set; } = string.Empty;
    public bool Confirmed { get; set; }
    public Dictionary<string, string> Attributes { get; set; } = [];
    // Codes issued and not yet used, by purpose (sign-up, forgotten password, attribute, SMS MFA).
    public Dictionary<string, string> Codes { get; set; } = [];
    public List<string> RefreshTokens { get; set; } = [];
    public string? SoftwareTokenSecret { get; set; }
    public string? PendingSoftwareTokenSecret { get; set; }
    public bool SmsMfaEnabled { get; set; }
    public bool SoftwareTokenMfaEnabled { get; set; }
    public bool SmsMfaPreferred { get; set; }
}

internal sealed class PendingChallenge
{
    public string Username { get; set; } = string.Empty;
    public string ChallengeName { get; set; } = string.Empty;
    public DateTime ExpiresUtc { get; set; }
}

// RFC 6238 time-based one-time passwords: HMAC-SHA1, 30 s steps, 6 digits, base32 secret.
internal static class Totp
{
    const string Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";

    public static string NewSecret()
    {
        var bytes = RandomNumberGenerator.GetBytes(20);
        var text = new StringBuilder();
        for (int bit = 0; bit < bytes.Length * 8; bit += 5)
        {
            int value = 0;
            for (int i = 0; i < 5; i++)
            {
                int b = bit + i;
                value = (value << 1) | (b < bytes.Length * 8 ? (bytes[b / 8] >> (7 - b % 8)) & 1 : 0);
            }
            text.Append(Alphabet[value]);
        }
        return text.ToString();
    }

    // Accepts the code of the current step or of the one before or after it (clock drift).
    public static bool Check(string secret, string code)
    {
        long step = DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 30;
        for (long s = step - 1; s <= step + 1; s++)
        {
            if (Code(Decode(secret), s) == code?.Trim())
            {
                return true;
            }
        }
        return false;
    }

    static string Code(byte[] key, long step)
    {
        var counter = BitConverter.GetBytes(step);
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(counter);
        }

        var hash = HMACSHA1.HashData(key, counter);
        int offset = hash[^1] & 0x0F;
        int binary = ((hash[offset] & 0x7F) << 24) | (hash[offset + 1] << 16) | (hash[offset + 2] << 8) | hash[offset + 3];
        return (binary % 1_000_000).ToString("D6");
    }

    static byte[] Decode(string secret)
    {
        var bytes = new List<byte>();
        int buffer = 0, bits = 0;
        foreach (char c in secret.TrimEnd('=').ToUpperInvariant())
        {
            int value = Alphabet.IndexOf(c);
            if (value < 0)
            {
                continue;
            }

            buffer = ((buffer << 5) | value) & 0xFFF;
            bits += 5;
            if (bits >= 8)
            {
                bytes.Add((byte)(buffer >> (bits - 8)));
                bits -= 8;
            }
        }
        return bytes.ToArray();
    }
}
