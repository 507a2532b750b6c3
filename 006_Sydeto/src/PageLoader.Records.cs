using System;

public partial class PageLoader : EventSourceBase, IDisposable
{
    /// <summary>
    /// Generate extended block payload.
    /// </summary>
    public ValueErrorScope<string> BuildExtendedRecord(string blockId, long challenge, int version, int systemCode, string blockKey, string firstKey, string secondKey, bool parseOptionA, bool parseOptionB, bool hasStatus, string authRecord, bool statusFlagA, bool statusFlagB, bool openEnded)
    {
        var result = new ValueErrorScope<string>();
        string suffix = null;
        int firstCounter = 0;
        int secondCounter = 0;
        string payload = null; // - BlockPayload string.
        string chunks = null; // - Used in block payload chunkification.
        int chunkCount = 0; // - Number of 40 position chunks.
        int position = 0; // - Current chunk position.

        result = ParseUuid(blockId, firstKey, secondKey, parseOptionA, parseOptionB, ref firstCounter, ref secondCounter);
        if (result.HasError()) return result;
        suffix = result.Value;

        // - Formating keys into 40-chars chunks, padded with Fs.
        var padLength = (40 - ((firstKey.Length + secondKey.Length) % 40)) % 40;
        chunks = firstKey + secondKey + "".PadRight(padLength, 'F');
        chunkCount = Convert.ToInt32(chunks.Length / 40.0);
        position = 0;

        // If both keys are empty, chunkCount is 0, so nothing is appended and payload stays null
        // until the later appends.
        while (position <= (chunkCount - 1) * 40)
        {
            payload += chunks.Substring(position, 40);
            position = position + 40;
        }

        if (authRecord.Length > 0)
        {
            // PadRight only lengthens the string, so an authRecord longer than 40 characters is
            // appended whole.
            authRecord = authRecord.PadRight(40, 'F');
            payload += authRecord;

            chunkCount++;
        }

        payload += blockId;
        // Substring keeps the leading two hex digits, not the low byte. For example, 0x1ab gives
        // "1a", and a negative value gives "ff".
        payload += Convert.ToString(firstCounter, 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        payload += Convert.ToString(secondCounter, 16).PadLeft(2, '0').Substring(0, 2).ToLower();

        // With hasStatus set, both flags set or both clear give "b0".
        if (!hasStatus) payload += "00";
        else if (statusFlagA && !statusFlagB) payload += "30";
        else if (statusFlagB && !statusFlagA) payload += "a0";
        else payload += "b0";

        payload += "FFFF";
        // A challenge above 0xffffff keeps its first six hex digits.
        payload += Convert.ToString(challenge, 16).PadLeft(6, '0').Substring(0, 6).ToLower();
        payload += Convert.ToString(version, 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        payload += Convert.ToString(systemCode, 16).PadLeft(4, '0').Substring(0, 4).ToLower();

        if (openEnded) payload += "FF";
        else payload += "FE";

        payload += "FFFFFFFFFF";
        payload += "FFFF";
        payload += Convert.ToString(challenge, 16).PadLeft(6, '0').Substring(0, 6).ToLower();
        payload += Convert.ToString(version, 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        // blockKey is read as a decimal string. For example, "4660" gives "001234", and
        // non-numeric text throws.
        payload += Convert.ToString(Convert.ToInt64(blockKey), 16).PadLeft(6, '0').Substring(0, 6).ToLower();
        payload = payload + blockId + suffix; // - Block id.

        result.Value = payload;
        return result;
    }

    /// <summary>
    /// Generate block payload.
    /// </summary>
    public ValueErrorScope<string> BuildRecord(string blockId, long challenge, int version, int systemCode, string blockKey, string firstKey, string secondKey,
        bool hasStatus, bool statusFlagA, bool statusFlagB, bool openEnded)
    {
        var result = new ValueErrorScope<string>();
        int firstCounter = 0;
        int secondCounter = 0;
        string payload = null; // - BlockPayload string.

        result = ParseUuid(blockId, firstKey, secondKey, false, false, ref firstCounter, ref secondCounter);
        if (result.HasError()) return result;

        // PadRight does not truncate, so keys longer than 512 characters lengthen the payload.
        payload = (firstKey + secondKey).PadRight(512, 'F');
        payload += "000000000000000000000000000000000000000000000000000000000000000000000000000000FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF";
        payload += blockId;
        payload += Convert.ToString(firstCounter, 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        payload += Convert.ToString(secondCounter, 16).PadLeft(2, '0').Substring(0, 2).ToLower();

        if (!hasStatus) payload += "00";
        else if (statusFlagA && !statusFlagB) payload += "30";
        else if (statusFlagB && !statusFlagA) payload += "a0";
        else payload += "b0";

        payload += "FFFF";
        payload += Convert.ToString(challenge, 16).PadLeft(6, '0').Substring(0, 6).ToLower();
        // Convert.ToInt16 throws if version is outside the short range.
        payload += Convert.ToString(Convert.ToInt16(version), 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        payload += Convert.ToString(systemCode, 16).PadLeft(4, '0').Substring(0, 4).ToLower();

        if (openEnded) payload += "FF";
        else payload += "FE";

        payload += "FFFFFFFFFF";
        payload += "FFFF";
        payload += "000000";
        payload += Convert.ToString(challenge, 16).PadLeft(6, '0').Substring(0, 6).ToLower();
        payload += Convert.ToString(Convert.ToInt16(version), 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        payload += Convert.ToString(Convert.ToInt64(blockKey), 16).PadLeft(6, '0').Substring(0, 6).ToLower();
        payload = payload + blockId + "FF"; // - Block id.

        result.Value = payload;
        return result;
    }
}
