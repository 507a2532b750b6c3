/*
 * Checks a hex-style field string against the layout of a given record code and counts the entries
 * it holds. ParseFields picks entry widths and allowed lead characters from the record code, then
 * from bit 0x80 of flags, status or driverType. It walks the lowercased text by cutting one entry
 * off the front at a time. Counts are added to the caller's ref counters, so any starting value is
 * kept. On success the returned scope's Value is the record code; on the first malformed entry a
 * numbered error is reported and the method returns at once.
 */
using System;
using Sydeto.P10if;

public partial class FobController : EventSourceBase, IDisposable
{
    /// <summary>
    /// newData must not be null, since every handled branch reads it; oldData is read only for "01"
    /// with status 1 and for "0d". Counts from entries accepted before an error stay in newCount
    /// and oldCount.
    /// </summary>
    public ValueErrorScope<string> ParseFields(string recordType, byte status, byte flags, string newData, ref int newCount, string oldData, ref int oldCount, int driverType = 0)
    {
        // Value is assigned only on the success path, so every early return leaves it unset.
        ValueErrorScope<string> result = new ValueErrorScope<string>();

        // These record codes are compared case-sensitively, so "fe" does not match here; only "0d"
        // is compared case-insensitively.
        if (recordType == "00" || recordType == "02" || recordType == "FE")
        {
            // Lowercasing lets uppercase lead letters such as 'A' or 'E' match the lowercase cases
            // below.
            string text = newData.ToLower();
            // Flag bit 0x80 selects the a/b/e/f entry set, and "FE" always uses it; otherwise the
            // 8/9/c/d set applies.
            if ((flags & 0x80) == 0x80 || recordType == "FE")
            {
                // Entries have different widths, so the length cannot be checked as a multiple up
                // front. Each pass reads the lead character, checks that enough text remains and
                // then removes that many characters.
                while (text.Length > 0)
                {
                    char c = text[0];
                    switch (c)
                    {
                        // Example: "a12345e123456789" (16 chars) loses 6 for 'a', then 10 for 'e',
                        // leaving nothing and adding 2 to newCount.
                        case 'a':
                        case 'b':
                            {
                                // A short last entry reports 411 instead of letting Substring
                                // throw.
                                if (text.Length < 6)
                                {
                                    result.Error.Report(411, ErrorMessages.GetErrorMessage(411));
                                    return result;
                                }
                                text = text.Substring(6);
                                newCount++;
                                break;
                            }
                        case 'e':
                        case 'f':
                            {
                                if (text.Length < 10)
                                {
                                    result.Error.Report(412, ErrorMessages.GetErrorMessage(412));
                                    return result;
                                }
                                text = text.Substring(10);
                                newCount++;
                                break;
                            }
                        // Any lead character outside a, b, e and f ends parsing with 413.
                        default:
                            {
                                result.Error.Report(413, ErrorMessages.GetErrorMessage(413));
                                return result;
                            }
                    }
                }
            }
            else
            {
                while (text.Length > 0)
                {
                    char c = text[0];
                    // Without the flag bit, 8/9 entries are 6 characters long, c/d entries are 10,
                    // and any other lead character gives 416.
                    if (c == '8' || c == '9')
                    {
                        if (text.Length < 6)
                        {
                            result.Error.Report(414, ErrorMessages.GetErrorMessage(414));
                            return result;
                        }
                        text = text.Substring(6);
                        newCount++;
                    }
                    else if (c == 'c' || c == 'd')
                    {
                        if (text.Length < 10)
                        {
                            result.Error.Report(415, ErrorMessages.GetErrorMessage(415));
                            return result;
                        }
                        text = text.Substring(10);
                        newCount++;
                    }
                    else
                    {
                        result.Error.Report(416, ErrorMessages.GetErrorMessage(416));
                        return result;
                    }
                }
            }
        }
        else if (recordType == "01")
        {
            // With status 1 both strings hold fixed 6-character entries and are counted separately
            // into newCount and oldCount.
            if (status == 1)
            {
                // Both lengths are checked before anything is counted, so a bad oldData leaves
                // both counters unchanged.
                if (newData.Length % 6 != 0)
                {
                    result.Error.Report(345, ErrorMessages.GetErrorMessage(345));
                    return result;
                }
                if (oldData.Length % 6 != 0)
                {
                    result.Error.Report(345, ErrorMessages.GetErrorMessage(345));
                    return result;
                }

                string text = newData.ToLower();
                // After the modulus check this runs exactly length/6 times; 18 characters add 3.
                while (text.Length >= 6)
                {
                    text = text.Substring(6);
                    newCount++;
                }

                text = oldData.ToLower();
                while (text.Length >= 6)
                {
                    text = text.Substring(6);
                    oldCount++;
                }
            }
            else
            {
                // For any status other than 1, only newData is read, in 8-character entries, and
                // oldCount is left untouched.
                if (newData.Length % 8 != 0)
                {
                    result.Error.Report(345, ErrorMessages.GetErrorMessage(345));
                    return result;
                }

                // The same entry fault reports 417 or 418 depending only on the flag bit.
                int errorCode = (flags & 0x80) == 0x80 ? 417 : 418;
                string text = newData.ToLower();
                while (text.Length >= 8)
                {
                    // The second character of each entry (index 1) must be '0' or '1'.
                    char c = text[1];
                    if (c != '0' && c != '1')
                    {
                        result.Error.Report(errorCode, ErrorMessages.GetErrorMessage(errorCode));
                        return result;
                    }
                    text = text.Substring(8);
                    newCount++;
                }
            }
        }
        else if (recordType == "03")
        {
            // Type "03" entries are 14 characters long, and this record code rejects the 0x80 flag
            // with 346.
            if (newData.Length % 14 != 0)
            {
                result.Error.Report(345, ErrorMessages.GetErrorMessage(345));
                return result;
            }
            if ((flags & 0x80) == 0x80)
            {
                result.Error.Report(346, ErrorMessages.GetErrorMessage(346));
                return result;
            }

            string text = newData.ToLower();
            while (text.Length >= 14)
            {
                // The sixth character of each entry must be '1' to '5'. For example, "000003"
                // followed by eight more characters passes with '3'.
                char c = text[5];
                if (c < '1' || c > '5')
                {
                    result.Error.Report(347, ErrorMessages.GetErrorMessage(347));
                    return result;
                }
                text = text.Substring(14);
                newCount++;
            }
        }
        else if (recordType.ToLower() == "0d")
        {
            // "0d" follows the same paired 6-character counting as "01" with status 1, with no
            // status check.
            if (newData.Length % 6 != 0)
            {
                result.Error.Report(345, ErrorMessages.GetErrorMessage(345));
                return result;
            }
            if (oldData.Length % 6 != 0)
            {
                result.Error.Report(345, ErrorMessages.GetErrorMessage(345));
                return result;
            }

            string text = newData.ToLower();
            while (text.Length >= 6)
            {
                text = text.Substring(6);
                newCount++;
            }

            text = oldData.ToLower();
            while (text.Length >= 6)
            {
                text = text.Substring(6);
                oldCount++;
            }
        }
        else if (recordType == "12")
        {
            string text = newData.ToLower();
            // Type "12" uses the same lead characters and flag split as "00", with wider entries
            // and widths that depend on driverType.
            if ((flags & 0x80) == 0x80)
            {
                while (text.Length > 0)
                {
                    char c = text[0];
                    switch (c)
                    {
                        case 'a':
                        case 'b':
                            {
                                // driverType 0 gives 10-character a/b entries, and 1 or 2 gives
                                // 22; for example, 'a' plus 21 more characters is one entry. Any
                                // other driverType reports 413.
                                if (driverType == 0)
                                {
                                    if (text.Length < 10)
                                    {
                                        result.Error.Report(411, ErrorMessages.GetErrorMessage(411));
                                        return result;
                                    }
                                    text = text.Substring(10);
                                    newCount++;
                                }
                                else if (driverType == 1 || driverType == 2)
                                {
                                    if (text.Length < 22)
                                    {
                                        result.Error.Report(411, ErrorMessages.GetErrorMessage(411));
                                        return result;
                                    }
                                    text = text.Substring(22);
                                    newCount++;
                                }
                                else
                                {
                                    result.Error.Report(413, ErrorMessages.GetErrorMessage(413));
                                    return result;
                                }
                                break;
                            }
                        case 'e':
                        case 'f':
                            {
                                // e/f entries are 14 characters here, compared with 10 for the
                                // "00" family.
                                if (text.Length < 14)
                                {
                                    result.Error.Report(412, ErrorMessages.GetErrorMessage(412));
                                    return result;
                                }
                                text = text.Substring(14);
                                newCount++;
                                break;
                            }
                        default:
                            {
                                result.Error.Report(413, ErrorMessages.GetErrorMessage(413));
                                return result;
                            }
                    }
                }
            }
            else
            {
                while (text.Length > 0)
                {
                    char c = text[0];
                    if (c == '8' || c == '9')
                    {
                        // With the flag clear, 8/9 entries follow the same driverType widths. A
                        // short 22-character entry reports 411, not 414.
                        if (driverType == 0)
                        {
                            if (text.Length < 10)
                            {
                                result.Error.Report(414, ErrorMessages.GetErrorMessage(414));
                                return result;
                            }
                            text = text.Substring(10);
                            newCount++;
                        }
                        else if (driverType == 1 || driverType == 2)
                        {
                            if (text.Length < 22)
                            {
                                result.Error.Report(411, ErrorMessages.GetErrorMessage(411));
                                return result;
                            }
                            text = text.Substring(22);
                            newCount++;
                        }
                        else
                        {
                            result.Error.Report(416, ErrorMessages.GetErrorMessage(416));
                            return result;
                        }
                    }
                    else if (c == 'c' || c == 'd')
                    {
                        // c/d entries are 14 characters, regardless of driverType.
                        if (text.Length < 14)
                        {
                            result.Error.Report(415, ErrorMessages.GetErrorMessage(415));
                            return result;
                        }
                        text = text.Substring(14);
                        newCount++;
                    }
                    else
                    {
                        result.Error.Report(416, ErrorMessages.GetErrorMessage(416));
                        return result;
                    }
                }
            }
        }
        else
        {
            // An unrecognised record code resets newCount to zero, reports no error and leaves
            // Value unset, so callers can tell it apart from success only by the missing Value.
            newCount = 0;
            return result;
        }

        // This line is reached only after the chosen branch has consumed all of newData.
        result.Value = recordType;
        return result;
    }
}
