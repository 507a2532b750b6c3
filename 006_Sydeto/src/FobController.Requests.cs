using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using Sydeto.P10if;

public partial class FobController :
    EventSourceBase,
    IDisposable
{
    public ValueErrorScope<string> BuildFramedRequest(string send, string soft, int timeout, bool resJson = false)
    {
        ValueErrorScope<string> res;
        string telegram;
        string sendcommand;
        string responscommand;
        string timestamp;
        string recnum;
        string length;
        byte[] crc;

        res = new ValueErrorScope<string>();
        telegram = "";
        sendcommand = "00";
        if (ParentSession != null)
        {
            sendcommand = "40";
        }

        responscommand = "20" + ((int)GetFobType()).ToString("X2");
        timestamp = EventSourceBase.FormatTimestamp(DateTime.UtcNow);
        // The counter is bumped before building, and the same RequestCounter value is handed to
        // the send call.
        int counter = RequestCounter + 1;
        RequestCounter = counter;
        // Eight hex digits; for example, counter 26 gives "0000001A", lowercased later with the
        // telegram.
        recnum = counter.ToString("X8").Trim();

        send = send.ToLower();
        soft = soft.ToLower();
        crc = new byte[3];
        // Length is 32 plus the payload length, written as four lowercase hex digits; for example,
        // a 10-character payload gives 42, sent as "002a".
        length = (32 + soft.Length).ToString();
        length = Convert.ToUInt32(length).ToString("X4").Trim();
        length = length.ToLower();
        telegram = length + send + sendcommand + responscommand + timestamp + recnum + soft;
        telegram = telegram.ToLower();
        // The checksum covers the lowercased telegram before the STX/ETX framing is added, so the
        // frame bytes are never checksummed.
        HexCodec.WriteInt64((long)Crc16.ComputeCrc16(HexCodec.GetUtf8Bytes(telegram)), crc, 0, 2);
        // crc[1] is appended before crc[0], each as two lowercase hex digits.
        telegram += Convert.ToString(crc[1], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        telegram += Convert.ToString(crc[0], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        telegram += "\u0003";
        telegram = "\u0002" + telegram;

        if (ParentSession != null)
        {
            res = ParentSession.SendRequest(this, telegram, RequestCounter, resJson);
        }
        else
        {
            res = SendRequest(this, telegram, RequestCounter, resJson);
        }
        return res;
    }

    public ValueErrorScope<string> BuildSignedRequest(string sendcommand, string soft, int timeout)
    {
        ValueErrorScope<string> res;
        string telegram;
        string responscommand;
        string fobcommand;
        string timestamp;
        string recnum;
        string length;
        string hash;
        byte[] crc;
        int timeo;

        res = new ValueErrorScope<string>();
        telegram = "";
        responscommand = "80";
        if (ParentSession != null)
        {
            responscommand = "c0";
        }

        fobcommand = "20" + ((int)GetFobType()).ToString("X2");
        timestamp = EventSourceBase.FormatTimestamp(DateTime.UtcNow);
        int counter = RequestCounter + 1;
        RequestCounter = counter;
        recnum = counter.ToString("X8").Trim();
        // The MD5 input includes timestamp and counter, so every signed request hashes
        // differently.
        hash = fobcommand + timestamp + recnum;
        using (MD5 md5 = MD5.Create())
        {
            hash = ComputeMd5Hex(md5, hash);
        }
        soft = soft.ToLower();

        // Checked before BuildPayload, which needs DeviceId.
        if (DeviceId == null)
        {
            res.Error.Report(-1, "No communication crypt key");
            return res;
        }

        res = BuildPayload(soft, DeviceId, hash);
        if (res.HasError())
        {
            return res;
        }

        sendcommand = sendcommand.ToLower();
        res.Value = res.Value.ToLower();
        crc = new byte[3];
        length = (32 + res.Value.Length).ToString();
        length = Convert.ToUInt32(length).ToString("X4").Trim();
        length = length.ToLower();
        telegram = length + sendcommand + responscommand + fobcommand + timestamp + recnum + res.Value;
        telegram = telegram.ToLower();
        HexCodec.WriteInt64((long)Crc16.ComputeCrc16(HexCodec.GetUtf8Bytes(telegram)), crc, 0, 2);
        telegram += Convert.ToString(crc[1], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        telegram += Convert.ToString(crc[0], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        telegram += "\u0003";
        telegram = "\u0002" + telegram;

        timeo = 1200;
        // A set Session raises the wait from 1200 to 20000.
        if (Session != null)
        {
            timeo = 20000;
        }

        if (ParentSession != null)
        {
            res = ParentSession.SendCommand(this, telegram, RequestCounter, timeo, false);
        }
        else
        {
            res = SendCommand(this, telegram, RequestCounter, timeo, false);
        }
        return res;
    }

    /// <summary>
    /// As EventHub.SendCommandWithRetry: at most two attempts of 300 ticks; only the listed codes
    /// get a 100 ms pause and a second try.
    /// </summary>
    public ValueErrorScope<string> SendRequest(FobController sender, string telegram, int counter, bool noReply = false)
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        for (int attempt = 0; attempt < 2; attempt++)
        {
            result = SendCommand(sender, telegram, counter, 300, noReply);
            if (!result.HasError())
            {
                return result;
            }
            if (result.Error.Code == 2596 || result.Error.Code == 2598 || result.Error.Code == 2607 || result.Error.Code == 2614 || result.Error.Code == 2615 || result.Error.Code == 2616)
            {
                Pause(100);
            }
            else
            {
                return result;
            }
        }
        return result;
    }

    /// <summary>
    /// Writes the framed telegram and waits up to maxWait ticks of 10 ms, as EventHub.SendCommand
    /// and SerialLink.ExchangeFrame do. The telegram goes through the client session when there is
    /// one, else through the hub, else through the serial port, which is reopened if closed. The
    /// sender is the controller the telegram was built for; replies come to this one.
    /// ParseMessage leaves the last reply in authToken and the last acknowledgement in ownerId; a
    /// reply whose counter (characters 16-23) is this request's, or of type "0d", becomes the
    /// value. An acknowledgement of this counter carries the status at 24-27: "0000" ends the wait
    /// without a value, any other is the device code.
    /// </summary>
    public ValueErrorScope<string> SendCommand(FobController sender, string telegram, int counter, int maxWait, bool noReply = false)
    {
        int waited = 0;
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        // The telegram needs at least STX, the length and the command.
        if (telegram == null || telegram.Length <= 7)
        {
            return result;
        }
        // One request at a time owns the link, including any reopen.
        lock (sendQueue)
        {
            try
            {
                if (Session == null && context == null && !serialPort.IsOpen)
                {
                    Open(CommandName, "");
                    if (!serialPort.IsOpen)
                    {
                        result.Error.Report(307, ErrorMessages.GetErrorMessage(307));
                        return result;
                    }
                }
                if (Session != null && !Session.IsReady())
                {
                    result.Error.Report(307, ErrorMessages.GetErrorMessage(307));
                    return result;
                }
                try
                {
                    if (Session != null)
                    {
                        Session.LoadAsync(telegram).GetAwaiter().GetResult();
                    }
                    else if (context != null)
                    {
                        // The hub carries the telegram, without STX and ETX, in its own frame
                        // "1d", and hands the reply back in a frame of type 29 (0x1d) to its
                        // Channel, which is this controller, through ProcessBuffer.
                        ValueErrorScope<string> written = context.SendFrame(this, "1d", telegram.Substring(1, telegram.Length - 2), 25);
                        if (written.HasError())
                        {
                            return written;
                        }
                    }
                    else
                    {
                        serialPort.Write(telegram);
                    }
                }
                catch (IOException)
                {
                    // Closing the port makes the next request reopen it.
                    Close();
                    result.Error.Report(9999, "");
                    return result;
                }
                // Without a reply the result has neither value nor error.
                if (noReply || counter <= 1)
                {
                    return result;
                }
                while (telegram.Length > 0)
                {
                    if (Session == null && context == null && !serialPort.IsOpen)
                    {
                        result.Error.Report(9999, "");
                        return result;
                    }
                    Pause(10);
                    waited++;
                    string reply = authToken;
                    if (reply.Length > 23)
                    {
                        int replyCounter = Convert.ToInt32(reply.Substring(16, 8), 16);
                        if (replyCounter == counter || reply.Substring(0, 2) == "0d")
                        {
                            result.Value = reply;
                            authToken = "";
                            telegram = "";
                        }
                    }
                    string ack = ownerId;
                    if (ack.Length > 27)
                    {
                        int ackCounter = Convert.ToInt32(ack.Substring(16, 8), 16);
                        string status = ack.Substring(24, 4);
                        if (ackCounter != counter)
                        {
                            // An acknowledgement of another request is dropped so a later one
                            // can be read.
                            ownerId = "";
                        }
                        else if (status == "0000")
                        {
                            ownerId = "";
                            telegram = "";
                        }
                        else
                        {
                            // The status is the device code "TTEE", e.g. "100c" gives 4108.
                            int code = Convert.ToInt32(status, 16);
                            string message = ErrorMessages.GetErrorMessage(code);
                            if (message == null || message.Length < 1)
                            {
                                message = ErrorMessages.GetErrorMessage(-1);
                            }
                            ownerId = "";
                            telegram = "";
                            result.Error.Report(code, message);
                        }
                    }
                    if (telegram.Length > 0 && waited >= maxWait)
                    {
                        result.Error.Report(338, ErrorMessages.GetErrorMessage(338));
                        if (Session == null && context == null)
                        {
                            // Unsent output is dropped so it does not precede the next telegram.
                            serialPort.DiscardOutBuffer();
                        }
                        return result;
                    }
                }
            }
            catch (IOException ex)
            {
                result.Error.Report(339, ex.ToString());
            }
            catch (Exception ex)
            {
                result.Error.Report(339, ex.ToString());
            }
        }
        return result;
    }

    public void StartWorker(object sender, ColumnKind kind, string asn)
    {
        // Each call starts a separate thread that is never joined.
        var thread = new Thread(new ThreadStart(new PendingTransmission(this, kind, asn).Send));
        thread.Start();
    }

    /// <summary>
    /// MD5 of the text's UTF-8 bytes as 32 lowercase hex digits (used as an IV and in
    /// EcdhHelper's hashes).
    /// </summary>
    public static string ComputeMd5Hex(MD5 md5, string text)
    {
        return ComputeMd5Hex(md5, System.Text.Encoding.UTF8.GetBytes(text));
    }

    public static string ComputeMd5Hex(MD5 md5, byte[] data)
    {
        return HexCodec.ToHexString(md5.ComputeHash(data)).ToLower();
    }

    private string DecodeHex(string result)
    {
        string cleanHex = "";
        int temp = 0;
        int tempi = 0;

        // Reads exactly five hex pairs, so result needs at least 10 characters or Substring
        // throws.
        while (temp < 10)
        {
            tempi = Convert.ToInt16(result.Substring(temp, 2), 16);
            // Any decoded code outside 48..122 rejects the whole field with an empty string.
            if (tempi <= 47 || tempi >= 123)
            {
                return "";
            }
            char hex = Convert.ToChar(tempi);
            cleanHex += hex;
            temp += 2;
        }
        return cleanHex;
    }

    /// <summary>
    /// Sets one of the device's parameters (LockBridge.ResetSession, the log-before-reconnect
    /// interval). The telegram that sets a parameter is not in this code, so it is unsupported, as
    /// EventHub's unsupported commands are.
    /// </summary>
    public ValueErrorScope<string> SetParameter(CommandCode code, uint value)
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        result.Error.Report(-1, "Not supported");
        return result;
    }

    public void RaiseStatusUpdate()
    {
        // A controller with a parent reports only through the parent's callback, and without a
        // command name.
        if (StatusCallback != null && IsConnected2 && ParentSession == null)
        {
            StatusCallback(CommandName, PortState, Level, GetFobType(), Holder, IsActive, GetVersion2(), Title, Port, SubStatusCode, retryCount, Width, Height, Depth, FobType, TimeoutMs, WriteCount, Description, Created, Total, ReadCount, ErrorCount, GetFlags(), GetSerial(), GetLabel(), Owner, Notes);
            return;
        }
        if (ParentSession != null && ParentSession.StatusCallback != null && ParentSession.IsConnected2)
        {
            ParentSession.StatusCallback(null, PortState, Level, GetFobType(), Holder, IsActive, GetVersion2(), Title, Port, SubStatusCode, retryCount, Width, Height, Depth, FobType, TimeoutMs, WriteCount, Description, Created, Total, ReadCount, ErrorCount, GetFlags(), GetSerial(), GetLabel(), Owner, Notes);
        }
    }
}
