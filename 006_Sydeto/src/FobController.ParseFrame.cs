/*
 * Decodes a fixed-layout hex frame string into the controller's properties, reading each field
 * from a fixed character offset with base-16 conversion. ParseFrame holds all the logic, and the
 * get/set pairs below wrap private fields that it fills and later reads back, such as the version
 * in pendingCount and the serial, tag and data strings joined into Title. Longer frames supply
 * more fields: 60 characters are required, most types also need 64, and 74, 84, 96 and 104 add the
 * linked type, description, counts and timestamp.
 */
using System;
using Sydeto.P10if;

public partial class FobController : EventSourceBase, IDisposable
{
    /// <summary>
    /// Returns false for a missing or too-short frame; any non-hex character in a field makes
    /// Convert.ToInt32 throw FormatException instead.
    /// </summary>
    public bool ParseFrame(string frame)
    {
        eFobType linkedType = default(eFobType);
        new ValueErrorScope<string>();
        bool result = false;

        if (frame == null || frame.Length < 60)
        {
            return result;
        }

        SetVersion(Convert.ToInt32(frame.Substring(0, 4), 16));
        retryCount = Convert.ToInt32(frame.Substring(24, 4), 16);
        Port = Convert.ToInt32(frame.Substring(50, 2), 16);
        SetFlags(Convert.ToInt32(frame.Substring(54, 2), 16));
        SubStatusCode = Convert.ToInt32(frame.Substring(16, 8), 16);
        Kind = (eFobType)Convert.ToInt32(frame.Substring(4, 2), 16);
        SetSerial(frame.Substring(6, 2));

        if (frame.Length > 49)
        {
            Level = Convert.ToInt32(frame.Substring(44, 6), 16);
        }
        else
        {
            Level = -1;
        }
        // Six hex digits all set ("FFFFFF") parse to 16777215, which is treated as "no level" and
        // mapped to -1.
        if (Level == 16777215)
        {
            Level = -1;
        }

        if (frame.Length > 33)
        {
            SetTag(frame.Substring(32, 2));
        }
        else
        {
            SetTag("00");
        }

        if (frame.Length > 35)
        {
            Holder = (ExportStatus)Convert.ToInt32(frame.Substring(34, 2), 16);
        }
        else
        {
            Holder = ExportStatus.Status0;
        }
        Total = Convert.ToInt32(frame.Substring(36, 4), 16);

        if (frame.Length > 43)
        {
            SetData(frame.Substring(40, 4));
        }
        else
        {
            SetData("0000");
        }
        TimeoutMs = Convert.ToInt32(frame.Substring(56, 4), 16);

        // These five types carry no write count, so they are accepted at 60 characters. Other
        // types return false below 64 characters, after the fields above have already been
        // assigned.
        if (GetFobType() == eFobType.C5 || GetFobType() == eFobType.D5 || GetFobType() == eFobType.D5i
            || GetFobType() == eFobType.D5R || GetFobType() == eFobType.C5R)
        {
            WriteCount = 0;
        }
        else if (frame.Length < 64)
        {
            return result;
        }
        else
        {
            WriteCount = Convert.ToInt32(frame.Substring(60, 4), 16);
        }

        PortState = Convert.ToInt32(frame.Substring(8, 8), 16);
        // Joins serial (chars 6-7), tag (32-33) and data (40-43) into an eight-character title.
        Title = GetSerial() + GetTag() + GetData();

        if (frame.Length < 72)
        {
            Width = 0;
            Height = 0;
            Depth = 0;
        }
        else
        {
            Width = Convert.ToInt32(frame.Substring(64, 2), 16);
            // This field is stored in tenths, so "0003" gives a Height of 30.
            Height = Convert.ToInt32(frame.Substring(66, 4), 16) * 10;
            Depth = Convert.ToInt32(frame.Substring(70, 2), 16);
        }

        // The linked type at chars 72-73 is read only when there is no ParentSession. Every branch
        // assigns FobType, but only the types listed in the switch keep the current Parent.
        if (frame.Length < 74 || ParentSession != null)
        {
            FobType = eFobType.None;
            Parent = null;
        }
        else
        {
            linkedType = (eFobType)Convert.ToInt32(frame.Substring(72, 2), 16);
            if (linkedType == 0)
            {
                FobType = linkedType;
                Parent = null;
            }
            else
            {
                switch (linkedType)
                {
                    case eFobType.AdminFob:
                    case eFobType.KeyFob:
                    case eFobType.FobTester:
                    case eFobType.Core:
                    case eFobType.K5:
                    case eFobType.C5:
                    case eFobType.D5:
                    case eFobType.D5i:
                    case eFobType.D5R:
                    case eFobType.C5R:
                    case eFobType.C50R:
                    case eFobType.K55R:
                    case eFobType.L55S:
                        FobType = linkedType;
                        break;
                    default:
                        FobType = linkedType;
                        Parent = null;
                        break;
                }
            }
        }

        if (frame.Length >= 84)
        {
            Description = DecodeHex(frame.Substring(74, 10));
        }

        // Frames of 84 to 95 characters stop here as a success, leaving Model, timestamp and the
        // error and read counts as they were.
        if (frame.Length < 96)
        {
            result = true;
            return result;
        }

        // GetVersion2 returns the value SetVersion stored from the first four hex characters, so
        // "0139" (313) qualifies a C5R. Model reuses the raw chars 44-49 that were also parsed as
        // Level.
        if ((GetFobType() == eFobType.C5R && GetVersion2() >= 313)
            || (GetFobType() == eFobType.D5R && GetVersion2() >= 315))
        {
            Model = frame.Substring(44, 6);
        }
        else
        {
            Model = "";
        }

        if (GetFobType() == eFobType.D5 || GetFobType() == eFobType.D5i || GetFobType() == eFobType.C5
            || GetFobType() == eFobType.C5R || GetFobType() == eFobType.D5R)
        {
            if (frame.Length >= 104)
            {
                SetTimestamp(EventSourceBase.HexToDateTime(frame.Substring(96, 8)));
            }
        }

        // For Core, C50R and L55S, chars 92-95 are read both as ErrorCount and as raw
        // two-character FirmwareVersion and SerialNumber strings, and ReadCount stays 0. Other
        // types take ReadCount from chars 88-91.
        ErrorCount = Convert.ToInt32(frame.Substring(92, 4), 16);
        ReadCount = 0;

        if (GetFobType() == eFobType.Core || GetFobType() == eFobType.C50R || GetFobType() == eFobType.L55S)
        {
            FirmwareVersion = frame.Substring(92, 2);
            SerialNumber = frame.Substring(94, 2);
        }
        else
        {
            ReadCount = Convert.ToInt32(frame.Substring(88, 4), 16);
        }

        result = true;
        return result;
    }

    public DateTime GetTimestamp()
    {
        return lastActivity;
    }

    public void SetTimestamp(DateTime value)
    {
        lastActivity = value;
    }

    /// <summary>
    /// Reads the same pendingCount field that SetVersion writes, despite the differing names.
    /// </summary>
    public int GetVersion2()
    {
        return pendingCount;
    }

    public void SetVersion(int value)
    {
        pendingCount = value;
    }

    public string GetLabel()
    {
        return label2;
    }

    public void SetLabel(string value)
    {
        label2 = value;
    }

    public string GetSerial()
    {
        return label3;
    }

    public void SetSerial(string value)
    {
        label3 = value;
    }

    public int GetFlags()
    {
        return flags;
    }

    public void SetFlags(int value)
    {
        flags = value;
    }

    public string GetData()
    {
        return data;
    }

    public void SetData(string value)
    {
        data = value;
    }

    public string GetTag()
    {
        return feedName;
    }

    public void SetTag(string value)
    {
        feedName = value;
    }

    public eFobType GetFobType()
    {
        return fobType;
    }
}
