/*
 * Packs hex payloads into frames of four hex digits of byte count, the payload and eight hex
 * digits of CRC32, and checks frames that come back. ResolveFrame builds such a frame and passes
 * it to DecodeFrame, which either sends it as a signed request or encrypts it under Label with a
 * fresh iv returned through ref. BuildPayload builds the same frame and encrypts it with a given
 * key and iv. ReadPrimarySegment and ReadSecondarySegment check received data through
 * VerifyChecksum with Code or Label, and Decode scans a response's records for a non-zero status.
 */
using System;
using Sydeto.P10if;

public partial class FobController : EventSourceBase, IDisposable
{
    /// <summary>
    /// Value is always the unchanged response; only Error tells the caller whether a record failed,
    /// and responses of 160 characters or fewer pass with no error.
    /// </summary>
    public ValueErrorScope<string> Decode(string response)
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>
        {
            Value = response
        };
        if (response.Length <= 160)
        {
            return result;
        }
        // The first 24 characters are a header; each record then has its type at characters 4–5, a
        // four-digit hex data length at offset 46 or 50, and a status at 68–71.
        string records = response.Substring(24);
        while (records.Length > 72)
        {
            string recordType = records.Substring(4, 2);
            int lengthOffset;
            switch (recordType)
            {
                case "80":
                case "81":
                case "87":
                case "88":
                case "89":
                case "8b":
                case "8c":
                case "8e":
                case "92":
                case "93":
                    lengthOffset = 46;
                    break;
                case "82":
                case "83":
                case "84":
                case "8d":
                case "8f":
                case "90":
                case "94":
                    lengthOffset = 50;
                    break;
                default:
                    result.Error.Report(-1, ErrorMessages.GetErrorMessage(-1));
                    return result;
            }
            // Data length counts bytes, so the record spans 72 + 2 × length characters; for
            // example, length "0010" (16) skips 72 + 32 = 104 characters.
            int dataLength = Convert.ToInt32(records.Substring(lengthOffset, 4), 16);
            int status = Convert.ToInt32(records.Substring(68, 4), 16);
            if (status != 0)
            {
                result.Error.Report(status, ErrorMessages.GetErrorMessage(status));
                return result;
            }
            records = records.Substring(72 + dataLength * 2);
        }
        return result;
    }

    public ValueErrorScope<string> ReadPrimarySegment(int length, string iv, string data)
    {
        // Only the first length bytes (length × 2 hex characters) of data are checked.
        return VerifyChecksum(data.Substring(0, length * 2), Code, iv);
    }

    public ValueErrorScope<string> ReadSecondarySegment(int length, string iv, string data)
    {
        return VerifyChecksum(data.Substring(0, length * 2), Label, iv);
    }

    private ValueErrorScope<string> DecodeFrame(string frame, ref string iv, string mode)
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        // For mode "01" this random iv is replaced by the one in the reply, and for other modes it
        // is the iv used for encryption.
        iv = EcdhHelper.GenerateRandomHex16();
        if (mode == "01")
        {
            result = BuildSignedRequest("83", mode + frame, 131);
            // Error 4161 triggers one retry after BuildAuthToken; a second failure is returned as
            // is.
            if (result.Error.Code == 4161)
            {
                BuildAuthToken();
                result = BuildSignedRequest("83", mode + frame, 131);
            }
            if (result.HasError() || result.Value == null || result.Value.Length <= 32)
            {
                return result;
            }
            // The reply carries the new 32-character iv at characters 26–57 and the payload after
            // it.
            iv = result.Value.Substring(26, 32);
            result.Value = result.Value.Substring(58);
            return result;
        }
        // Without a 64-character Label the result is returned empty and with no error reported.
        if (Label == null || Label.Length != 64)
        {
            return result;
        }
        // Padding always adds up to 32 zeros, so a frame already a multiple of 32 characters gains
        // a full extra 32.
        result = AesStringCipher.EncryptText(frame.PadRight(frame.Length + 32 - frame.Length % 32, '0').ToUpper(), Label, iv);
        return result;
    }

    private ValueErrorScope<string> ResolveFrame(string payload, ref string iv, string mode)
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        if (payload == null || iv != null || mode.Length != 2)
        {
            result.Error.Report(403, ErrorMessages.GetErrorMessage(403));
            return result;
        }
        uint crc = Crc32Calculator.Compute(HexCodec.HexToBytes(payload));
        int length = payload.Length / 2;
        string frame = length.ToString("X4") + payload + crc.ToString("X8");
        result = DecodeFrame(frame, ref iv, mode);
        return result;
    }

    private ValueErrorScope<string> VerifyChecksum(string encrypted, string key, string iv)
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        if (encrypted == null || encrypted.Length % 32 != 0 || key.Length != 64 || iv.Length != 32)
        {
            result.Error.Report(404, ErrorMessages.GetErrorMessage(404));
            return result;
        }
        result = AesStringCipher.EncryptEncodedText(encrypted, key, iv);
        if (result.HasError())
        {
            return result;
        }
        // The prefix counts bytes; "0005" gives 10 characters of data, a CRC at 14–21, and a kept
        // value of 22 characters.
        int dataLength = Convert.ToInt32(result.Value.Substring(0, 4), 16) * 2;
        if (dataLength > result.Value.Length - 10)
        {
            result.Error.Report(405, ErrorMessages.GetErrorMessage(405));
            return result;
        }
        uint crc = Crc32Calculator.Compute(HexCodec.HexToBytes(result.Value.Substring(4, dataLength)));
        if (string.Compare(crc.ToString("X8"), result.Value.Substring(4 + dataLength, 8)) == 0)
        {
            // Cutting at dataLength + 12 drops the trailing zero padding.
            result.Value = result.Value.Substring(0, dataLength + 12).ToLower();
            return result;
        }
        if (context2 != null)
        {
            // The log shows the received CRC first and the computed one second.
            StartWorker(this, ColumnKind.Column0, string.Format("Salatun osan CRC Fail,oli {0} pitäisi olla {1}.", result.Value.Substring(4 + dataLength, 8), crc.ToString("X8")));
        }
        result.Error.Report(405, ErrorMessages.GetErrorMessage(405));
        return result;
    }

    private ValueErrorScope<string> BuildPayload(string payload, string key, string iv)
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        if (payload == null || key.Length != 64 || iv.Length != 32)
        {
            result.Error.Report(406, ErrorMessages.GetErrorMessage(406));
            return result;
        }
        uint crc = Crc32Calculator.Compute(HexCodec.HexToBytes(payload));
        int length = payload.Length / 2;
        string frame = length.ToString("X4") + payload + crc.ToString("X8");
        // A 5-byte payload gives 4 + 10 + 8 = 22 characters, padded to 32.
        frame = frame.PadRight(frame.Length + 32 - frame.Length % 32, '0').ToUpper();
        result = AesStringCipher.EncryptText(frame, key, iv);
        return result;
    }

    /// <summary>
    /// The host's half of the key exchange, as far as this code shows it: a fresh secp256r1 key
    /// pair from EcdhHelper, whose compressed public key (its last 66 hex characters) is handed
    /// back. How the device answers and how the shared secret becomes DeviceId are not in this
    /// code, so DeviceId stays unset and signed requests stop at "No communication crypt key".
    /// </summary>
    public ValueErrorScope<string> BuildAuthToken()
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        string keyPair = EcdhHelper.GenerateKeyPair();
        result.Value = keyPair.Substring(keyPair.Length - 66);
        if (DeviceId == null)
        {
            // The public key stays in Value even when this error is reported.
            result.Error.Report(-1, "No communication crypt key");
        }
        return result;
    }
}
