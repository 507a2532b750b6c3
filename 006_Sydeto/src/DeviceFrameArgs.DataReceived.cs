using System;

using System.Timers;
using System.IO.Ports;
using System.Net.Sockets;

public partial class DeviceFrameArgs : EventArgs
{
    private void OnSerialDataReceived(object sender, SerialDataReceivedEventArgs e)
    {
        bool flag = false;
        try
        {
            // The whole pass runs under this lock, so overlapping events handled here cannot
            // interleave their edits of receiveBuffer.
            lock (outputQueue)
            {
                if (serialPort.BytesToRead <= 0)
                {
                    return;
                }
                if (isClosed)
                {
                    Pause(100);
                }
                receiveBuffer += serialPort.ReadExisting();

                // Each removal loop restarts at 0 after a deletion, so every occurrence is
                // removed; the loop ends once IndexOf returns -1.
                int num = 0;
                while (num > -1)
                {
                    num = receiveBuffer.IndexOf('\n', num);
                    if (num > -1)
                    {
                        receiveBuffer = receiveBuffer.Remove(num, 1);
                        num = 0;
                    }
                }

                num = 0;
                while (num > -1)
                {
                    num = receiveBuffer.IndexOf('\r', num);
                    if (num > -1)
                    {
                        receiveBuffer = receiveBuffer.Remove(num, 1);
                        num = 0;
                    }
                }

                num = 0;
                while (num > -1)
                {
                    num = receiveBuffer.IndexOf('\u0011', num);
                    if (num > -1)
                    {
                        receiveBuffer = receiveBuffer.Remove(num, 1);
                        num = 0;
                    }
                }

                num = 0;
                while (num > -1)
                {
                    num = receiveBuffer.IndexOf('\u0013', num);
                    if (num > -1)
                    {
                        receiveBuffer = receiveBuffer.Remove(num, 1);
                        num = 0;
                    }
                }

                num = 0;
                while (num > -1)
                {
                    num = receiveBuffer.IndexOf('\u0001', num);
                    if (num > -1)
                    {
                        receiveBuffer = receiveBuffer.Remove(num, 1);
                        num = 0;
                        if (serialPort.IsOpen)
                        {
                            serialPort.Write(delimiters, 0, 1);
                        }
                    }
                }

                flag = true;
                while (flag)
                {
                    if (receiveBuffer.Length > 0 && receiveBuffer[0] == '\u0006')
                    {
                        ParseFrame(receiveBuffer.Substring(0, 1));
                        receiveBuffer = receiveBuffer.Substring(1);
                        continue;
                    }

                    if (isClosed)
                    {
                        // In the closed state, the buffer is accepted only if it is exactly 25
                        // characters long and starts with 'B'. Anything else, including a reply
                        // still arriving in pieces, is discarded.
                        if (receiveBuffer[0] != 'B' || receiveBuffer.Length != 25)
                        {
                            receiveBuffer = "";
                            num = -1;
                        }
                        else
                        {
                            num = 0;
                        }
                    }
                    else if (cancelRequested)
                    {
                        num = receiveBuffer.IndexOf('(');
                    }
                    else
                    {
                        num = receiveBuffer.IndexOf('\u0002');
                    }

                    if (num <= -1)
                    {
                        flag = false;
                        continue;
                    }

                    int start;
                    int end;
                    if (isClosed)
                    {
                        if (receiveBuffer[0] != 'B' || receiveBuffer.Length != 25)
                        {
                            receiveBuffer = "";
                            start = -1;
                            end = -1;
                        }
                        else
                        {
                            // With num 0 and end 9, ParseFrame gets characters 1 to 8 and the
                            // buffer keeps the last 15. The next pass clears those 15 because the
                            // length is no longer 25.
                            start = -1;
                            end = 9;
                        }
                    }
                    else if (cancelRequested)
                    {
                        start = receiveBuffer.IndexOf('(', num + 1);
                        end = receiveBuffer.IndexOf(')', num);
                    }
                    else
                    {
                        // start is the next opener after the one at num, and end is the first
                        // closer at or after num.
                        start = receiveBuffer.IndexOf('\u0002', num + 1);
                        end = receiveBuffer.IndexOf('\u0003', num);
                    }

                    // No closer yet, so the partial frame is kept for the next event.
                    if (end == -1)
                    {
                        flag = false;
                    }
                    else if (start == -1 || start >= end)
                    {
                        ParseFrame(receiveBuffer.Substring(num + 1, end - num - 1));
                        receiveBuffer = receiveBuffer.Substring(end + 1);
                    }
                    else
                    {
                        // A second opener before the closer means the earlier frame never ended.
                        // It is dropped up to the newer opener, and the loop retries from there.
                        receiveBuffer = receiveBuffer.Substring(start);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception ends the handler silently, leaving receiveBuffer as it was at that
            // moment.
            ex.ToString();
        }
    }
}
