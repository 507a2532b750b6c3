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
        c(data.Substring(6, 8));
        char code;
        // A "00" byte falls back to 'A'; otherwise the byte becomes a character, so "42" gives
        // 'B'.
        if (data.Substring(10, 2).CompareTo("00") != 0)
            code = Convert.ToChar(Convert.ToInt16(data.Substring(10, 2), 16));
        else
            code = 'A';
        a(code);
        ah(Convert.ToInt32(data.Substring(12, 2), 16));
        ag(Convert.ToInt32(data.Substring(18, 2), 16));
        af(Convert.ToInt32(data.Substring(20, 2), 16));
        x(Convert.ToInt32(data.Substring(46, 2), 16));
        ae(Convert.ToInt32(data.Substring(22, 2), 16));
        ad(Convert.ToInt32(data.Substring(24, 2), 16));
        ac(Convert.ToInt32(data.Substring(26, 2), 16));
        ab(Convert.ToInt32(data.Substring(28, 6), 16));
        aa(Convert.ToInt32(data.Substring(34, 4), 16));
        z(Convert.ToInt32(data.Substring(38, 4), 16));
        y(Convert.ToInt32(data.Substring(42, 4), 16));
        x(Convert.ToInt32(data.Substring(46, 2), 16));
        // Masking with 2 leaves only mode 0 or 2 here; bit 0 may be applied further down.
        a((RecordBase.ConfigMode)(ay() & 2));
        l((ay() & 4) == 4);
        g((ay() & 8) == 8);
        f((ay() & 16) == 16);
        j((ay() & 32) == 32);
        e((ay() & 128) == 128);
        // From version 62 the four characters at offset 6 are decoded as a header. Older records
        // keep them as raw text and mark ak as -1.
        if (aw() >= 62) {
            HexCodec.ParseHeader(data.Substring(6, 4), ref headerFlag1, ref headerValue1, ref headerFlag2, ref headerValue2, ref headerValue3);
            o(headerFlag1);
            n(headerFlag2);
            aj(headerValue1);
            ai(headerValue2);
            ak(headerValue3);
            d("");
        } else {
            d(data.Substring(6, 4));
            o(false);
            n(false);
            aj(0);
            ai(0);
            ak(-1);
        }
        // From version 94, i, h and d come from separate bits. Older records take i and h from bit
        // 32 of ay and always set d to true.
        if (aw() >= 94) {
            i((ay() & 64) == 64);
            h((an() & 64) == 64);
            d(!((an() & 128) == 128));
        } else {
            i((ay() & 32) == 32);
            h((ay() & 32) == 32);
            d(true);
        }
        // An all-ones byte (255) skips the mode override and forces m false; k still reads bit 4.
        if (an() == 255) {
            m(false);
            k((an() & 4) == 4);
            return;
        }
        // Only when ac is zero does bit 0 of an replace the mode, giving 0 or 1.
        if (ac() == 0)
            a((RecordBase.ConfigMode)(an() & 1));
        k((an() & 4) == 4);
        m((an() & 8) == 8);
    }
}
