/*
 * Reads text from a serial port, cuts out frames delimited by STX (0x02) and ETX (0x03), and turns
 * each valid frame into notifications raised through StartWorker. OnDataReceived appends input to
 * the buffer field under readLock and calls HandleFrame for each complete frame while still
 * holding the lock. HandleFrame checks the length field and CRC and dispatches on message type,
 * passing type 26 to HandleEvent and type 29 to ForwardToController. Frames are hex text with two
 * characters per byte, so the offsets used here count characters.
 */
using System;
using System.IO.Ports;
using System.Text;
using System.Threading;

public partial class EventHub : EventSourceBase, IDisposable
{
    /// <summary>
    /// Any partial frame stays in buffer between calls, so a frame split across reads completes
    /// when its ETX arrives. Every exception, including IOException from the port, is caught and
    /// not rethrown.
    /// </summary>
    private void OnDataReceived(object sender, SerialDataReceivedEventArgs args)
    {
        try
        {
            bool lockTaken = false;
            DisposableResource lockObject = this.readLock;

            try
            {
                // lockTaken makes the finally block release the lock only if Enter succeeded.
                Monitor.Enter(lockObject, ref lockTaken);
                if (this.port.BytesToRead > 0)
                {
                    int startOfP10Msg = 0, nextStartOfP10Msg = 0, endOfP10Msg = 0;
                    this.buffer += this.port.ReadExisting();
                    bool searching = true;

                    // Check which parts of messages are complete and parse those
                    while (searching)
                    {
                        startOfP10Msg = this.buffer.IndexOf('\x0002');
                        if (startOfP10Msg <= -1)
                        {
                            searching = false;
                            continue;
                        }

                        // The next STX is looked for one character after this one, so a frame cut
                        // short by a new STX can be told apart from a complete one.
                        nextStartOfP10Msg = this.buffer.IndexOf('\x0002', startOfP10Msg + 1);
                        endOfP10Msg = this.buffer.IndexOf('\x0003', startOfP10Msg);
                        if (endOfP10Msg == -1)
                        {
                            // With no ETX yet, the partial frame is kept for the next read.
                            searching = false;
                        }
                        else if (nextStartOfP10Msg == -1 || nextStartOfP10Msg >= endOfP10Msg)
                        {
                            // Example: in buffer "x\x02AB\x03\x02C", start is 1, end 4 and next
                            // start 5, so s is "AB" and buffer becomes "\x02C". The loop then
                            // stops to wait for that frame's ETX. Text before an STX is dropped
                            // along with the frame.
                            string s = this.buffer.Substring(startOfP10Msg + 1, endOfP10Msg - startOfP10Msg - 1);
                            this.buffer = this.buffer.Substring(endOfP10Msg + 1);
                            this.HandleFrame(s);
                        }
                        else
                        {
                            // A new frame starts before this one ends: drop the incomplete part
                            this.buffer = this.buffer.Substring(nextStartOfP10Msg);
                        }
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(lockObject);
                }
            }

        }
        catch (System.IO.IOException e)
        {
            e.ToString();
        }
        catch (Exception e)
        {
            e.ToString();
        }
    }

    /// <summary>
    /// Takes one frame with STX and ETX removed. Characters 0-3 hold the length in bytes, 4-5 the
    /// message type, and the last four the CRC. The frame goes to the error handler first, and
    /// nothing more happens while IsBusy is true or if the frame has six characters or fewer.
    /// </summary>
    private void HandleFrame(string frame)
    {
        new ValueErrorScope<string>();

        if (GetErrorHandler() != null)
        {
            GetErrorHandler().Invoke("received " + frame);
        }

        if (IsBusy)
        {
            return;
        }

        if (frame.Length <= 6)
        {
            return;
        }

        // The length field counts bytes: "0014" is 20 bytes, so the frame must be 40 characters.
        int frameLength = 2 * Convert.ToInt32(frame.Substring(0, 4), 16);
        int msgType = Convert.ToInt16(frame.Substring(4, 2), 16);

        if (frameLength != frame.Length)
        {
            string lengthFailText = "Uart viestin pituus Fail,oli {0} pitäisi olla {1}. Viesti= {2}";
            string lengthField = frame.Substring(0, 4);
            int lengthInBytes = frame.Length / 2;
            // A mismatch reports the received length field and the actual byte count as four hex
            // digits, and the frame is dropped.
            this.StartWorker(this, InvoiceField.Field0, string.Format(lengthFailText, lengthField, lengthInBytes.ToString("X4"), frame));
            return;
        }

        // The CRC covers everything before the final four characters.
        byte[] data = HexCodec.GetUtf8Bytes(frame.Substring(0, frameLength - 4));
        ushort receivedCrc = Convert.ToUInt16(frame.Substring(frameLength - 4, 4), 16);
        uint computedCrc = Crc16.ComputeCrc16(data);
        if (receivedCrc != computedCrc)
        {
            this.StartWorker(this, InvoiceField.Field0, string.Format("Uart viestin CRC Fail,oli {0} pitäisi olla {1}. Viesti= {2}", frame.Substring(frameLength - 4, 4), computedCrc.ToString("X4"), frame));
            return;
        }

        // Most cases use frame.Substring(4, frameLength - 8), the frame without its length field
        // and CRC. With frameLength 40, that is characters 4 to 35.
        switch (msgType)
        {
            case 1:
                deviceName = frame.Substring(4, frameLength - 8);
                if (!IsBusy)
                {
                    codec.RemoveItem(BuildDeviceToken(frame.Substring(4, frameLength - 8)));
                    this.StartWorker(this, InvoiceField.Field42, frame.Substring(4, frameLength - 8));
                }
                return;

            case 2:
                deviceName = frame.Substring(4, frameLength - 8);
                if (!IsBusy)
                {
                    // Sub-types other than 00, 19 and 16 only update deviceName.
                    string subType = frame.Substring(26, 2);
                    if (subType == "00" || subType == "19")
                    {
                        codec.RemoveItem(frame.Substring(4, frameLength - 8));
                        this.StartWorker(this, InvoiceField.Field40, frame.Substring(4, frameLength - 8));
                    }
                    else if (subType == "16")
                    {
                        codec.RemoveItem(frame.Substring(4, frameLength - 8));
                        this.StartWorker(this, InvoiceField.Field41, frame.Substring(4, frameLength - 8));
                    }
                }
                return;

            case 12:
            case 13:
            case 20:
            case 48:
                deviceName = frame.Substring(4, frameLength - 8);
                return;

            case 16:
                deviceName = frame.Substring(4, frameLength - 8);
                if (!IsBusy)
                {
                    this.StartWorker(this, InvoiceField.Field18, frame.Substring(4, frameLength - 8));
                }
                return;

            case 25:
                {
                    deviceLabel = frame.Substring(4, frameLength - 8);
                    // Codes are compared as lowercase hex text. For 1e or 2f, characters 28-31 are
                    // parsed into disposed, so "0010" gives 16.
                    string code = frame.Substring(26, 2);
                    string value = frame.Substring(28, 4);
                    if (code == "1e" || code == "2f")
                    {
                        disposed = Convert.ToInt32(value, 16);
                    }
                    return;
                }

            case 26:
                HandleEvent(frame, frameLength);
                return;

            case 29:
                ForwardToController(frame, frameLength);
                return;

            default:
                return;
        }
    }

    /// <summary>
    /// The command sits in characters 26-27 and unknown commands do nothing. Substring(28,
    /// frameLength - 32) runs from just after the command up to the CRC. Substring(26, frameLength
    /// - 30) covers the same span but includes the command.
    /// </summary>
    private void HandleEvent(string frame, int frameLength)
    {
        string command = frame.Substring(26, 2);
        switch (command)
        {
            case "00":
                this.StartWorker(this, InvoiceField.Field30, frame.Substring(28, frameLength - 32));
                return;
            case "01":
                this.StartWorker(this, InvoiceField.Field53, frame.Substring(28, frameLength - 32));
                return;
            case "03":
                this.StartWorker(this, InvoiceField.Field49, frame.Substring(28, 2));
                return;
            case "04":
                this.StartWorker(this, InvoiceField.Field54, frame.Substring(26, frameLength - 30));
                this.StartWorker(this, InvoiceField.Field0, "KeyArrived " + frame.Substring(4, frameLength - 8));
                return;
            case "06":
                this.StartWorker(this, InvoiceField.Field55, frame.Substring(26, frameLength - 30));
                this.StartWorker(this, InvoiceField.Field0, "KeyExit " + frame.Substring(4, frameLength - 8));
                return;
            case "07":
                this.StartWorker(this, InvoiceField.Field43, frame.Substring(28, 6));
                return;
            case "08":
                this.StartWorker(this, InvoiceField.Field44, frame.Substring(28, 6));
                // Command 08 also disconnects primaryChannel and clears the reference.
                if (primaryChannel != null)
                {
                    primaryChannel.Disconnect();
                    primaryChannel = null;
                }
                return;
            case "0a":
                // codec.RenameItem gets the ten characters starting at 34 and the number parsed
                // from the six hex characters starting at 28.
                codec.RenameItem(frame.Substring(34, 10), Convert.ToInt32(frame.Substring(28, 6), 16));
                this.StartWorker(this, InvoiceField.Field0, "State Changed:" + frame.Substring(28, frameLength - 32));
                this.StartWorker(this, InvoiceField.Field47, frame.Substring(28, 6));
                return;
            case "0b":
                this.StartWorker(this, InvoiceField.Field45, frame.Substring(4, frameLength - 8));
                return;
            case "0c":
                this.StartWorker(this, InvoiceField.Field48, frame.Substring(28, frameLength - 32));
                return;
            case "0d":
                {
                    // The report kind is the byte at characters 44-45; kinds other than 0, 1 and 2
                    // raise nothing.
                    int reportKind = Convert.ToInt32(frame.Substring(44, 2), 16);
                    switch (reportKind)
                    {
                        case 0:
                            this.StartWorker(this, InvoiceField.Field52, frame.Substring(28, frameLength - 32));
                            return;
                        case 1:
                            this.StartWorker(this, InvoiceField.Field46, frame.Substring(28, frameLength - 32));
                            return;
                        case 2:
                            this.StartWorker(this, InvoiceField.Field51, frame.Substring(28, frameLength - 32));
                            return;
                    }
                    return;
                }
            case "0e":
                // This slice starts at the command and ends two characters before the CRC.
                this.StartWorker(this, InvoiceField.Field50, frame.Substring(26, frameLength - 32));
                return;
            case "0f":
                this.StartWorker(this, InvoiceField.Field51, frame.Substring(28, frameLength - 32));
                return;
            case "13":
                this.StartWorker(this, InvoiceField.Field0, "State Changed:" + frame.Substring(28, frameLength - 32));
                // Field47 gets the 16 characters starting at 30, which skips the byte at 28.
                this.StartWorker(this, InvoiceField.Field47, frame.Substring(30, 16));
                return;
            case "14":
                {
                    // Characters 28-31 give the blob length in bytes, so blobLength * 2 hex
                    // characters from 32 are decoded and read as UTF-8. For example, "0003" takes
                    // six characters.
                    int blobLength = Convert.ToInt32(frame.Substring(28, 4), 16);
                    this.StartWorker(this, InvoiceField.Field0, "WinBlob:" + Encoding.UTF8.GetString(HexCodec.HexToBytes(frame.Substring(32, blobLength * 2))));
                    return;
                }
        }
    }

    /// <summary>
    /// Takes the type 29 body, from character 26 up to the CRC, and sends it as STX/ETX packets to
    /// Channel, or to primaryChannel when Channel is null. Each part begins with a four-hex-digit
    /// length that counts characters, including the length field itself.
    /// </summary>
    private void ForwardToController(string frame, int frameLength)
    {
        string payload = frame.Substring(26, frameLength - 30);
        int partLength = Convert.ToInt32(payload.Substring(0, 4), 16);
        string packets = "";

        if (partLength == payload.Length)
        {
            if (Channel == null)
            {
                primaryChannel.ProcessBuffer("\x0002" + payload + "\x0003");
            }
            else
            {
                Channel.ProcessBuffer("\x0002" + payload + "\x0003");
            }
            return;
        }

        // Example: payload "0008abcd0006xy" has 14 characters and splits into "0008abcd" and
        // "0006xy", which go out in one ProcessBuffer call. Leftover text of four characters or
        // fewer is dropped.
        while (payload.Length > 4)
        {
            // A length of zero or less, or one longer than what remains, ends the method without
            // sending anything, including parts already collected.
            if (partLength <= 0 || partLength > payload.Length)
            {
                return;
            }

            packets = packets + "\x0002" + payload.Substring(0, partLength) + "\x0003";
            payload = payload.Substring(partLength);
            if (payload.Length > 4)
            {
                partLength = Convert.ToInt32(payload.Substring(0, 4), 16);
            }
        }

        if (Channel == null)
        {
            primaryChannel.ProcessBuffer(packets);
        }
        else
        {
            Channel.ProcessBuffer(packets);
        }
    }
}
