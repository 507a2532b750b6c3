/*
 * Turns a fixed-width hexadecimal record string into the fields kept by RecordBase, plus its own
 * enabled, active, level and priority values. The constructor passes the string to SetLabel.
 * SetLabel trims an optional prefix, reads each field from a fixed offset, and then derives
 * boolean flags from the attribute and status bytes. Newer software versions unlock more status
 * bits.
 */
using System;

public class Record84 : RecordBase {
    private bool enabled;
    private bool active;
    private int level;
    private int priority;
    [NonSerialized]
    internal string title;
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsEnabled() {
        return enabled;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void SetEnabled(bool value) {
        enabled = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsActive() {
        return active;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void SetActive(bool value) {
        active = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public int Level() {
        return level;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void SetLevel(int value) {
        level = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public int Priority() {
        return priority;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void SetPriority(int value) {
        priority = value;
    }
    public Record84(string data) {
        this.SetLabel(data);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override PortBase.PortKind GetKind() {
        return PortBase.PortKind.Value5;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetLabel(string data) {
        int headerValue1 = 0;
        int headerValue2 = 0;
        int headerValue3 = 0;
        bool headerFlag1 = false;
        bool headerFlag2 = false;
        SetValue(0);
        // An 84- or 88-character input loses its first 16 characters and becomes 68 or 72. If the
        // length is then anything other than 68 or 72, only the value is reset to 0 and nothing
        // else is written.
        if (data.Length == 84 || data.Length == 88)
            data = data.Substring(16);
        if (data.Length != 68 && data.Length != 72)
            return;
        SetValue(Convert.ToInt32(data.Substring(2, 6), 16));
        SetReference(data.Substring(8, 8));
        // The header is decoded from the first four characters of the reference without any
        // software-version check.
        HexCodec.ParseHeader(data.Substring(8, 4), ref headerFlag1, ref headerValue1, ref headerFlag2, ref headerValue2, ref headerValue3);
        SetHasM1(headerFlag1);
        SetHasM2(headerFlag2);
        SetM1Value(headerValue1);
        SetM2Value(headerValue2);
        SetHeaderType(headerValue3);
        SetHeaderText("");
        base.SetTypeChar(Convert.ToChar(Convert.ToInt16(data.Substring(12, 2), 16)));
        SetAttributes(Convert.ToInt32(data.Substring(14, 2), 16));
        // Level is a six-character field at offset 16, so it can reach 16777215.
        SetLevel(Convert.ToInt32(data.Substring(16, 6), 16));
        SetPcbRevision(Convert.ToInt32(data.Substring(26, 2), 16));
        SetSoftwareVersion(Convert.ToInt32(data.Substring(28, 2), 16));
        SetExtraValue(Convert.ToInt32(data.Substring(30, 2), 16));
        SetStateCode(Convert.ToInt32(data.Substring(32, 2), 16));
        SetDataVersionHard(Convert.ToInt32(data.Substring(34, 2), 16));
        SetTaskId(Convert.ToInt32(data.Substring(36, 6), 16));
        SetUseCount(Convert.ToInt32(data.Substring(42, 4), 16));
        SetRetryCount(Convert.ToInt32(data.Substring(46, 6), 16));
        SetEventCount(Convert.ToInt32(data.Substring(52, 4), 16));
        SetStatusFlags(Convert.ToInt32(data.Substring(56, 2), 16));
        // Only the 72-character form carries a priority byte at offset 58. The 68-character form
        // stores -1 instead.
        if (data.Length == 72)
            SetPriority(Convert.ToInt32(data.Substring(58, 2), 16));
        else
            SetPriority(-1);
        base.SetMode((RecordBase.ConfigMode)(GetAttributes() & 2));
        SetHasClock((GetAttributes() & 4) == 4);
        SetDeleted((GetAttributes() & 8) == 8);
        SetBlocked((GetAttributes() & 16) == 16);
        SetExtendedAttributes((GetAttributes() & 32) == 32);
        SetChanged((GetAttributes() & 128) == 128);
        // A status byte of 255 clears Available and skips the mode override, but the version-gated
        // flags below are still read. For example, status 49 (0x31) with mode 0 sets mode to 1,
        // StatusBit2 false and Available false. At version 87 or later it also sets both Enabled
        // and Active true.
        if (GetStatusFlags() == 255) {
            SetAvailable(false);
            SetStatusBit2((GetStatusFlags() & 4) == 4);
        } else {
            if (GetMode() == 0)
                base.SetMode((RecordBase.ConfigMode)(GetStatusFlags() & 1));
            SetStatusBit2((GetStatusFlags() & 4) == 4);
            SetAvailable((GetStatusFlags() & 8) == 8);
        }
        // Below version 85 (or 87 for Active), these setters are not called, so the fields keep
        // their earlier values.
        if (GetSoftwareVersion() >= 85)
            SetEnabled((GetStatusFlags() & 16) == 16);
        if (GetSoftwareVersion() >= 87)
            SetActive((GetStatusFlags() & 32) == 32);
        // Before version 94, attribute bit 32 feeds both bit-6 flags and logging stays enabled.
        if (GetSoftwareVersion() >= 94) {
            SetAttributeBit6((GetAttributes() & 64) == 64);
            SetStatusBit6((GetStatusFlags() & 64) == 64);
            SetLoggingEnabled(!((GetStatusFlags() & 128) == 128));
        } else {
            SetAttributeBit6((GetAttributes() & 32) == 32);
            SetStatusBit6((GetAttributes() & 32) == 32);
            SetLoggingEnabled(true);
        }
    }
}
