using System;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Security;
using System.Security.Cryptography;
using ECPoint = Org.BouncyCastle.Math.EC.ECPoint;

using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Asn1.Sec;

public static class EcdhHelper
{
    private static X9ECParameters curveParameters;

    private static ECDomainParameters domainParameters;

    private static string lastSharedSecret;

    public static byte[] DerivePublicKey(byte[] privateKey)
    {
        BigInteger bigInteger = new BigInteger(1, privateKey);
        return new ECPublicKeyParameters(domainParameters.G.Multiply(bigInteger), domainParameters).Q.GetEncoded();
    }

    public static string EncodePublicKey(string privateKeyHex, bool compressed)
    {
        BigInteger bigInteger = new BigInteger(1, HexCodec.HexToBytes(privateKeyHex));
        ECPoint eCPoint = domainParameters.G.Multiply(bigInteger);
        return HexCodec.ToHexString(new ECPublicKeyParameters("ECDH", eCPoint, domainParameters).Q.GetEncoded(compressed));
    }

    public static string GenerateRandomHex16()
    {
        byte[] array = new byte[16];
        new SecureRandom().NextBytes(array);
        return HexCodec.ToHexString(array);
    }

    public static string GenerateRandomHex32()
    {
        byte[] array = new byte[32];
        new SecureRandom().NextBytes(array);
        return HexCodec.ToHexString(array);
    }

    public static string GenerateKeyPair()
    {
        ECKeyPairGenerator eCKeyPairGenerator = new ECKeyPairGenerator();
        KeyGenerationParameters parameters = new KeyGenerationParameters(new SecureRandom(), 256);
        eCKeyPairGenerator.Init(parameters);
        AsymmetricCipherKeyPair asymmetricCipherKeyPair = eCKeyPairGenerator.GenerateKeyPair();
        ECPrivateKeyParameters eCPrivateKeyParameters = (ECPrivateKeyParameters)asymmetricCipherKeyPair.Private;
        ECPublicKeyParameters eCPublicKeyParameters = (ECPublicKeyParameters)asymmetricCipherKeyPair.Public;
        BigInteger d = eCPrivateKeyParameters.D;
        ECPoint q = eCPublicKeyParameters.Q;
        return HexCodec.ToHexString(d.ToByteArrayUnsigned()) + HexCodec.ToHexString(q.GetEncoded(true));
    }

    public static string DeriveKeyFromPassword(string passwordHex)
    {
        // placeholder salt
        byte[] array = new byte[]
        {
            0,
            0,
            0,
            0,
            0,
            0,
            0,
            0
        };
        Pkcs5S2ParametersGenerator pkcs5S2ParametersGenerator = new Pkcs5S2ParametersGenerator(new Sha256Digest());
        pkcs5S2ParametersGenerator.Init(HexCodec.HexToBytes(passwordHex), array, 100);
        return HexCodec.ToHexString(((KeyParameter)pkcs5S2ParametersGenerator.GenerateDerivedMacParameters(256)).GetKey());
    }

    public static string ComputeSharedSecret(string privateKeyHex, string publicKeyHex)
    {
        ECPublicKeyParameters eCPublicKeyParameters = new ECPublicKeyParameters(curveParameters.Curve.DecodePoint(HexCodec.HexToBytes(publicKeyHex)), domainParameters);
        ECPrivateKeyParameters parameters = new ECPrivateKeyParameters(new BigInteger(privateKeyHex, 16), domainParameters);
        IBasicAgreement basicAgreement = AgreementUtilities.GetBasicAgreement("ECDH");
        basicAgreement.Init(parameters);
        lastSharedSecret = HexCodec.ToHexString(basicAgreement.CalculateAgreement(eCPublicKeyParameters).ToByteArrayUnsigned());
        return lastSharedSecret;
    }

    public static string XorHexStrings(string firstHex, string secondHex)
    {
        string result = "";
        if (firstHex.Length != secondHex.Length)
        {
            return result;
        }
        byte[] first = HexCodec.HexToBytes(firstHex);
        byte[] second = HexCodec.HexToBytes(secondHex);
        byte[] xored = new byte[firstHex.Length / 2];
        for (int i = 0; i < second.Length; i++)
        {
            xored[i] = (byte)(first[i] ^ second[i]);
        }
        result = HexCodec.ToHexString(xored);
        return result;
    }

    public static string ComputeLayeredHash(string text1, string text2, string text3)
    {
        string text = "";
        MD5 mD = MD5.Create();
        try
        {
            string t = FobController.ComputeMd5Hex(mD, HexCodec.ToHexText(text1) + text2);
            text = EcdhHelper.XorHexStrings(EcdhHelper.XorHexStrings(FobController.ComputeMd5Hex(mD, text2 + HexCodec.ToHexText(text1)) + t, text3), FobController.ComputeMd5Hex(mD, text3 + "<LAYER_SALT_1>") + FobController.ComputeMd5Hex(mD, text3 + "<LAYER_SALT_2>"));
        }
        finally
        {
            if (mD != null)
            {
                ((IDisposable)mD).Dispose();
            }
        }
        return text;
    }

    public static uint ComputeChecksum32(string number)
    {
        uint result = 0u;
        ulong arg_31_0 = Convert.ToUInt64(number);
        byte[] bytes = HexCodec.HexToBytes(arg_31_0.ToString("X14"));
        using (MD5 md = MD5.Create())
        {
            result = Crc32Calculator.Compute(HexCodec.HexToBytes(EcdhHelper.XorHexStrings(FobController.ComputeMd5Hex(md, bytes), "<CHECKSUM_KEY>")));
        }
        return result;
    }

    public static string ComputeHash(string valueHex)
    {
        return EcdhHelper.XorHexStrings(valueHex, "");
    }

    static EcdhHelper()
    {
        curveParameters = SecNamedCurves.GetByName("secp256r1");
        domainParameters = new ECDomainParameters(curveParameters.Curve, curveParameters.G, curveParameters.N, curveParameters.H);
        lastSharedSecret = "";
    }
}
