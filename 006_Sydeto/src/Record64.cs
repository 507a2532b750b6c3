using System;

public class Record64 : RecordBase {
    [NonSerialized]
    internal string label;
    public Record64(string data) {
        this.SetLabel(data);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override PortBase.PortKind GetKind() {
        return PortBase.PortKind.Value0;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetLabel(string data) {
        int headerValue1 = 0;
        int headerValue2 = 0;
        int headerValue3 = 0;
        bool headerFlag1 = false;
        bool headerFlag2 = false;
        // The value is reset before the length check, so input of any other length leaves it zero
        // and every other field as it was.
        SetValue(0);
        if (data.Length != 64)
            return;
        SetValue(Convert.ToInt32(data.Substring(0, 6), 16));
        SetReference(data.Substring(6, 8));
        char code;
        // A "00" byte falls back to 'A'; otherwise the byte becomes a character, so "42" gives
        // 'B'.
        if (data.Substring(10, 2).CompareTo("00") != 0)
            code = Convert.ToChar(Convert.ToInt16(data.Substring(10, 2), 16));
        else
            code = 'A';
        SetTypeChar(code);
        SetAttributes(Convert.ToInt32(data.Substring(12, 2), 16));
        SetPcbRevision(Convert.ToInt32(data.Substring(18, 2), 16));
        SetSoftwareVersion(Convert.ToInt32(data.Substring(20, 2), 16));
        SetStatusFlags(Convert.ToInt32(data.Substring(46, 2), 16));
        SetExtraValue(Convert.ToInt32(data.Substring(22, 2), 16));
        SetStateCode(Convert.ToInt32(data.Substring(24, 2), 16));
        SetDataVersionHard(Convert.ToInt32(data.Substring(26, 2), 16));
        SetTaskId(Convert.ToInt32(data.Substring(28, 6), 16));
        SetUseCount(Convert.ToInt32(data.Substring(34, 4), 16));
        SetRetryCount(Convert.ToInt32(data.Substring(38, 4), 16));
        SetEventCount(Convert.ToInt32(data.Substring(42, 4), 16));
        SetStatusFlags(Convert.ToInt32(data.Substring(46, 2), 16));
        // Masking with 2 leaves only mode 0 or 2 here; bit 0 may be applied further down.
        SetMode((RecordBase.ConfigMode)(GetAttributes() & 2));
        SetHasClock((GetAttributes() & 4) == 4);
        SetDeleted((GetAttributes() & 8) == 8);
        SetBlocked((GetAttributes() & 16) == 16);
        SetExtendedAttributes((GetAttributes() & 32) == 32);
        SetChanged((GetAttributes() & 128) == 128);
        // From version 62 the four characters at offset 6 are decoded as a header. Older records
        // keep them as raw text and mark the header type as -1.
        if (GetSoftwareVersion() >= 62) {
            HexCodec.ParseHeader(data.Substring(6, 4), ref headerFlag1, ref headerValue1, ref headerFlag2, ref headerValue2, ref headerValue3);
            SetHasM1(headerFlag1);
            SetHasM2(headerFlag2);
            SetM1Value(headerValue1);
            SetM2Value(headerValue2);
            SetHeaderType(headerValue3);
            SetHeaderText("");
        } else {
            SetHeaderText(data.Substring(6, 4));
            SetHasM1(false);
            SetHasM2(false);
            SetM1Value(0);
            SetM2Value(0);
            SetHeaderType(-1);
        }
        // From version 94, the two bit-6 flags and logging come from separate bits. Older records take
        // both flags from bit 32 of the attributes and always enable logging.
        if (GetSoftwareVersion() >= 94) {
            SetAttributeBit6((GetAttributes() & 64) == 64);
            SetStatusBit6((GetStatusFlags() & 64) == 64);
            SetLoggingEnabled(!((GetStatusFlags() & 128) == 128));
        } else {
            SetAttributeBit6((GetAttributes() & 32) == 32);
            SetStatusBit6((GetAttributes() & 32) == 32);
            SetLoggingEnabled(true);
        }
        // An all-ones byte (255) skips the mode override and clears Available; bit 4 is still read.
        if (GetStatusFlags() == 255) {
            SetAvailable(false);
            SetStatusBit2((GetStatusFlags() & 4) == 4);
            return;
        }
        // Only when the mode is zero does bit 0 of the status flags replace it, giving 0 or 1.
        if (GetMode() == 0)
            SetMode((RecordBase.ConfigMode)(GetStatusFlags() & 1));
        SetStatusBit2((GetStatusFlags() & 4) == 4);
        SetAvailable((GetStatusFlags() & 8) == 8);
    }
}
