using System;

//*******************************************************************************************
/// <summary>
/// Record with a 164 character header followed by entries of 30 characters.
/// </summary>
public class ShortRecord : RecordBase
{
    public EntryList Records = new EntryList();

    //---------------------------------------------------------------------------------------
    public ShortRecord(String aInMessage)
    {
        SetLabel(aInMessage.ToUpper());
    }
    #region override RecordBase abstracts
    //-----------------------------------------------------------------------------------
    public override PortBase.PortKind GetKind()
    {
        return (PortBase.PortKind.Value8);
    }
    //-----------------------------------------------------------------------------------
    /// <summary>
    /// Reads the header fields and the entry list from the message.
    /// </summary>
    public override void SetLabel(String aInMessage)
    {
        SetValue(0);
        if (aInMessage.Length < 164)
            return;

        f(System.Convert.ToInt32(aInMessage.Substring(76, 2), 16));
        e(System.Convert.ToInt32(aInMessage.Substring(78, 2), 16));
        d(System.Convert.ToInt32(aInMessage.Substring(80, 2), 16));
        v(System.Convert.ToInt32(aInMessage.Substring(82, 2), 16));
        w(System.Convert.ToInt32(aInMessage.Substring(88, 6), 16));
        k(System.Convert.ToInt32(aInMessage.Substring(94, 4), 16));
        ac(System.Convert.ToInt32(aInMessage.Substring(98, 4), 16));

        if (i() != 0)
            b(System.Convert.ToInt32(aInMessage.Substring(102, 4), 16));
        else
            b(0);

        SetValue(System.Convert.ToInt32(aInMessage.Substring(144, 8), 16));
        t(System.Convert.ToInt32(aInMessage.Substring(114, 4), 16));

        if (i() != 0)
            s(0);
        else
            s(System.Convert.ToInt32(aInMessage.Substring(118, 4), 16));

        u(System.Convert.ToInt32(aInMessage.Substring(122, 8), 16));
        af(System.Convert.ToInt32(aInMessage.Substring(130, 4), 16));
        r(System.Convert.ToInt32(aInMessage.Substring(134, 4), 16));
        ag(System.Convert.ToInt32(aInMessage.Substring(138, 2), 16));
        ad(System.Convert.ToInt32(aInMessage.Substring(142, 2), 16));
        q(System.Convert.ToInt32(aInMessage.Substring(152, 4), 16));
        c(aInMessage.Substring(134, 10));
        a(RecordBase.ConfigMode.d);
        l(true);
        g(false);
        f(false);
        m(true);
        e(false);
        x(0);
        aa(0);
        z(0);
        y(0);
        l(164);
        m(0);
        n(0);
        string entryText = "";

        if (g() == 143)
        {
            n(System.Convert.ToInt32(aInMessage.Substring(156, 4), 16));
        }
        else
        {
            if (g() == 148)
                m(System.Convert.ToInt32(aInMessage.Substring(156, 4), 16));
            return;
        }

        if (aInMessage.Length < 164 + r() * 30)
        {
            n(0);
            l(164 + r() * 30);
        }
        else
        {
            entryText = aInMessage.Substring(160, r() * 30);
            l(164 + r() * 30);
        }

        b(aInMessage.Substring(0, o()));
        int counter = z();
        for (int index = 0; index < r(); index++)
        {
            int startValue = System.Convert.ToInt32(entryText.Substring(0, 8), 16);
            int endValue = System.Convert.ToInt32(entryText.Substring(8, 8), 16);
            string entryLabel = entryText.Substring(16, 8);
            int level = System.Convert.ToInt32(entryText.Substring(24, 2), 16);
            int flags = System.Convert.ToInt32(entryText.Substring(26, 4), 16);

            if ((flags & 32768) == 32768)
                counter--;
            else
                Records.Add(new Entry(flags, aa(), entryLabel, endValue, counter--, startValue, level, false));

            entryText = entryText.Substring(30);
        }
        b(aInMessage.Substring(0, o()));
    }
    //---------------------------------------------------------------------------------------
    #endregion
}
//*******************************************************************************************
/// <summary>
/// Record with a longer header, a slot list, an entry list and named items.
/// </summary>
public class LongRecord : RecordBase
{
    public SlotList Slots = new SlotList();
    public EntryList Records = new EntryList();
    public ItemList2 Extras = new ItemList2();
    //---------------------------------------------------------------------------------------
    public LongRecord(String aInMessage)
    {
        SetLabel(aInMessage.ToUpper());
    }
    #region override RecordBase abstracts
    //-----------------------------------------------------------------------------------
    public override PortBase.PortKind GetKind()
    {
        return (PortBase.PortKind.Value7);
    }
    //-----------------------------------------------------------------------------------
    /// <summary>
    /// Reads the header fields, the slots, the entries and the named items from the message.
    /// </summary>
    public override void SetLabel(string aInMessage)
    {
        SetValue(0);
        if (aInMessage.Length < 178)
            return;

        f(System.Convert.ToInt32(aInMessage.Substring(76, 2), 16));
        e(System.Convert.ToInt32(aInMessage.Substring(78, 2), 16));
        d(System.Convert.ToInt32(aInMessage.Substring(80, 2), 16));
        ab(System.Convert.ToInt32(aInMessage.Substring(82, 8), 16));
        SetValue(System.Convert.ToInt32(aInMessage.Substring(136, 8), 16));
        w(System.Convert.ToInt32(aInMessage.Substring(58, 6), 16));

        if (i() != 0)
            b(System.Convert.ToInt32(aInMessage.Substring(178, 4), 16));
        else
            b(0);

        ac(System.Convert.ToInt32(aInMessage.Substring(144, 4), 16));
        k(System.Convert.ToInt32(aInMessage.Substring(152, 4), 16));
        j(System.Convert.ToInt32(aInMessage.Substring(156, 2), 16));
        i(System.Convert.ToInt32(aInMessage.Substring(158, 2), 16));
        h(System.Convert.ToInt32(aInMessage.Substring(160, 4), 16));
        g(System.Convert.ToInt32(aInMessage.Substring(164, 4), 16));
        ah((int)System.Convert.ToInt16(aInMessage.Substring(148, 4), 16));
        u(System.Convert.ToInt32(aInMessage.Substring(90, 8), 16));
        t(System.Convert.ToInt32(aInMessage.Substring(98, 4), 16));

        if (i() != 0)
            s(0);
        else
            s(System.Convert.ToInt32(aInMessage.Substring(102, 4), 16));

        af(System.Convert.ToInt32(aInMessage.Substring(106, 4), 16));
        r(System.Convert.ToInt32(aInMessage.Substring(110, 4), 16));
        ag(System.Convert.ToInt32(aInMessage.Substring(114, 2), 16));
        ae(System.Convert.ToInt32(aInMessage.Substring(118, 4), 16));

        char kind;
        if (aInMessage.Substring(120, 2).CompareTo("FF") == 0)
            kind = 'A';
        else
            kind = System.Convert.ToChar(System.Convert.ToInt16(aInMessage.Substring(120, 2), 16));
        a(kind);
        ad(System.Convert.ToInt32(aInMessage.Substring(126, 2), 16));
        q(System.Convert.ToInt32(aInMessage.Substring(128, 4), 16));
        p(System.Convert.ToInt32(aInMessage.Substring(132, 4), 16));

        if (aw() <= 500 || aw() >= 711)
            o(System.Convert.ToInt32(aInMessage.Substring(208, 2), 16));
        else
            o(System.Convert.ToInt32(aInMessage.Substring(168, 2), 16));

        c(aInMessage.Substring(110, 16));
        d(!((ay() & 8192) == 8192));
        a(RecordBase.ConfigMode.d);
        l(false);
        g(false);
        f(false);
        j((ay() & 32) == 32);
        m(true);
        e(false);
        x(0);
        aa(0);
        z(0);
        y(0);
        n(0);
        string slotText = "";
        string entryText = "";

        if (aw() <= 500 || aw() >= 711)
        {
            if (g() == 136)
            {
                n(System.Convert.ToInt32(aInMessage.Substring(210 + s() * 10, 4), 16));
                if (aInMessage.Length < 222 + s() * 10 + r() * 28)
                {
                    n(0);
                    l(218 + s() * 10 + r() * 28);
                }
                else
                {
                    entryText = aInMessage.Substring(214 + s() * 10, r() * 28);
                    l(222 + s() * 10 + r() * 28);
                }
            }
            else if (g() == 147)
            {
                m(System.Convert.ToInt32(aInMessage.Substring(210 + s() * 10, 4), 16));
                if (aInMessage.Length < 222 + s() * 10 + q() * 32)
                {
                    n(0);
                    l(218 + s() * 10 + q() * 32);
                }
                else
                {
                    entryText = aInMessage.Substring(214 + s() * 10, q() * 32);
                    l(222 + s() * 10 + q() * 32);
                }
            }
            else
            {
                l(218 + s() * 10);
            }
            b(aInMessage.Substring(0, o()));
            slotText = aInMessage.Substring(210, s() * 10);
        }
        else
        {
            l(178 + s() * 10);
            b(aInMessage.Substring(0, o()));
            slotText = aInMessage.Substring(170, s() * 10);
        }

        for (int slotIndex = 0; slotIndex < s(); slotIndex++)
        {
            int firstValue = System.Convert.ToInt32(slotText.Substring(0, 6), 16);
            int secondValue = System.Convert.ToInt32(slotText.Substring(6, 4), 16);
            Slots.Add(new SlotPair(firstValue, secondValue));
            slotText = slotText.Substring(10);
        }

        int counter = z();
        for (int entryIndex = 0; entryIndex < r(); entryIndex++)
        {
            int flags = System.Convert.ToInt32(entryText.Substring(0, 4), 16);
            int options = System.Convert.ToInt32(entryText.Substring(4, 2), 16);
            int value = System.Convert.ToInt32(entryText.Substring(6, 6), 16);
            int extraValue = System.Convert.ToInt32(entryText.Substring(20, 8), 16);
            bool enabled = false;
            string entryLabel = entryText.Substring(12, 8);
            if ((options & 1) == 1)
                enabled = true;

            if ((flags & 32768) == 32768)
                counter--;
            else
                Records.Add(new Entry(flags, value, entryLabel, counter--, extraValue, GetValue(), 0, enabled));

            entryText = entryText.Substring(28);
        }

        for (int itemIndex = 0; itemIndex < q(); itemIndex++)
        {
            int number = System.Convert.ToInt32(entryText.Substring(0, 4), 16);
            string name = System.Text.Encoding.ASCII.GetString(HexCodec.HexToBytes(entryText.Substring(4, 28)));
            Extras.Add(new Item(number, name));
            entryText = entryText.Substring(32);
        }
    }

    //---------------------------------------------------------------------------------------
    #endregion
}
//*******************************************************************************************
/// <summary>
/// List of slot pairs.
/// </summary>
public class SlotList : System.Collections.ArrayList
{
    //---------------------------------------------------------------------------------------
    public SlotList() { }
    //---------------------------------------------------------------------------------------
    public SlotPair AddSlot(int aFirstValue, int aSecondValue)
    {
        SlotPair pair = new SlotPair(aFirstValue, aSecondValue);
        base.Add(pair);
        return pair;
    }
    //---------------------------------------------------------------------------------------
    public SlotList Duplicate()
    {
        SlotList copy = new SlotList();
        foreach (SlotPair pair in this)
        {
            copy.Add(pair);
        }
        return copy;
    }
}
//*******************************************************************************************
/// <summary>
/// Pair of slot values.
/// </summary>
public class SlotPair
{
    private int firstValue;
    private int secondValue;
    //---------------------------------------------------------------------------------------
    public SlotPair(int aFirstValue, int aSecondValue)
    {
        SecondValue(aSecondValue);
        FirstValue(aFirstValue);
    }
    //---------------------------------------------------------------------------------------
    public int FirstValue()
    {
        return firstValue;
    }
    //---------------------------------------------------------------------------------------
    public void FirstValue(int aValue)
    {
        firstValue = aValue;
    }
    //---------------------------------------------------------------------------------------
    public int SecondValue()
    {
        return secondValue;
    }
    //---------------------------------------------------------------------------------------
    public void SecondValue(int aValue)
    {
        secondValue = aValue;
    }
}
