/*
 * Checks hex-encoded device packets against the CRC-16 values stored inside them, and sends
 * commands over the serial link. DecodeCode and VerifyPacketCrc parse a hex string into bytes and
 * compute Crc16.ComputeCrc16 over a byte range. They then compare the result with the two bytes
 * that follow the range. Failures are reported through the returned ValueErrorScope instead of
 * being thrown. ReadWithRetry serializes sends on the shared syncHandle lock, passes the command
 * to SendPacket and stores its status in lastStatusCode.
 */
using System;
using System.Threading;


public partial class SerialLink : EventSourceBase, IDisposable
{
    public ValueErrorScope<string> DecodeCode(string code)
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>();

        byte[] packet = null;
        byte[] crc = new byte[2];
        try
        {
            // Codes of 80, 84, 88, 108 or 112 characters first lose a 16-character prefix, so 108
            // becomes 92 and takes the 22/16 layout below.
            switch (code.Length)
            {
                case 80:
                case 84:
                case 88:
                case 108:
                case 112:
                    code = code.Substring(16);
                    break;
            }

            int firstLength;
            int secondLength;
            // Each remaining length picks a layout of firstLength CRC-covered bytes, two CRC
            // bytes, secondLength bytes, then two more CRC bytes; for 64 characters (32 bytes)
            // that is 7+2+17+2, which uses 28 bytes.
            switch (code.Length)
            {
                case 64:
                    firstLength = 7;
                    secondLength = 17;
                    break;
                case 92:
                    firstLength = 22;
                    secondLength = 16;
                    break;
                case 96:
                    firstLength = 22;
                    secondLength = 18;
                    break;
                case 68:
                    firstLength = 11;
                    secondLength = 16;
                    break;
                case 72:
                    firstLength = 11;
                    secondLength = 18;
                    break;
                default:
                    result.Error.Report(313, DeviceFrameArgs.GetErrorMessage(313));
                    return result;
            }

            // result.Value keeps the lower-cased code even when a CRC check then fails, so callers
            // get the string along with the error.
            packet = HexCodec.ParseHex(result.Value = code.ToLower());
            HexCodec.WriteInt64(Crc16.ComputeCrc16(packet, 0, firstLength), crc, 0, 2);
            // The stored bytes are compared in swapped order: packet[firstLength] against crc[1]
            // and the following byte against crc[0].
            if (packet[firstLength] != crc[1] || packet[firstLength + 1] != crc[0])
            {
                result.Error.Report(331, "Incorrect first CRC");
                return result;
            }

            // The second block starts right after the first block's two CRC bytes.
            int secondStart = firstLength + 2;
            HexCodec.WriteInt64(Crc16.ComputeCrc16(packet, secondStart, secondLength), crc, 0, 2);
            if (packet[secondStart + secondLength] != crc[1] || packet[secondStart + secondLength + 1] != crc[0])
                result.Error.Report(332, "Incorrect second CRC");
        }
        catch (Exception ex)
        {
            // A null code throws at code.Length and is reported here, as is any exception from
            // parsing.
            result.Error.ReportException(ex);
        }

        return result;
    }

    public ValueErrorScope<string> VerifyPacketCrc(string packet)
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>();

        byte[] bytes = null;
        byte[] crc = new byte[2];
        string value = null;
        try
        {
            // A closed port reports 313; an open port with a packet of 60 characters or fewer
            // reports nothing and leaves Value null.
            if (!IsPortOpen())
            {
                result.Error.Report(313, DeviceFrameArgs.GetErrorMessage(313));
            }
            else if (packet.Length > 60)
            {
                result.Value = packet;
                bytes = HexCodec.ParseHex(result.Value);
                // The CRC covers every byte except the last two, which hold the stored CRC.
                HexCodec.WriteInt64(Crc16.ComputeCrc16(bytes, 0, bytes.Length - 2), crc, 0, 2);
                if (bytes[bytes.Length - 2] != crc[1] || bytes[bytes.Length - 1] != crc[0])
                {
                    result.Error.Report(314, string.Format("Virhe Lokipaketin CRC:ssä, paketissa {0}{1}, itse laskin {2}{3}", Convert.ToString(bytes[bytes.Length - 2], 16), Convert.ToString(bytes[bytes.Length - 1], 16), Convert.ToString(crc[1], 16), Convert.ToString(crc[0], 16)));
                }
                else
                {
                    // When the hex length leaves remainder 4 modulo 16, eight F characters are
                    // inserted after the first 48, so a 68-character packet becomes 76.
                    if (result.Value.Length % 16 == 4)
                        value = result.Value.Substring(0, 48) + "FFFFFFFF" + result.Value.Substring(48, result.Value.Length - 48);
                    else
                        value = result.Value;
                    result.Value = value;
                }
            }
        }
        catch (Exception ex)
        {
            result.Error.ReportException(ex);
        }

        return result;
    }

    public ValueErrorScope<string> ReadWithRetry(string command, string lockId, int timeout)
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>();

        // Calls sharing syncHandle run one at a time, including the sleeps, so each call holds the
        // lock for at least four seconds.
        DisposableResource sync = syncHandle;
        lock (sync)
        {
            if (logSink != null)
            {
                // Only commands starting with 2f or 1e are logged, and the lock number is the
                // first six hex characters of lockId, so 00002a logs 42.
                string commandType = command.Substring(0, 2);
                if (commandType == "2f" || commandType == "1e")
                {
                    switch (command.Substring(0, 2))
                    {
                        case "2f":
                            logSink(string.Format("{0} Lukolle {1}", "Ohjelmointi", Convert.ToInt32(lockId.Substring(0, 6), 16)));
                            break;
                        default:
                            logSink(string.Format("{0} Lukolle {1}", "Lokinhaku", Convert.ToInt32(lockId.Substring(0, 6), 16)));
                            break;
                    }
                }
            }

            Thread.Sleep(1000);
            result = SendPacket(command, lockId, timeout, false);
            lastStatusCode = result.Error.Code;
            int attempt = 0;
            while (attempt < 60)
            {
                // Each of the 60 passes sleeps one second when the status is 0xE2, so that status
                // adds up to a minute.
                if (lastStatusCode == 0xE2)
                    Thread.Sleep(1000);
                attempt++;
            }

            result.Error.Report(lastStatusCode, GetErrorMessage(lastStatusCode));
            Thread.Sleep(3000);
        }

        return result;
    }

    public ValueErrorScope<string> ReadUnsupported(string command, ref int timeout)
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>();

        // Always fails with code -1, and timeout is never changed.
        result.Error.Report(-1, "Not supported");

        return result;
    }
}
