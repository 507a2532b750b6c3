using System;

/// <summary>
/// Decodes 68 or 72 character records, plus prefixed 84 or 88 character forms. It also carries
/// enabled, active, level and priority, which Record64 lacks.
/// </summary>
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
        // The value is zeroed before any length check, so rejected input leaves it zero and other
        // fields unchanged.
        SetValue(0);
        // An 84 or 88 character form has a 16 character prefix; removing it leaves 68 or 72.
        if (data.Length == 84 || data.Length == 88)
            data = data.Substring(16);
        if (data.Length != 68 && data.Length != 72)
            return;
        // Offsets here start at 2, so the first two characters are never read.
        SetValue(Convert.ToInt32(data.Substring(2, 6), 16));
        c(data.Substring(8, 8));
        // The header is always decoded here, whatever the version.
        HexCodec.ParseHeader(data.Substring(8, 4), ref headerFlag1, ref headerValue1, ref headerFlag2, ref headerValue2, ref headerValue3);
        o(headerFlag1);
        n(headerFlag2);
        aj(headerValue1);
        ai(headerValue2);
        ak(headerValue3);
        d("");
        // There is no fallback for "00", which yields the null character.
        base.a(Convert.ToChar(Convert.ToInt16(data.Substring(12, 2), 16)));
        ah(Convert.ToInt32(data.Substring(14, 2), 16));
        // Six hex digits, so the level ranges from 0 to 16777215.
        SetLevel(Convert.ToInt32(data.Substring(16, 6), 16));
        ag(Convert.ToInt32(data.Substring(26, 2), 16));
        af(Convert.ToInt32(data.Substring(28, 2), 16));
        ae(Convert.ToInt32(data.Substring(30, 2), 16));
        ad(Convert.ToInt32(data.Substring(32, 2), 16));
        ac(Convert.ToInt32(data.Substring(34, 2), 16));
        ab(Convert.ToInt32(data.Substring(36, 6), 16));
        aa(Convert.ToInt32(data.Substring(42, 4), 16));
        z(Convert.ToInt32(data.Substring(46, 6), 16));
        y(Convert.ToInt32(data.Substring(52, 4), 16));
        x(Convert.ToInt32(data.Substring(56, 2), 16));
        // Only the 72 character form carries a priority; -1 marks it absent.
        if (data.Length == 72)
            SetPriority(Convert.ToInt32(data.Substring(58, 2), 16));
        else
            SetPriority(-1);
        base.a((RecordBase.ConfigMode)(ay() & 2));
        l((ay() & 4) == 4);
        g((ay() & 8) == 8);
        f((ay() & 16) == 16);
        j((ay() & 32) == 32);
        e((ay() & 128) == 128);
        if (an() == 255) {
            m(false);
            k((an() & 4) == 4);
        } else {
            if (ac() == 0)
                base.a((RecordBase.ConfigMode)(an() & 1));
            k((an() & 4) == 4);
            m((an() & 8) == 8);
        }
        // Below versions 85 and 87, enabled and active are not touched and keep their previous
        // values.
        if (aw() >= 85)
            SetEnabled((an() & 16) == 16);
        if (aw() >= 87)
            SetActive((an() & 32) == 32);
        if (aw() >= 94) {
            i((ay() & 64) == 64);
            h((an() & 64) == 64);
            d(!((an() & 128) == 128));
        } else {
            i((ay() & 32) == 32);
            h((ay() & 32) == 32);
            d(true);
        }
    }
}
