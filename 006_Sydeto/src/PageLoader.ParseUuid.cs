using System;

public partial class PageLoader : EventSourceBase, IDisposable
{
    public ValueErrorScope<string> ParseUuid(string command, string address, string keys, bool extendedFormat, bool alternateFormat, ref int addressCount, ref int keyCount)
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        string remaining = keys;
        string code;
        bool tagged = command == "0C" || command == "0D" || command == "0F";

        if (tagged)
        {
            if (address.Length < 8)
            {
                result.Error.Report(333, DeviceFrameArgs.GetErrorMessage(333));
                return result;
            }

            // The marker is counted back from the end. For example, length 16 with neither flag
            // checks the character at index 8.
            int markerOffset = extendedFormat ? (alternateFormat ? 14 : 10) : (alternateFormat ? 12 : 8);
            if (!"cdef".Contains(address.Substring(address.Length - markerOffset, 1).ToLower()))
            {
                result.Error.Report(336, DeviceFrameArgs.GetErrorMessage(336));
                return result;
            }

            if (extendedFormat)
            {
                code = alternateFormat ? "07" : "06";
            }
            else
            {
                code = alternateFormat ? "05" : "04";
            }
        }
        else if (extendedFormat)
        {
            code = alternateFormat ? "03" : "02";
        }
        else
        {
            if (address.Length >= 4)
            {
                int markerOffset = address.Length >= 8 ? 8 : 4;
                if (address.Substring(address.Length - markerOffset, 1).ToLower().CompareTo("c") == 0)
                {
                    result.Error.Report(337, DeviceFrameArgs.GetErrorMessage(337));
                    return result;
                }
            }

            code = alternateFormat ? "01" : "00";
        }

        // Tagged addresses carry a 4-character prefix that is not counted. For example, a tagged
        // plain address of length 12 gives 8 / 4 = 2 addresses.
        int prefixLength = tagged ? 4 : 0;
        int unit = extendedFormat ? (alternateFormat ? 10 : 6) : (alternateFormat ? 8 : 4);
        int addressLength = address.Length - prefixLength;

        if (addressLength % unit != 0)
        {
            result.Error.Report(334, DeviceFrameArgs.GetErrorMessage(334));
            return result;
        }

        if (!extendedFormat)
        {
            if (keys.Length % 4 != 0)
            {
                result.Error.Report(335, DeviceFrameArgs.GetErrorMessage(335));
                return result;
            }

            // The division is exact because the modulo check passed.
            addressCount = Convert.ToInt32(addressLength / (double)unit);
            keyCount = Convert.ToInt32(keys.Length / 4.0);
            result.Value = code;
            return result;
        }

        // addressCount is written before the keys are checked, so a 335 error still leaves it
        // updated.
        addressCount = Convert.ToInt32(addressLength / (double)unit);
        keyCount = 0;

        // In extended format, a key starting with 0–7 takes 4 characters and one starting with 8–f
        // takes 6. All short keys must come before all long ones, or leftover text fails with 335.
        // Empty keys give keyCount 0.
        while (remaining.Length >= 4 && "01234567".Contains(remaining.Substring(0, 1).ToLower()))
        {
            keyCount = keyCount + 1;
            remaining = remaining.Substring(4);
        }

        while (remaining.Length >= 6 && "89abcdef".Contains(remaining.Substring(0, 1).ToLower()))
        {
            keyCount = keyCount + 1;
            remaining = remaining.Substring(6);
        }

        if (remaining.Length != 0)
        {
            result.Error.Report(335, DeviceFrameArgs.GetErrorMessage(335));
            return result;
        }

        result.Value = code;
        return result;
    }
}
