using System;
using System.Collections;
using System.Threading;
using Sydeto.P10if;

public class ProtocolSession
{
    public delegate void ErrorCallback(DeviceFrameArgs sender, MessageEventArgs e);

    public DeviceFrameArgs Link;

    public bool IsActive = false;

    internal const int StateOn = 1;

    internal const int StateOff = 0;

    private ErrorCallback errorHandlers;

    public string Status = "";

    public ArrayList DaylightChanges = new ArrayList();

    private string daylightData = "";

    public string Payload = "";

    public string Sequence = "0000000000";

    public ProtocolSession()
    {
    }

    /// <summary>
    /// Lock-free add: the compare-exchange retries when another thread replaced the handler list
    /// between the read and the swap.
    /// </summary>
    public void AddErrorHandler(ErrorCallback handler)
    {
        ErrorCallback current = errorHandlers;
        ErrorCallback previous;
        do
        {
            previous = current;
            ErrorCallback combined = (ErrorCallback)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref errorHandlers, combined, previous);
        }
        while ((object)current != (object)previous);
    }

    public void RemoveErrorHandler(ErrorCallback handler)
    {
        ErrorCallback current = errorHandlers;
        ErrorCallback previous;
        do
        {
            previous = current;
            ErrorCallback remaining = (ErrorCallback)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref errorHandlers, remaining, previous);
        }
        while ((object)current != (object)previous);
    }

    public void SetStatus(string status, string sequence)
    {
        // Payload keeps the previous status, so an exchange runs only when the status actually
        // changes.
        Payload = Status;
        if (Status != "")
        {
            // With the same status and the same first sequence byte, the stored data is kept and
            // nothing is sent.
            if (status != "" && status == Status && sequence.Substring(0, 2) == Sequence.Substring(0, 2))
            {
                IsActive = false;
                return;
            }
            IsActive = false;
            Status = "";
            Sequence = "0000000000";
        }
        if (status == "")
        {
            IsActive = false;
            return;
        }
        Status = status;
        Sequence = sequence;
        IsActive = true;
        if (Payload != Status)
        {
            RunExchange(null);
        }
    }

    public ValueErrorScope<string> BuildFrame(byte[] header, string data)
    {
        byte[] crc = new byte[2];
        // Length counts the hex characters between STX and ETX: 4+2+10+4 plus data, so empty data
        // gives 0014.
        string frame = Convert.ToString(data.Length + 20, 16).PadLeft(4, '0').Substring(0, 4).ToLower() + "03";
        for (int index = 0; index < 5; index++)
        {
            frame += Convert.ToString(header[index], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        }
        frame += data;
        // The CRC covers the text before STX is prepended, and crc[1] is written before crc[0].
        HexCodec.WriteInt64((long)Crc16.ComputeCrc16(HexCodec.GetUtf8Bytes(frame)), crc, 0, 2);
        frame += Convert.ToString(crc[1], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        frame += Convert.ToString(crc[0], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        frame += "\u0003";
        frame = "\u0002" + frame;
        return Link.SendCommand(frame, 1);
    }

    public long ReadTimestamp(byte[] data)
    {
        // Bytes 1..4 hold whole seconds, and WriteTimestamp drops milliseconds, so 1500 ms reads
        // back as 1000.
        return HexCodec.ReadInt64BigEndian(data, 1, 4) * 1000L;
    }

    public bool ReadFlag(byte[] data)
    {
        return BitFlags.GetBit(3, 0, data) == 1;
    }

    public void WriteTimestamp(long value, byte[] data)
    {
        HexCodec.WriteInt64(value / 1000L, data, 1, 4);
    }

    public void WriteFlag(bool flag, byte[] data)
    {
        BitFlags.SetBit(flag ? 1 : 0, 3, 0, data);
        BitFlags.SetBit(flag ? 1 : 0, 2, 0, data);
    }

    public ValueErrorScope<string> RunExchange(DateTime? time = null)
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        byte[] stamp = new byte[4];
        if (Link.GetTimeout() > 52)
        {
            daylightData = GetDaylightData();
        }
        try
        {
            DateTime epoch = new DateTime(2007, 1, 1);
            byte[] header = HexCodec.HexToBytes(Sequence);
            DateTime now = time.HasValue ? time.Value : DateTime.UtcNow;
            // This is milliseconds since the epoch above. A time passed in by the caller is not
            // converted to UTC.
            long elapsed = Convert.ToInt64((now.Ticks - epoch.Ticks) / 10000L);
            WriteTimestamp(elapsed, header);
            WriteFlag(true, header);
            Array.Copy(header, 1, stamp, 0, 4);
            if (result.HasError())
            {
                return result;
            }
            // The top bit of the first header byte mirrors Link.GetEnabled, and it later decides
            // whether a packet is recorded.
            if (Link.GetEnabled())
            {
                header[0] = (byte)(header[0] | 128);
            }
            else
            {
                header[0] = (byte)(header[0] & 127);
            }
            result = BuildFrame(header, daylightData);
            // Error 338 is retried, for at most three sends in total.
            if (result.HasError() && result.Error.Code == 338)
            {
                result = BuildFrame(header, daylightData);
                if (result.HasError() && result.Error.Code == 338)
                {
                    result = BuildFrame(header, daylightData);
                }
            }
            if (result.HasError())
            {
                return result;
            }
            if ((header[0] & 128) == 128)
            {
                // All three values must be present to record the packet. Otherwise the error
                // handlers are told that pairing data is missing.
                if (Link.Writer.PrimaryValue != "" && Link.Monitor.SecondaryValue != "" && Status != "")
                {
                    Link.Packets.Initialize(HexCodec.ParseHex(Link.Writer.PrimaryValue), HexCodec.ParseHex(Link.Monitor.SecondaryValue), HexCodec.ParseHex(Status), stamp);
                }
                else if (errorHandlers != null)
                {
                    errorHandlers.Invoke(Link, new MessageEventArgs("Idea Init Error", Status, StatusCode.Unknown));
                }
            }
        }
        catch (Exception ex)
        {
            result.Error.ReportException(ex);
        }
        return result;
    }

    private string GetDaylightData()
    {
        return daylightData;
    }

    public DefaultErrorScope BuildDaylightData(ArrayList changes)
    {
        DateTime epoch = new DateTime(2007, 1, 1);
        int count = changes.Count;
        // At most four changes are encoded, each as start and end seconds since the epoch, in 8
        // hex digits apiece.
        if (count > 4)
        {
            count = 4;
        }
        daylightData = "";
        int index;
        for (index = 0; index < count; index++)
        {
            TimeSpan start = ((ciDaylightChange)changes[index]).StartTimeUTC - epoch;
            int startSeconds = (int)(start.Ticks / 10000000L);
            TimeSpan end = ((ciDaylightChange)changes[index]).EndTimeUTC - epoch;
            int endSeconds = (int)(end.Ticks / 10000000L);
            daylightData += Convert.ToString(startSeconds, 16).PadLeft(8, '0').Substring(0, 8).ToLower();
            daylightData += Convert.ToString(endSeconds, 16).PadLeft(8, '0').Substring(0, 8).ToLower();
        }
        // Padding keeps a non-empty list at 64 characters. An empty list leaves the data empty.
        if (index > 0)
        {
            for (; index < 4; index++)
            {
                daylightData += "ffffffff";
                daylightData += "ffffffff";
            }
        }
        if (Link.IsConnected)
        {
            RunExchange(null);
        }
        return new DefaultErrorScope();
    }
}
