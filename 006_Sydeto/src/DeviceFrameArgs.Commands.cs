/*
 * Builds and sends the device's text command frames over the serial link, one public method per
 * command. Each method assembles a lowercase hex payload and appends a CRC16 computed over that
 * payload's UTF-8 bytes, high byte first. It then wraps the frame in STX/ETX, or in parentheses
 * when cancelRequested is set, and hands it to SendCommand or ReadResponse with the expected reply
 * length. Connect is the handshake; it sets isDone and IsEnabled, which the shared partial class
 * holds alongside flushOnWrite and the cancel, abort and closed flags.
 */
using System;
using System.IO;

public partial class DeviceFrameArgs : System.EventArgs
{
    public ValueErrorScope<string> ReadUid()
    {
        // Fixed payload, so the appended CRC is the same on every call.
        string command = "000C4000";
        int expectedLength = 1;
        byte[] crc = new byte[2];
        // The CRC covers the exact text sent, so lowercasing must happen before it is computed;
        // changing case afterwards would make the checksum mismatch.
        command = command.ToLower();
        // The CRC value is split into two bytes; crc[1] is emitted first, then crc[0], each as two
        // lowercase hex digits.
        HexCodec.WriteInt64(Crc16.ComputeCrc16(HexCodec.GetUtf8Bytes(command)), crc, 0, 2);
        command += Convert.ToString(crc[1], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        command += Convert.ToString(crc[0], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        command += "\u0003";
        // STX is prepended and ETX appended outside the CRC, so the checksum covers only the
        // payload.
        command = "\u0002" + command;
        // flushOnWrite is raised only for the duration of this one send and cleared right after,
        // so later commands run with it off.
        flushOnWrite = true;
        ValueErrorScope<string> result = SendCommand(command, expectedLength);
        flushOnWrite = false;
        return result;
    }

    public ValueErrorScope<string> ReadTagData()
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        string command = "000A20";
        int expectedLength = 1;
        byte[] crc = new byte[2];
        command = command.ToLower();
        HexCodec.WriteInt64(Crc16.ComputeCrc16(HexCodec.GetUtf8Bytes(command)), crc, 0, 2);
        command += Convert.ToString(crc[1], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        command += Convert.ToString(crc[0], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        command += "\u0003";
        command = "\u0002" + command;
        // First tries ReadResponse with a 200 wait; only if that reports an error is the same
        // frame sent again through SendCommand.
        result = ReadResponse(command, expectedLength, 200);
        if (result.HasError())
        {
            result = SendCommand(command, expectedLength);
        }
        return result;
    }

    public ValueErrorScope<string> SendAddressCommand(long address, bool enable)
    {
        string command = "00122E";
        int expectedLength = 1;
        byte[] crc = new byte[2];
        command = command.ToLower();
        // Address is written as six hex digits; a value needing more than six keeps only its first
        // six, e.g. 0x1234567 gives "123456".
        command += Convert.ToString(address, 16).PadLeft(6, '0').Substring(0, 6).ToLower();
        command += enable ? "01" : "00";
        HexCodec.WriteInt64(Crc16.ComputeCrc16(HexCodec.GetUtf8Bytes(command)), crc, 0, 2);
        command += Convert.ToString(crc[1], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        command += Convert.ToString(crc[0], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        // Under cancelRequested the frame is wrapped in "(" and ")" instead of STX/ETX; the CRC is
        // unchanged either way.
        if (cancelRequested)
        {
            command += ")";
            command = "(" + command;
        }
        else
        {
            command += "\u0003";
            command = "\u0002" + command;
        }
        return SendCommand(command, expectedLength);
    }

    public ValueErrorScope<string> SendKeyedCommand(string key, string data)
    {
        string command = "00203C";
        int expectedLength = 61;
        byte[] crc = new byte[2];
        // key and data are concatenated raw and lowercased with the header, so both must already
        // be hex text for the CRC to match what the device checks.
        command = command + key + data;
        command = command.ToLower();
        HexCodec.WriteInt64(Crc16.ComputeCrc16(HexCodec.GetUtf8Bytes(command)), crc, 0, 2);
        command += Convert.ToString(crc[1], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        command += Convert.ToString(crc[0], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        command += "\u0003";
        command = "\u0002" + command;
        return SendCommand(command, expectedLength);
    }

    public ValueErrorScope<string> SendBlockCommand(int block, bool alternate)
    {
        string command = "00163F";
        int expectedLength = 1;
        byte[] crc = new byte[2];
        if (alternate)
        {
            command += "02";
        }
        else
        {
            command += "03";
        }
        // Block index is doubled and written as two hex digits, e.g. block 5 gives 10, sent as
        // "0a"; results above 0xff keep only the first two digits.
        command += Convert.ToString(block * 2, 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        command += "00000000";
        command = command.ToLower();
        HexCodec.WriteInt64(Crc16.ComputeCrc16(HexCodec.GetUtf8Bytes(command)), crc, 0, 2);
        command += Convert.ToString(crc[1], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        command += Convert.ToString(crc[0], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        command += "\u0003";
        command = "\u0002" + command;
        return SendCommand(command, expectedLength);
    }

    public ValueErrorScope<string> WriteDataBlock(string data)
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        // Length field is data.Length plus 10 as four hex digits, e.g. 32 data characters give 42,
        // written "002a", followed by the command byte.
        string command = Convert.ToString(data.Length + 10, 16).PadLeft(4, '0').Substring(0, 4).ToLower() + "12";
        int expectedLength = 1;
        byte[] crc = new byte[2];
        command += data;
        command = command.ToLower();
        HexCodec.WriteInt64(Crc16.ComputeCrc16(HexCodec.GetUtf8Bytes(command)), crc, 0, 2);
        command += Convert.ToString(crc[1], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        command += Convert.ToString(crc[0], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        if (cancelRequested)
        {
            command += ")";
            command = "(" + command;
        }
        else
        {
            command += "\u0003";
            command = "\u0002" + command;
        }
        // Timeout selects the path: from 8 to 14 one ReadResponse with 1000; at 7 or below
        // ReadResponse with 1500; at 15 or more SendCommand.
        if (GetTimeout() < 15)
        {
            if (GetTimeout() > 7)
            {
                return ReadResponse(command, expectedLength, 1000);
            }
            result = ReadResponse(command, expectedLength, 1500);
            // On the 1500 path an error with code 211 has its code reset to 0 before returning.
            if (result.HasError() && result.Error.Code == 211)
            {
                result.Error.Code = 0;
            }
            return result;
        }
        // Loop body runs once; it returns immediately unless the error code is 338, and in that
        // case falls through to return the same result.
        for (int attempt = 0; attempt < 1; attempt++)
        {
            result = SendCommand(command, expectedLength);
            if (!result.HasError() || result.Error.Code != 338)
            {
                return result;
            }
        }
        return result;
    }

    public ValueErrorScope<string> ReadDataBlock(string data)
    {
        ValueErrorScope<string> result = new ValueErrorScope<string>();
        // Same layout as WriteDataBlock, with command byte "49" in place of "12"; the timeout
        // branching and the 211 and 338 handling match it.
        string command = Convert.ToString(data.Length + 10, 16).PadLeft(4, '0').Substring(0, 4).ToLower() + "49";
        int expectedLength = 1;
        byte[] crc = new byte[2];
        command += data;
        command = command.ToLower();
        HexCodec.WriteInt64(Crc16.ComputeCrc16(HexCodec.GetUtf8Bytes(command)), crc, 0, 2);
        command += Convert.ToString(crc[1], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        command += Convert.ToString(crc[0], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        if (cancelRequested)
        {
            command += ")";
            command = "(" + command;
        }
        else
        {
            command += "\u0003";
            command = "\u0002" + command;
        }
        if (GetTimeout() < 15)
        {
            if (GetTimeout() > 7)
            {
                return ReadResponse(command, expectedLength, 1000);
            }
            result = ReadResponse(command, expectedLength, 1500);
            if (result.HasError() && result.Error.Code == 211)
            {
                result.Error.Code = 0;
            }
            return result;
        }
        for (int attempt = 0; attempt < 1; attempt++)
        {
            result = SendCommand(command, expectedLength);
            if (!result.HasError() || result.Error.Code != 338)
            {
                return result;
            }
        }
        return result;
    }

    public ValueErrorScope<string> SendLockCommand(string key, string data)
    {
        // Header, key and data are joined before lowercasing; the reply is expected to be 21 long.
        string command = "003814" + key + data;
        int expectedLength = 21;
        byte[] crc = new byte[2];
        command = command.ToLower();
        HexCodec.WriteInt64(Crc16.ComputeCrc16(HexCodec.GetUtf8Bytes(command)), crc, 0, 2);
        command += Convert.ToString(crc[1], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        command += Convert.ToString(crc[0], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        command += "\u0003";
        command = "\u0002" + command;
        return SendCommand(command, expectedLength);
    }

    public ValueErrorScope<bool> Connect()
    {
        ValueErrorScope<bool> result = new ValueErrorScope<bool>();
        ValueErrorScope<string> response;
        string command = "";
        try
        {
            // With no open port and no boundOptions, no frame is sent: IsEnabled is cleared and
            // false is returned without an error.
            if (!serialPort.IsOpen && boundOptions == null)
            {
                IsEnabled = false;
                result.Value = false;
                return result;
            }
            if (cancelRequested)
            {
                // Handshake frame is a fixed string with its checksum already included, in
                // parenthesis framing here and STX/ETX in the else branch.
                command = "(000a07fc4e)";
            }
            else if (abortRequested || isClosed)
            {
                result.Value = true;
                isDone = true;
                IsEnabled = true;
                return result;
            }
            else
            {
                command = "\u0002000a07fc4e\u0003";
            }
            // Waits 300 before the handshake, then allows 280 for the reply; only a clean reply
            // sets isDone.
            Pause(300);
            response = ReadResponse(command, 1, 280);
            if (response.HasError())
            {
                result.Error.Report(response.Error.Code, response.Error.Message);
            }
            else
            {
                result.Value = true;
                isDone = true;
            }
        }
        catch (IOException ex)
        {
            // IOException and AdapterException are both reported as code -1 with the exception
            // text; other exceptions propagate.
            command = ex.ToString();
            result.Error.Report(-1, command);
        }
        catch (AdapterException ex)
        {
            command = ex.ToString();
            result.Error.Report(-1, command);
        }
        return result;
    }

    public ValueErrorScope<string> SendLaserMessage(int code, int line, string text, int size, string message)
    {
        byte[] crc = new byte[2];
        // Expected reply length is taken from code before the remapping below, so 142 or 143 still
        // expect 142 or 143 while the frame carries 137.
        int expectedLength = code;
        string encoded = "";
        // A message of exactly five characters is hex-encoded per character, e.g. 'A' becomes
        // "41"; any other length is inserted as given.
        if (message.Length != 5)
        {
            encoded = message;
        }
        else
        {
            for (int i = 0; i < message.Length; i++)
            {
                // Convert.ToByte on a char throws OverflowException for characters above 255.
                byte value = Convert.ToByte(message[i]);
                encoded = encoded + value.ToString("X2");
            }
        }
        if (code == 142)
        {
            code = 137;
        }
        if (code == 143)
        {
            code = 137;
        }
        // line, code and size use "X2", so values above 255 produce more than two digits; the
        // result is lowercased before the CRC.
        string command = "0024" + code.ToString("X2") + "4C41534552" + line.ToString("X2") + size.ToString("X2") + encoded + text;
        command = command.ToLower();
        HexCodec.WriteInt64(Crc16.ComputeCrc16(HexCodec.GetUtf8Bytes(command)), crc, 0, 2);
        command += Convert.ToString(crc[1], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        command += Convert.ToString(crc[0], 16).PadLeft(2, '0').Substring(0, 2).ToLower();
        // Framed with parentheses whatever cancelRequested is, and sent through ReadResponse with
        // a 2000 wait.
        command += ")";
        command = "(" + command;
        return ReadResponse(command, expectedLength, 2000);
    }
}
