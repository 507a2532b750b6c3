using System;
using System.Security.Cryptography;

/// <summary>
/// AES-256 in CBC mode over hex text, as FobController's encrypted frames use it: the key is 64
/// hex chars, the IV 32, and the data a whole number of 16-byte blocks (the callers pad it), so no
/// padding is added or removed. Results are uppercase hex.
/// </summary>
public static class AesStringCipher
{
    public static ValueErrorScope<string> EncryptText(string hexText, string hexKey, string hexIv)
    {
        return Transform(hexText, hexKey, hexIv, true);
    }

    /// <summary>
    /// Decrypts hex text that EncryptText (or the device) produced.
    /// </summary>
    public static ValueErrorScope<string> EncryptEncodedText(string hexText, string hexKey, string hexIv)
    {
        return Transform(hexText, hexKey, hexIv, false);
    }

    private static ValueErrorScope<string> Transform(string hexText, string hexKey, string hexIv, bool encrypt)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = HexCodec.HexToBytes(hexKey);
            byte[] data = HexCodec.HexToBytes(hexText);
            byte[] iv = HexCodec.HexToBytes(hexIv);
            byte[] output = encrypt
                ? aes.EncryptCbc(data, iv, PaddingMode.None)
                : aes.DecryptCbc(data, iv, PaddingMode.None);
            return new ValueErrorScope<string>(HexCodec.ToHexString(output));
        }
    }
}
