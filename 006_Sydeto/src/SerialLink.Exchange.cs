/*
 * Sends hex-text frames over a serial port and waits for their replies. ExchangeFrame writes a
 * frame while holding portLock, reconnecting first if the port is closed. It then polls every 10
 * ms for a reply in payload or an acknowledgement in baudText. HandleFrame fills both fields after
 * checking each incoming frame's length and CRC. Envelope gives ExchangeFrame one retry for
 * selected error codes, and Connect and ReadAddressed build on SendPacket and ReadWithRetry.
 * Failures come back as codes in ValueErrorScope, with 9999 marking a closed or disposing port.
 */
using System;
using System.IO;

public partial class SerialLink : EventSourceBase, IDisposable
{
    /// <summary>
    /// The reply wait is counted in 10 ms polls, so retries of 300 allow about three seconds before
    /// error 338. An expectedId of 0 or 1 returns right after the write with no value.
    /// </summary>
    public ValueErrorScope<string> ExchangeFrame(string frame, int expectedId, int retries, bool noReply)
    {
        int attempts = 0;
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        // The channel is read from characters 5–6, so frames of seven characters or fewer return
        // an empty result with no error set.
        if (frame == null || frame.Length <= 7)
        {
            return result;
        }

        // These two characters are later compared with the channel in characters 22–23 of an
        // acknowledgement.
        string channel = frame.Substring(5, 2);
        // Holding portLock keeps two exchanges through this method from writing and waiting on the
        // shared payload and baudText fields at the same time.
        lock (portLock)
        {
            try
            {
                if (!IsPortOpen())
                {
                    if (disposeRequested)
                    {
                        result.Error.Report(9999, "");
                        return result;
                    }

                    // If the reconnect leaves the port closed, or disposal was requested
                    // meanwhile, the caller gets 9999.
                    Connect(pendingCommand, "");
                    if (disposeRequested || !IsPortOpen())
                    {
                        result.Error.Report(9999, "");
                        return result;
                    }
                }

                if (!IsPortOpen())
                {
                    result.Error.Report(307, GetErrorMessage(307));
                    return result;
                }

                // This loop makes one pass, because frame is cleared at the end of the pass and
                // also whenever the inner wait finishes.
                while (frame.Length > 0)
                {
                    if (disposeRequested || !IsPortOpen())
                    {
                        result.Error.Report(9999, "");
                        return result;
                    }

                    if (disposeRequested || !IsPortOpen())
                    {
                        result.Error.Report(9999, "");
                        return result;
                    }

                    if (!IsPortOpen())
                    {
                        result.Error.Report(9999, "");
                        return result;
                    }

                    try
                    {
                        serialPort.Write(frame);
                    }
                    catch (IOException)
                    {
                        result.Error.Report(9999, "");
                        return result;
                    }

                    // With noReply the result has neither value nor error, and the reply fields
                    // are left untouched.
                    if (noReply)
                    {
                        return result;
                    }

                    attempts = 0;
                    if (expectedId > 1)
                    {
                        while (frame.Length > 0)
                        {
                            if (disposeRequested || !IsPortOpen())
                            {
                                result.Error.Report(9999, "");
                                return result;
                            }

                            // Each pass sleeps 10 ms and counts one attempt, so the wait is at
                            // least retries × 10 ms.
                            WaitMilliseconds(10);
                            attempts++;

                            if (payload.Length > 0)
                            {
                                // The reply id is the 8 hex characters at index 14, e.g.
                                // "0000002a" gives 42. A reply whose code is "0d" is taken
                                // whatever its id.
                                int replyId = Convert.ToInt32(payload.Substring(14, 8), 16);
                                string replyCode = payload.Substring(0, 2);
                                if (replyId == expectedId)
                                {
                                    result.Value = payload;
                                    payload = "";
                                    frame = "";
                                }
                                else if (replyCode == "0d")
                                {
                                    result.Value = payload;
                                    payload = "";
                                    frame = "";
                                }
                            }

                            // An acknowledgement needs at least 28 characters to hold the id
                            // (14–21), the channel (22–23) and the status (24–27).
                            if (baudText.Length > 27)
                            {
                                int ackId = Convert.ToInt32(baudText.Substring(14, 8), 16);
                                string ackChannel = baudText.Substring(22, 2);
                                string status = "";
                                status = baudText.Substring(24, 4);
                                // An acknowledgement for another channel or id is dropped, so a
                                // later matching one can land in baudText.
                                if (channel.CompareTo(ackChannel) != 0)
                                {
                                    baudText = "";
                                }
                                else if (ackId != expectedId)
                                {
                                    baudText = "";
                                }
                                else if (status.CompareTo("0000") == 0)
                                {
                                    // A "0000" status ends the wait with no error, but sets no
                                    // Value.
                                    frame = "";
                                }
                                else
                                {
                                    // Any other status is read as the hex error code, e.g. "0a28"
                                    // gives 2600. If no text is found for it, the text for -1 is
                                    // used.
                                    int errorCode = Convert.ToInt32(status, 16);
                                    string errorText = GetErrorMessage(errorCode);
                                    if (errorText == null || errorText.Length < 1)
                                    {
                                        errorText = GetErrorMessage(-1);
                                    }

                                    frame = "";
                                    result.Error.Report(errorCode, errorText);
                                }
                            }

                            // On timeout the output buffer is discarded, so unsent bytes are not
                            // left queued for the next exchange.
                            if (attempts >= retries)
                            {
                                frame = "";
                                result.Error.Report(338, GetErrorMessage(338));
                                serialPort.DiscardOutBuffer();
                                return result;
                            }
                        }

                        // Clearing payload after the wait keeps a late reply from being read by
                        // the next exchange.
                        payload = "";
                    }

                    frame = "";
                }

                return result;
            }
            catch (IOException ex)
            {
                // An IOException from any port call other than the write becomes code 339, with
                // the exception text as the message.
                result.Error.Report(339, ex.ToString());
                return result;
            }
        }
    }

    /// <summary>
    /// Only talks to a port that is already open: it sends command "10" through SendPacket and sets
    /// isConnected only when no error comes back.
    /// </summary>
    public ValueErrorScope<bool> Connect()
    {
        ValueErrorScope<bool> result = new ValueErrorScope<bool>();
        ValueErrorScope<string> reply = new ValueErrorScope<string>();
        string text = "";
        try
        {
            if (!serialPort.IsOpen)
            {
                IsReady = false;
                result.Value = false;
                return result;
            }

            text = "\u0002000f1000ef0000000001234567a2dd\u0003";
            WaitMilliseconds(300);
            // Waits 300 ms before the command "10" is sent.
            reply = SendPacket("10", "", 10, false);
            if (reply.HasError())
            {
                // The SendPacket error is passed on unchanged, and Value stays false.
                result.Error.Report(reply.Error.Code, reply.Error.Message);
                return result;
            }

            result.Value = true;
            isConnected = true;
        }
        catch (IOException ex)
        {
            text = ex.ToString();
            result.Error.Report(-1, text);
        }
        catch (AdapterException ex)
        {
            // IOException and AdapterException are both reported as code -1 with the exception
            // text.
            text = ex.ToString();
            result.Error.Report(-1, text);
        }

        return result;
    }

    public ValueErrorScope<string> ReadAddressed(int address, string suffix)
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        // The address becomes six lowercase hex digits, e.g. 0x1A2B gives "001a2b", followed by
        // the suffix.
        string data = address.ToString("X6").ToLower();
        data += suffix;
        if (!IsPortOpen())
        {
            result.Error.Report(307, DeviceFrameArgs.GetErrorMessage(307));
            return result;
        }

        result = ReadWithRetry("2f", data, 25);
        if (!result.HasError())
        {
            // Only a read without an error updates the acknowledger for this address.
            acknowledger.FindPrimaryIndex(address, true);
        }

        return result;
    }

    /// <summary>
    /// As EventHub.SendCommandWithRetry: at most two exchanges of 300 ticks; only the listed codes
    /// get a 100 ms pause and a second try.
    /// </summary>
    private ValueErrorScope<string> Envelope(string frame, int expectedId, bool noReply)
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        for (int attempt = 0; attempt < 2; attempt++)
        {
            // Each try allows 300 polls of 10 ms.
            result = ExchangeFrame(frame, expectedId, 300, noReply);
            if (!result.HasError())
            {
                return result;
            }
            int code = result.Error.Code;
            // Any other code is returned at once. Take a listed code such as 2598 that is followed
            // by 2607: the second result is returned after two tries and a final 100 ms pause.
            if (code != 2596 && code != 2598 && code != 2607 && code != 2614 && code != 2615 && code != 2616)
            {
                return result;
            }
            WaitMilliseconds(100);
        }
        return result;
    }

    /// <summary>
    /// As EventHub.HandleFrame: the length field counts bytes, two hex characters each, and the
    /// CRC-16 covers all but the last four characters. Acknowledgements (type 25) are kept in
    /// baudText and every other message in payload, where ExchangeFrame looks for them; the
    /// replies to commands 01, 02 and 04 also refill the acknowledger's lists.
    /// </summary>
    private void HandleFrame(string frame)
    {
        // Frames of six characters or fewer are ignored without logging.
        if (frame.Length <= 6)
        {
            return;
        }
        // The length field counts bytes, e.g. "0010" is 16 bytes and so 32 characters.
        int frameLength = 2 * Convert.ToInt32(frame.Substring(0, 4), 16);
        if (frameLength != frame.Length)
        {
            // A frame whose length field does not match its real length is logged, with the actual
            // byte count in hex, and then dropped.
            LogAsync(this, ReportField.Field0, string.Format("Uart viestin pituus Fail,oli {0} pitäisi olla {1}. Viesti= {2}", frame.Substring(0, 4), (frame.Length / 2).ToString("X4"), frame));
            return;
        }
        ushort receivedCrc = Convert.ToUInt16(frame.Substring(frameLength - 4, 4), 16);
        // The CRC is computed over the UTF-8 bytes of the hex text itself, and the received CRC is
        // the last four characters read as hex.
        uint computedCrc = Crc16.ComputeCrc16(HexCodec.GetUtf8Bytes(frame.Substring(0, frameLength - 4)));
        if (receivedCrc != computedCrc)
        {
            LogAsync(this, ReportField.Field0, string.Format("Uart viestin CRC Fail,oli {0} pitäisi olla {1}. Viesti= {2}", frame.Substring(frameLength - 4, 4), computedCrc.ToString("X4"), frame));
            return;
        }
        // The message drops the 4-character length field and the 4-character CRC.
        string message = frame.Substring(4, frameLength - 8);
        // The type is parsed as hex, so type 25 arrives as the text "19", and types 1, 2 and 4
        // arrive as "01", "02" and "04".
        switch (Convert.ToInt32(message.Substring(0, 2), 16))
        {
            case 25:
                // Each acknowledgement overwrites the previous one, so only the latest is kept.
                baudText = message;
                return;
            case 1:
            case 2:
            case 4:
                acknowledger.RemoveItem(message);
                payload = message;
                return;
            default:
                payload = message;
                return;
        }
    }
}
