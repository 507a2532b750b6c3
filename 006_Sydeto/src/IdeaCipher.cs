/*
 * Implements the IDEA block cipher: 8-byte blocks, 16-bit word arithmetic, eight rounds and 52
 * subkeys. Initialize builds a 16-byte key from caller material, expands it into the forward
 * subkey schedule and derives the inverse schedule from it. It must run before any block call.
 * EncryptBlocks and DecryptBlocks feed 8-byte chunks through doEncrypt, each with one of the two
 * schedules. NormalizeKey and WrapKey locate a hex-encoded block region inside a framed string
 * message and transform it in place.
 */
using System;

public class IdeaCipher
{
    private const Int32 PUSH_KEY_LENGTH = 16;
    private const Int32 BYTES_IN_BLOCK = 8;
    private const Int32 NUMBER_OF_ROUNDS = 8;
    /// <summary>
    /// Each round takes six subkeys and the output transform takes four more: 6*8+4 = 52.
    /// </summary>
    private const Int32 NUMBER_OF_ROUNDKEYS = 6 * NUMBER_OF_ROUNDS + 4;

    public bool IsInitialized = false;

    private Byte[] PushPasswordMix = new Byte[PUSH_KEY_LENGTH];
    private UInt16[] RoundkeysEncrypt = new UInt16[NUMBER_OF_ROUNDKEYS];
    private UInt16[] RoundkeysDecrypt = new UInt16[NUMBER_OF_ROUNDKEYS];
    private Byte[] BlockBytes = new Byte[BYTES_IN_BLOCK];

    [NonSerialized]
    internal string Label;

    /// <summary>
    /// Multiplicative inverse modulo 65537 by the extended Euclidean algorithm, where 0 stands for
    /// 65536. 0 and 1 are their own inverses. Negative Bezout coefficients come out as wrapped
    /// UInt16 values, such as 1 - t1.
    /// </summary>
    private UInt16 mulInv(UInt16 x)
    {
        if (x <= 1)
            return x;
        UInt16 t0 = 1, t1, y, q;
        t1 = (UInt16) (0x10001L / x);
        y = (UInt16) (0x10001L % x);
        if (y == 1)
            return (UInt16) (1 - t1);
        do {
            q = (UInt16) (x / y);
            x = (UInt16) (x % y);
            t0 += (UInt16) (q * t1);
            if (x == 1)
                return t0;
            q = (UInt16) (y / x);
            y = (UInt16) (y % x);
            t1 += (UInt16) (q * t0);
        } while (y != 1);
        return (UInt16) (1 - t1);
    }

    /// <summary>
    /// Reads the 16 bytes as eight big-endian words, then produces each further word by rotating
    /// the 128-bit key left by 25 bits. For example, word 8 is w1&lt;&lt;9 | w2&gt;&gt;7, and word
    /// 15 is w0&lt;&lt;9 | w1&gt;&gt;7. After every eight words, ptr moves the window forward by
    /// eight.
    /// </summary>
    private void expandKey(byte[] buf, ref UInt16[] buf16)
    {
        Int32 i = 0, j = 0, ptr = 0;
        for ( ; j < NUMBER_OF_ROUNDS ; j++) {
            buf16[j] = (UInt16) ((buf[2 * j] << 8) + buf[2 * j + 1]);
        }
        for ( ; j < NUMBER_OF_ROUNDKEYS ; j++) {
            i++;
            buf16[ptr + i + 7] = (UInt16) (buf16[ptr + (i & 7)] << 9 | buf16[ptr + ((i + 1) & 7)] >> 7);
            ptr += i & 8;
            i &= 7;
        }
    }

    /// <summary>
    /// Builds the decryption schedule in reverse order, using multiplicative inverses for the
    /// multiply keys and negations for the add keys. The two middle add keys swap in every round
    /// except the first and last. Writing to tmprk first allows rk to be the same array as key.
    /// </summary>
    private void computeRoundkeys(UInt16[] key, ref UInt16[] rk)
    {
        Int32 ptr = 0, ptrrk = NUMBER_OF_ROUNDKEYS, i = 0;
        UInt16 tmp1, tmp2, tmp3;
        UInt16[] tmprk = new UInt16[NUMBER_OF_ROUNDKEYS];

        tmp1 = mulInv(key[ptr++]);
        tmp2 = (UInt16) (-key[ptr++]);
        tmp3 = (UInt16) (-key[ptr++]);
        tmprk[--ptrrk] = mulInv(key[ptr++]);
        tmprk[--ptrrk] = tmp3;
        tmprk[--ptrrk] = tmp2;
        tmprk[--ptrrk] = tmp1;

        for(i=0 ; i<NUMBER_OF_ROUNDS-1 ; i++) {
            tmp1 = key[ptr++];
            tmprk[--ptrrk] = key[ptr++];
            tmprk[--ptrrk] = tmp1;
            tmp1 = mulInv(key[ptr++]);
            tmp2 = (UInt16) (-key[ptr++]);
            tmp3 = (UInt16) (-key[ptr++]);
            tmprk[--ptrrk] = mulInv(key[ptr++]);
            tmprk[--ptrrk] = tmp2;
            tmprk[--ptrrk] = tmp3;
            tmprk[--ptrrk] = tmp1;
        }

        tmp1 = key[ptr++];
        tmprk[--ptrrk] = key[ptr++];
        tmprk[--ptrrk] = tmp1;
        tmp1 = mulInv(key[ptr++]);
        tmp2 = (UInt16) (-key[ptr++]);
        tmp3 = (UInt16) (-key[ptr++]);
        tmprk[--ptrrk] = mulInv(key[ptr++]);
        tmprk[--ptrrk] = tmp3;
        tmprk[--ptrrk] = tmp2;
        tmprk[--ptrrk] = tmp1;
        Array.Copy(tmprk, rk, NUMBER_OF_ROUNDKEYS);
    }

    /// <summary>
    /// Multiplies modulo 65537, with 0 standing for 65536, which is -1, so x == 0 gives 65537-k.
    /// Otherwise the result is lo - hi, corrected by +1 on borrow. Example: 2*0x8000 gives
    /// p=0x10000, lo=0, hi=1, so 0xFFFF+1 truncates to 0, meaning 65536.
    /// </summary>
    private UInt16 mulmod(UInt16 k, UInt16 x)
    {
        if (x == 0)
            return (UInt16) (1 - k);
        if (k == 0)
            return (UInt16) (1 - x);
        UInt32 p = (UInt32) k * x;
        UInt16 lo = (UInt16) p;
        UInt16 hi = (UInt16) (p >> 16);
        return (UInt16) ((UInt16) (lo - hi) + (lo < hi ? 1 : 0));
    }

    private void doEncrypt(Byte[] cipher, ref Byte[] plain, UInt16[] rk)
    {
        UInt16 x0, x1, x2, x3, y0, y1;
        Int32 ptrb = 0, ptrrk = 0, r = NUMBER_OF_ROUNDS;
        // The input block is turned into hex and split into four big-endian 16-bit words. PadLeft
        // keeps the substrings in range if the hex is shorter than 16 characters.
        String hex = HexCodec.ToHexString(cipher).PadLeft(2 * BYTES_IN_BLOCK, '0');

        x0 = Convert.ToUInt16(hex.Substring(0,4), 16);
        x1 = Convert.ToUInt16(hex.Substring(4,4), 16);
        x2 = Convert.ToUInt16(hex.Substring(8,4), 16);
        x3 = Convert.ToUInt16(hex.Substring(12,4), 16);
        
        do {
            x0 = mulmod(x0, rk[ptrrk++]);
            x1 += rk[ptrrk++];
            x2 += rk[ptrrk++];
            x3 = mulmod(x3,rk[ptrrk++]);
            y1 = x2;
            x2 ^= x0;
            x2 = mulmod(x2,rk[ptrrk++]);
            y0 = x1;
            x1 ^= x3;
            x1 += x2;  
            x1 = mulmod(x1,rk[ptrrk++]);
            x2 += x1;
            x0 ^= x1;
            x3 ^= x2;
            x1 ^= y1;
            x2 ^= y0;
        } while((r = r - 1) != 0);
        
        x0 = mulmod(x0, rk[ptrrk++]);
        x2 += rk[ptrrk++];
        x1 += rk[ptrrk++];
        x3 = mulmod(x3,rk[ptrrk]);

        // Words 1 and 2 are written swapped to undo the exchange made in the final round. The
        // output can be the input array because all input bytes are already read.
        plain[ptrb++] = (byte) (x0 >> 8);
        plain[ptrb++] = (byte) (x0 & 0xFF);
        plain[ptrb++] = (byte) (x2 >> 8);
        plain[ptrb++] = (byte) (x2 & 0xFF);
        plain[ptrb++] = (byte) (x1 >> 8);
        plain[ptrb++] = (byte) (x1 & 0xFF);
        plain[ptrb++] = (byte) (x3 >> 8);
        plain[ptrb++] = (byte) (x3 & 0xFF);
    }

    public bool Initialize(Byte[] lmidbytes, Byte[] sidbytes, Byte[] pushPassword, Byte[] RN)
    {
        // Each key byte XORs a caller byte, a byte of pushPassword and RN[i%4]. Both halves use
        // pushPassword bytes 7 down to 0, so only its first eight bytes and RN's first four are
        // read. lmidbytes and sidbytes each need eight bytes.
        for(int i = 0 ; i < PUSH_KEY_LENGTH ; i++) {
            if(i < BYTES_IN_BLOCK)
                PushPasswordMix[i] = (byte) (lmidbytes[i] ^ pushPassword[BYTES_IN_BLOCK - 1 - i] ^ RN[i % 4]);
            else
                PushPasswordMix[i] = (byte) (sidbytes[i - 8] ^ pushPassword[PUSH_KEY_LENGTH - 1 - i] ^ RN[i % 4]);
        }
        expandKey(PushPasswordMix, ref RoundkeysEncrypt);
        computeRoundkeys(RoundkeysEncrypt, ref RoundkeysDecrypt);
        IsInitialized = true;
        return true;
    }

    public void EncryptBlocks(byte[] plain, byte[] cipher, int length)
    {
        byte[] tmp = new byte[BYTES_IN_BLOCK];
        int i = 0;
        // The loop stops one block early, so the last chunk always takes the tail path. For length
        // 16, the loop handles bytes 0-7, then rest = 8 covers bytes 8-15.
        for( ; i < length - BYTES_IN_BLOCK ; i+=BYTES_IN_BLOCK) {
            Array.Copy(plain, i, tmp, 0, BYTES_IN_BLOCK);
            doEncrypt(tmp, ref tmp, RoundkeysDecrypt);
            Array.Copy(tmp, 0, cipher, i, BYTES_IN_BLOCK);
        }
        int rest = length - i;
        // A short tail is padded with whatever BlockBytes already holds, and only rest bytes are
        // copied back.
        Array.Copy(plain, i, BlockBytes, 0, rest);
        doEncrypt(BlockBytes, ref BlockBytes, RoundkeysDecrypt);
        Array.Copy(BlockBytes, 0, cipher, i, rest);
    }

    public void DecryptBlocks(byte[] cipher, byte[] plain, int length)
    {
        byte[] tmp = new byte[BYTES_IN_BLOCK];
        int i = 0;
        for( ; i < length - BYTES_IN_BLOCK ; i+=BYTES_IN_BLOCK) {
            Array.Copy(cipher, i, tmp, 0, BYTES_IN_BLOCK);
            doEncrypt(tmp, ref tmp, RoundkeysEncrypt);
            Array.Copy(tmp, 0, plain, i, BYTES_IN_BLOCK);
        }
        int rest = length - i;
        Array.Copy(cipher, i, BlockBytes, 0, rest);
        doEncrypt(BlockBytes, ref BlockBytes, RoundkeysEncrypt);
        Array.Copy(BlockBytes, 0, plain, i, rest);
    }

    /// <summary>
    /// The message is read as a 6-character header whose characters 4-5 give a hex code, then the
    /// block hex, then a 4-character trailer. For length 42, noBlockChars is 32, which means 16
    /// bytes or two blocks.
    /// </summary>
    public String NormalizeKey(String message)
    {
        Int32 messageLength = message.Length;
        if (messageLength <= 10)
            return message;

        Int32 noBlockChars = messageLength - 10;
        Int32 code = Convert.ToInt32(message.Substring(4, 2), 16);

        switch (code) {
            case 5:
            case 6:
            case 9:
            case 10:
            case 12:
            case 14:
            case 21:
            case 23:
            case 47:
            case 51:
            case 61:
                break;
            default:
                return message;
        }

        // The block region must be whole 8-byte blocks, which is 16 hex characters each.
        if (noBlockChars % 16 != 0)
            return message;

        byte[] block = HexCodec.HexToBytes(message.Substring(6, noBlockChars));
        EncryptBlocks(block, block, noBlockChars / 2);
        return message.Substring(0, 6) + HexCodec.ToHexString(block) +
               message.Substring(noBlockChars + 6, 4);
    }

    public String WrapKey(String message, Int32 version)
    {
        Int32 messageLength = message.Length;
        if (messageLength <= 10)
            return message;

        String body = message.Substring(1, messageLength - 2);
        messageLength = body.Length;
        Int32 noBlockChars = messageLength - 10;
        Int32 code = Convert.ToInt32(body.Substring(4, 2), 16);

        switch (code) {
            case 5:
            case 6:
            case 9:
            case 10:
            case 12:
            case 14:
            case 21:
            case 23:
            case 47:
            case 51:
            case 72:
            case 77:
                break;
            default:
                return message;
        }

        // Code 72 is handled only when version is at least 88.
        if (code == 72 && version < 88)
            return message;

        // Unlike the earlier exits, this path returns the message without its framing characters.
        if (noBlockChars % 16 != 0)
            return body;

        byte[] block = HexCodec.HexToBytes(body.Substring(6, noBlockChars));
        DecryptBlocks(block, block, noBlockChars / 2);
        String result = body.Substring(0, 6) + HexCodec.ToHexString(block).ToLower() +
                        body.Substring(noBlockChars + 6, 4);
        result += "\u0003";
        result = "\u0002" + result;
        return result;
    }
}
