/*
 * Builds lowercase hex-string packets, with one builder per packet layout. Each builder
 * concatenates command, flags, address and its own fields as hex into a header string. It passes
 * that header to ResolveFrame, which sets frame and returns the payload in Value. The builder then
 * reorders slices of the header around the frame, a four-digit payload byte count and a run of F
 * padding, and lowercases the result. In every builder the characters outside frame and payload
 * total 40. Errors from ParseFields or ResolveFrame, and an empty payload, come back in the
 * ValueErrorScope instead of a packet.
 */
using System;
using System.Collections;
using System.Linq;
using Sydeto.P10if;

public partial class FobController : EventSourceBase, IDisposable
{
    public ValueErrorScope<string> BuildHeaderPacket(byte command, byte flags, string address, DateTime time)
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        string lengthHex = "0000";
        string header = null;
        string frame = null;
        string frameFlags = "00";

        // A byte always formats to exactly two hex digits, so Substring(0, 2) keeps the whole
        // value; for example, 10 becomes "0A".
        header = command.ToString("X02").Substring(0, 2);
        header += flags.ToString("X02").Substring(0, 2);
        header += address;
        header += EventSourceBase.FormatTimestamp(time);

        // This check runs only after the header is built, so a year of 2100 or later returns error
        // 428 before ResolveFrame is called.
        if (time.Year >= 2100)
        {
            result.Error.Report(428, ErrorMessages.GetErrorMessage(428));
            return result;
        }

        result = ResolveFrame(header, ref frame, frameFlags);
        if (result.HasError())
        {
            return result;
        }

        // A ResolveFrame call that reports no error but gives no payload still counts as a
        // failure. It is reported as 420 here and as 419 in the other builders.
        if (result.Value == null || result.Value.Length <= 0)
        {
            result.Error.Report(420, ErrorMessages.GetErrorMessage(420));
            return result;
        }

        string payload = result.Value;
        // The payload holds two hex characters per byte, so 96 characters give 48 bytes and
        // lengthHex "0030". Four digits cover payloads up to 65535 bytes.
        int byteCount = payload.Length / 2;
        lengthHex = byteCount.ToString("X04").Substring(0, 4);
        // The first 6 header characters go before frame and length, and the next 8 go after them,
        // followed by 22 F characters. Since 6 + 4 + 8 + 22 = 40, the part outside frame and
        // payload matches the other builders. The header must be at least 14 characters long.
        result.Value = (header.Substring(0, 6) + frame + lengthHex + header.Substring(6, 8) + "FFFFFFFFFFFFFFFFFFFFFF" + payload).ToLower();
        return result;
    }

    public ValueErrorScope<string> BuildDstPacket(byte command, byte flags, string address, int sequence, int dstId, ArrayList changes, out string dstData, bool clear = false)
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        string lengthHex = "0000";
        string header = null;
        string frame = null;
        string frameFlags = null;
        // Daylight change times are encoded as whole seconds after this date.
        DateTime epoch = new DateTime(2007, 1, 1);
        int index = 0;
        int count = changes.Count;

        // At most 20 changes are encoded, because 20 entries of 16 hex digits fill the fixed
        // 320-character block.
        if (count > 20)
        {
            count = 20;
        }

        string data = "";
        // When clear is set, the whole block is filled with f whatever the changes hold.
        if (clear)
        {
            for (int i = 0; i < 320; i++)
            {
                data += "f";
            }
        }
        else if (changes.Count == 0 || changes.ToArray().All(IsValidDaylightChange))
        {
            for (int i = 0; i < 320; i++)
            {
                data += "0";
            }
        }
        else
        {
            for (index = 0; index < count; index++)
            {
                // The cast throws for items that are not ciDaylightChange. This branch is reached
                // only when at least one item has a time set.
                ciDaylightChange change = (ciDaylightChange)changes[index];
                TimeSpan startOffset = change.StartTimeUTC - epoch;
                // Ticks are 100 ns, so dividing by 10,000,000 gives whole seconds; for example,
                // 2007-01-02 00:00 gives 86400, written as 00015180. A time before the epoch, or
                // more than 4294967295 seconds after it, formats to more than eight digits, and
                // the length check below then throws.
                long startSeconds = startOffset.Ticks / 10000000L;
                TimeSpan endOffset = change.EndTimeUTC - epoch;
                long endSeconds = endOffset.Ticks / 10000000L;
                data += startSeconds.ToString("X8").ToLower();
                data += endSeconds.ToString("X8").ToLower();
            }

            if (index > 0)
            {
                // The remaining slots up to 20 are padded so the block stays 320 characters. For
                // example, 3 changes give 48 characters plus 17 padded slots of 16 characters
                // each.
                for (; index < 20; index++)
                {
                    data += clear ? "FFFFFFFF".ToLower() : "00000000".ToLower();
                    data += clear ? "FFFFFFFF".ToLower() : "00000000".ToLower();
                }
            }
        }

        dstData = data;

        // Any branch that produced a length other than 320 throws instead of returning an error
        // result.
        if (data.Length != 320)
        {
            throw new Exception("DST packet lenght must be 320.");
        }

        // The high bit of flags (128) selects frame flags 01, otherwise 00. BuildShortPacket
        // applies the same rule.
        if ((flags & 128) == 128)
        {
            frameFlags = "01";
        }
        else
        {
            frameFlags = "00";
        }

        header = command.ToString("X02").Substring(0, 2);
        header += flags.ToString("X02").Substring(0, 2);
        header += address;
        header += sequence.ToString("X08").Substring(0, 8);
        header += dstId.ToString("X04").Substring(0, 4);
        header += data;

        result = ResolveFrame(header, ref frame, frameFlags);
        if (result.HasError())
        {
            return result;
        }

        if (result.Value == null || result.Value.Length <= 0)
        {
            result.Error.Report(419, ErrorMessages.GetErrorMessage(419));
            return result;
        }

        string payload = result.Value;
        int byteCount = payload.Length / 2;
        lengthHex = byteCount.ToString("X04").Substring(0, 4);
        // The output is 14 header characters, then frame, length, the next 4 header characters and
        // 18 F characters, giving 14 + 4 + 4 + 18 = 40 outside frame and payload.
        result.Value = string.Concat(new string[] { header.Substring(0, 14), frame, lengthHex, header.Substring(14, 4), "FFFFFFFFFFFFFFFFFF", payload }).ToLower();
        return result;
    }

    /// <summary>
    /// Returns true for items that are not ciDaylightChange (null included) and for changes whose
    /// start and end are both DateTime.MinValue. Any set time makes it return false.
    /// </summary>
    private bool IsValidDaylightChange(object item)
    {
        ciDaylightChange change = item as ciDaylightChange;
        if (change == null)
        {
            return true;
        }

        if (change.StartTimeUTC != DateTime.MinValue)
        {
            return false;
        }

        if (change.EndTimeUTC != DateTime.MinValue)
        {
            return false;
        }

        return true;
    }

    public ValueErrorScope<string> BuildExtendedPacket(byte command, byte flags, string address, int sequence, string firstName, string firstValue, string secondName, string secondValue, int value1, int value2, int value3)
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        int firstNameLength = 0;
        int secondNameLength = 0;
        int firstValueLength = 0;
        int secondValueLength = 0;
        string lengthHex = "0000";
        string header = null;
        string frame = null;
        string frameFlags = null;

        // ParseFields fills the length outputs. The second pair is parsed only if the first
        // succeeds, and the header is built only if both do.
        result = ParseFields(address, command, flags, firstName, ref firstNameLength, firstValue, ref firstValueLength, 0);
        if (!result.HasError())
        {
            result = ParseFields(address, command, flags, secondName, ref secondNameLength, secondValue, ref secondValueLength, 0);
        }

        if (!result.HasError())
        {
            frameFlags = "00";
            header = command.ToString("X02").Substring(0, 2);
            header += flags.ToString("X02").Substring(0, 2);
            header += address;
            header += sequence.ToString("X08").Substring(0, 8);
            header += value1.ToString("X04").Substring(0, 4);
            header += value2.ToString("X04").Substring(0, 4);
            header += value3.ToString("X04").Substring(0, 4);
            header += "ffffffff";
            header += "0000";
            // The lengths written here come from ParseFields, not from the string lengths of the
            // names and values.
            header += firstNameLength.ToString("X04").Substring(0, 4);
            header += firstName;
            header += firstValueLength.ToString("X04").Substring(0, 4);
            header += firstValue;
            header += "0000";
            header += secondNameLength.ToString("X04").Substring(0, 4);
            header += secondName;
            header += secondValueLength.ToString("X04").Substring(0, 4);
            header += secondValue;
        }

        // Returning here means header is never null when it reaches ResolveFrame.
        if (result.HasError())
        {
            return result;
        }

        result = ResolveFrame(header, ref frame, frameFlags);
        if (result.HasError())
        {
            return result;
        }

        if (result.Value == null || result.Value.Length <= 0)
        {
            result.Error.Report(419, ErrorMessages.GetErrorMessage(419));
            return result;
        }

        string payload = result.Value;
        int byteCount = payload.Length / 2;
        lengthHex = byteCount.ToString("X04").Substring(0, 4);
        // This uses the 14 + 4 + 20 + 2 = 40 layout: 14 header characters, frame, length, the next
        // 20 header characters and one FF.
        result.Value = (header.Substring(0, 14) + frame + lengthHex + header.Substring(14, 20) + "FF" + payload).ToLower();
        return result;
    }

    public ValueErrorScope<string> BuildCompactPacket(byte command, byte flags, string address, int sequence, string name, string value, int value1, int value2)
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        int nameLength = 0;
        int valueLength = 0;
        string lengthHex = "0000";
        string header = null;
        string frame = null;
        string frameFlags = null;

        // A single name/value pair is checked, and its lengths come from ParseFields.
        result = ParseFields(address, command, flags, name, ref nameLength, value, ref valueLength, 0);
        if (!result.HasError())
        {
            frameFlags = "00";
            header = command.ToString("X02").Substring(0, 2);
            header += flags.ToString("X02").Substring(0, 2);
            header += address;
            header += sequence.ToString("X08").Substring(0, 8);
            header += value1.ToString("X04").Substring(0, 4);
            header += "0000";
            header += value2.ToString("X04").Substring(0, 4);
            header += "ffffffff";
            header += nameLength.ToString("X04").Substring(0, 4);
            header += name;
            header += "00000000";
            header += valueLength.ToString("X04").Substring(0, 4);
            header += value;
            header += "00000000";
        }

        if (result.HasError())
        {
            return result;
        }

        result = ResolveFrame(header, ref frame, frameFlags);
        if (result.HasError())
        {
            return result;
        }

        if (result.Value == null || result.Value.Length <= 0)
        {
            result.Error.Report(419, ErrorMessages.GetErrorMessage(419));
            return result;
        }

        string payload = result.Value;
        int byteCount = payload.Length / 2;
        lengthHex = byteCount.ToString("X04").Substring(0, 4);
        // The ordering is the same as in BuildExtendedPacket: 14 header characters, frame, length,
        // the next 20 characters and one FF.
        result.Value = (header.Substring(0, 14) + frame + lengthHex + header.Substring(14, 20) + "FF" + payload).ToLower();
        return result;
    }

    public ValueErrorScope<string> BuildShortPacket(byte command, byte flags, string address, int sequence, string name, int value1, int value2)
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        int nameLength = 0;
        int valueLength = 0;
        string lengthHex = "0000";
        string header = null;
        string frame = null;
        string frameFlags = null;

        // Only the name is meaningful here, since the value passed to ParseFields is empty.
        result = ParseFields(address, command, flags, name, ref nameLength, "", ref valueLength, 0);
        if (result.HasError())
        {
            return result;
        }

        if ((flags & 128) != 128)
        {
            frameFlags = "00";
        }
        else
        {
            frameFlags = "01";
        }

        header = command.ToString("X02").Substring(0, 2);
        header += flags.ToString("X02").Substring(0, 2);
        header += address;
        header += sequence.ToString("X08").Substring(0, 8);
        header += value1.ToString("X04").Substring(0, 4);
        header += value2.ToString("X04").Substring(0, 4);

        // Without the high flag bit, the name length and name sit between two 0000 fields. With
        // the bit set, they come first and are followed by 00000000. Both variants add 8 constant
        // characters.
        if ((flags & 128) != 128)
        {
            header += "0000";
            header += nameLength.ToString("X04").Substring(0, 4);
            header += name;
            header += "0000";
        }
        else
        {
            header += nameLength.ToString("X04").Substring(0, 4);
            header += name;
            header += "00000000";
        }

        result = ResolveFrame(header, ref frame, frameFlags);
        if (result.HasError())
        {
            return result;
        }

        if (result.Value == null || result.Value.Length <= 0)
        {
            result.Error.Report(419, ErrorMessages.GetErrorMessage(419));
            return result;
        }

        string payload = result.Value;
        int byteCount = payload.Length / 2;
        lengthHex = byteCount.ToString("X04").Substring(0, 4);

        // Command 1 places 20 header characters after the length, followed by one FF. Other
        // commands place 8 header characters followed by 14 F characters. Both total 22, keeping
        // 40 characters outside frame and payload.
        if (command != 1)
        {
            result.Value = (header.Substring(0, 14) + frame + lengthHex + header.Substring(14, 8) + "FFFFFFFFFFFFFF" + payload).ToLower();
        }
        else
        {
            result.Value = (header.Substring(0, 14) + frame + lengthHex + header.Substring(14, 20) + "FF" + payload).ToLower();
        }

        return result;
    }
}
