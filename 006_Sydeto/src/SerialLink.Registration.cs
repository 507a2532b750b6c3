/*
 * Sends device commands over the serial link. Most public methods pick a hex command code and a
 * hex argument string, pass them to SendPacket and return its ValueErrorScope unchanged. The
 * registration methods store a ticket and a token on the base class, then register the first 16
 * characters of the ticket with Notifier. BuildTimeZonePayload encodes up to four daylight-change
 * windows and the current time as seconds since 2007-01-01, sends them, reads the card clock back
 * and resends if it lags. ParseRecord appends a CRC-16 and fixed filler to hex records of three
 * accepted lengths.
 */
using System;
using System.Collections;
using Sydeto.P10if;

public partial class SerialLink : EventSourceBase, IDisposable
{
    public void SetState(int value)
    {
        depth = value;
    }

    public ValueErrorScope<string> RegisterDevice(string Ticket)
    {
        base.SetTicket(Ticket);
        // new Guid throws if GetTicket() does not return a GUID string, and this method does not catch it.
        var val = new Guid(base.GetTicket());
        // The "N" format is 32 hex digits with no hyphens, which are then uppercased to form the
        // token.
        base.SetToken(val.ToString("N").ToUpper());
        return Notifier.RegisterTicket(base.GetTicket().Substring(0, 16));
    }

    public ValueErrorScope<string> RegisterDeviceById(Guid PoptokenGuid)
    {
        // Guid.ToString() yields the 36-character hyphenated form, so the 16-character prefix
        // registered below contains two hyphens.
        base.SetTicket(PoptokenGuid.ToString());
        var value = new Guid(base.GetTicket());
        base.SetToken(value.ToString("N").ToUpper());
        return Notifier.RegisterTicket(base.GetTicket().Substring(0, 16));
    }

    public DefaultErrorScope BuildTimeZonePayload(ArrayList Timezones)
    {
        var response = new ValueErrorScope<string>();
        var result = new DefaultErrorScope();
        var cardInfo = new ValueErrorScope<string>();
        var epoch = new DateTime(2007, 1, 1);
        // Only the first four list entries are encoded; any further entries are ignored.
        var count = Timezones.Count;
        if (count > 4)
        {
            count = 4;
        }

        var payload = "";
        var index = 0;
        while (index < count)
        {
            // Every entry is cast to ciDaylightChange; an element of another type throws here, and
            // this method does not catch it.
            var start = ((ciDaylightChange)Timezones[index]).StartTimeUTC - epoch;
            // A second is 10,000,000 ticks, and the division truncates. For example, a start one
            // day after the epoch gives 86400, which is "00015180" below.
            var startSeconds = start.Ticks / 10000000L;
            var end = ((ciDaylightChange)Timezones[index]).EndTimeUTC - epoch;
            var endSeconds = end.Ticks / 10000000L;
            payload += startSeconds.ToString("X8").ToLower();
            payload += endSeconds.ToString("X8").ToLower();
            index++;
        }

        // Padding fills any unused slots up to four with all-f pairs, giving 64 payload
        // characters. An empty list skips this, so the frame then carries only the time.
        if (index > 0)
        {
            while (index < 4)
            {
                payload += "FFFFFFFF".ToLower();
                payload += "FFFFFFFF".ToLower();
                index++;
            }
        }

        // The payload is built before the port check; a closed port returns error 307 without
        // sending anything.
        if (!IsPortOpen())
        {
            result.Error.Report(307, DeviceFrameArgs.GetErrorMessage(307));
            return result;
        }

        var dateTime = new DateTime(2007, 1, 1, 0, 0, 0);
        var timeSpan = DateTime.UtcNow - dateTime;
        var seconds = (long)timeSpan.TotalSeconds;
        var str = seconds.ToString("X8").ToLower();
        // The timestamp bytes go into the frame in reverse order. For example, seconds "12345678"
        // become "78563412".
        var frame = "0c"
            + str.Substring(6, 2)
            + str.Substring(4, 2)
            + str.Substring(2, 2)
            + str.Substring(0, 2)
            + payload;
        response = SendPacket("03", frame, 25, false);
        if (response.HasError())
        {
            result.Error = response.Error;
            return result;
        }

        // Reads back the card's clock so the sent time can be checked.
        cardInfo = ReadCardInfo();
        if (cardInfo.HasError() || cardInfo.Value == null)
        {
            result.Error = cardInfo.Error;
            return result;
        }

        // HexToDateTime is given the first 8 hex characters of the card info.
        var drift = DateTime.UtcNow - EventSourceBase.HexToDateTime(cardInfo.Value.Substring(0, 8));
        // 108582560 ticks is about 10.9 seconds. Only a card clock that lags triggers the resend,
        // because a card clock that runs ahead gives a negative drift. The resend reuses the same
        // frame, so its timestamp is not refreshed.
        if (drift.Ticks > 108582560L)
        {
            response = SendPacket("03", frame, 25, false);
        }

        // This is the resend's error if a resend happened, otherwise the first send's error, which
        // had already been checked as clear.
        result.Error = response.Error;
        return result;
    }

    public ValueErrorScope<string> ReadCardInfo()
    {
        var val = SendPacket("0c", "", 12, false);
        if (!val.HasError())
        {
            // Keeps the 8 characters starting at index 22, so the response must hold at least 30
            // characters.
            val.Value = val.Value.Substring(22, 8);
        }

        return val;
    }

    public ValueErrorScope<string> GetStatus()
    {
        return SendPacket("05", "", 25, false);
    }

    public ValueErrorScope<string> WriteRecord(string Address, int Port)
    {
        // Port is appended as uppercase hex with at least two digits. For example, 10 becomes
        // "0A", and values over 255 give more digits.
        return SendPacket("22", Address + Port.ToString("X2"), 25, false);
    }

    public ValueErrorScope<string> SelectCard(string Name)
    {
        return SendPacket("23", Name, 25, false);
    }

    public ValueErrorScope<string> SetCalibrationFlag(bool Start)
    {
        if (!Start)
        {
            return SendPacket("1b", "00", 25, false);
        }

        return SendPacket("1b", "01", 25, false);
    }

    public ValueErrorScope<string> WriteConfig(bool Start, string WorldPort)
    {
        // When Start is false, command "01" carries WorldPort. When Start is true, command "04" is
        // sent with no data and WorldPort is ignored.
        if (!Start)
        {
            return SendPacket("01", WorldPort, 1, false);
        }

        return SendPacket("04", "", 4, false);
    }

    public ValueErrorScope<string> GetVersion(string Filename = "")
    {
        return SendPacket("02", "01", 1, false);
    }

    public ValueErrorScope<string> GetSerial()
    {
        return SendPacket("02", "00", 2, false);
    }

    /// <summary>
    /// Runs four commands in order and returns at the first error. The last step matches GetSerial,
    /// so a full success returns its response.
    /// </summary>
    public ValueErrorScope<string> Initialize()
    {
        var val = SendPacket("01", "00", 1, false);
        if (val.HasError())
        {
            return val;
        }

        val = SendPacket("02", "01", 1, false);
        if (val.HasError())
        {
            return val;
        }

        WaitMilliseconds(1);
        val = SendPacket("02", "02", 2, false);
        if (val.HasError())
        {
            return val;
        }

        WaitMilliseconds(1);
        val = SendPacket("02", "00", 2, false);
        return val;
    }

    public ValueErrorScope<bool> VerifyCounterRange(int Width, int Height)
    {
        return acknowledger.CheckPrimaryItem(Width, Height);
    }

    public ValueErrorScope<bool> CheckRange(int X, int Y)
    {
        return acknowledger.CheckSecondaryItem(X, Y);
    }

    public ValueErrorScope<bool> CheckSingle(int WindowHandle)
    {
        // Reuses the secondary check with 1 as the second argument.
        return acknowledger.CheckSecondaryItem(WindowHandle, 1);
    }

    public ValueErrorScope<string> ReadBlock(string discplayName, int Device)
    {
        var count = acknowledger.CountItems(discplayName);
        // The name is turned into a count through acknowledger, and the middle argument is fixed
        // at 0.
        return MakeShortKey(count, 0, Device);
    }

    public ValueErrorScope<string> ReadByIndex(int displayId, int Device)
    {
        return MakeShortKey(displayId, 0, Device);
    }

    public ValueErrorScope<string> ReadRange(string discplayName, int PixWidth, int PixHeight)
    {
        var count = acknowledger.CountItems(discplayName);
        return MakeShortKey(count, PixWidth, PixHeight);
    }

    public ValueErrorScope<string> ResolveId(string XAuthority)
    {
        return Notifier.RegisterAuthority(XAuthority);
    }

    /// <summary>
    /// Accepts hex records of 22, 86 or 146 characters. A null input reports 317, any other length
    /// reports 318, and exceptions such as bad hex are reported through ReportException.
    /// </summary>
    internal ValueErrorScope<string> ParseRecord(string AddressExpression)
    {
        string text = null;
        var result = new ValueErrorScope<string>();
        var crc = new byte[2];
        try
        {
            if (AddressExpression == null)
            {
                result.Error.Report(317, DeviceFrameArgs.GetErrorMessage(317));
            }
            else if (AddressExpression.Length == 86)
            {
                text = AddressExpression.Substring(0, 86);
                // The CRC covers the hex after the first two characters: 84 characters here, which
                // decode to 42 bytes.
                HexCodec.WriteInt64((long)Crc16.ComputeCrc16(HexCodec.HexToBytes(AddressExpression.Substring(2, 84)), 0, 42), crc, 0, 2);
                // The CRC is appended high byte first. PadLeft keeps each byte at two digits, so
                // 0x0a becomes "0a".
                text += Convert.ToString(crc[1], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
                text += Convert.ToString(crc[0], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
                // Result is 86 + 4 + 18 + 4 = 112 characters, or 56 bytes.
                text += "ffffffffffffffffff";
                text += "ffff";
                result.Value = text;
            }
            else if (AddressExpression.Length == 146)
            {
                text = AddressExpression.Substring(0, 146);
                HexCodec.WriteInt64((long)Crc16.ComputeCrc16(HexCodec.HexToBytes(AddressExpression.Substring(2, 144)), 0, 72), crc, 0, 2);
                text += Convert.ToString(crc[1], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
                text += Convert.ToString(crc[0], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
                // Result is 146 + 4 + 24 + 2 = 176 characters, or 88 bytes.
                text += "ffffffffffffffffffffffff";
                text += "ff";
                result.Value = text;
            }
            else if (AddressExpression.Length == 22)
            {
                text = AddressExpression;
                HexCodec.WriteInt64((long)Crc16.ComputeCrc16(HexCodec.HexToBytes(AddressExpression.Substring(2, 20)), 0, 10), crc, 0, 2);
                text += Convert.ToString(crc[1], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
                text += Convert.ToString(crc[0], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
                // Result is 22 + 4 + 6 = 32 characters, or 16 bytes.
                text += "ffffff";
                result.Value = text;
            }
            else
            {
                result.Error.Report(318, DeviceFrameArgs.GetErrorMessage(318));
            }
        }
        catch (Exception ex)
        {
            result.Error.ReportException(ex);
        }

        return result;
    }
}
