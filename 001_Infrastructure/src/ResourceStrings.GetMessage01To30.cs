/*
 * Thirty parameterless accessors each pair a fixed integer offset with a fixed encoded literal,
 * pass both to EnabledGate.DecodeString to get a resource name, and return that entry's text from
 * GetResourceManager() for resourceCulture. The accessors keep no state of their own and do not
 * depend on one another, so they can be called in any order. Every call repeats both the decode
 * and the lookup. ResourceManager.GetString returns null when no entry has the requested name, so
 * a name with no matching entry yields null rather than an exception.
 */
using System.Resources;

internal partial class ResourceStrings
{
    /// <summary>
    /// Returns the localized text for one entry, or null when the resource set has no entry under
    /// the decoded name, so callers must handle null.
    /// </summary>
    internal static string GetMessage01()
    {
        // The offset and the encoded literal are used together as one input to DecodeString, so
        // change them as a pair; editing only one of them changes the name that is looked up.
        int offset = 9;
        string encoded = "M2HORNLSR4AIFU9Q810666SOFY5K1CNHEHZAV2DRC08NU9GQR440GLU";
        // When resourceCulture is null, GetString uses the current thread's UI culture. When that
        // culture lacks the entry, lookup falls back through parent cultures to the neutral
        // resources, and a MissingManifestResourceException is thrown only if no usable resource
        // set is found at all.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }

    /// <summary>
    /// Offsets are not unique across accessors. The value 17 appears here and in GetMessage04 and
    /// GetMessage10, so an offset alone does not identify a message.
    /// </summary>
    internal static string GetMessage02()
    {
        int offset = 17;
        string encoded = "1GRYWFXSO1L6TJQKRNIHJ3LFXLWGO7W0S2O7EPN7W2NQU2HCKDC3PGO3AFPZKI";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }

    internal static string GetMessage03()
    {
        int offset = 16;
        string encoded = "Q1TC6C1W3PB5ENW3PLX6XC6T1N9CDXDHIGFMIBP19LDW39KPSMB28IU0S";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }

    internal static string GetMessage04()
    {
        int offset = 17;
        string encoded = "7EV1TFMA3EU3N6F5WTIBZNLCYC0K7QX8O1B5W269H7Y7FYUC33PK";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }

    internal static string GetMessage05()
    {
        int offset = 13;
        string encoded = "EX11WUBO19HKM6T0BQSNBIG00Z5KME7MX17NREXEGV4ADFZ57M2TFJN";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }

    internal static string GetMessage06()
    {
        int offset = 15;
        string encoded = "0PV5DP225169P41KN0XWC7UCFDVMRVJ9JJ4QDTG4RXQI4PR4E8OP0O8ARQHA";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }

    internal static string GetMessage07()
    {
        int offset = 7;
        string encoded = "XUPSA17C3BZ8E273NPEIPIKBQZ560UL2X2VYEEN7WSVZHXK8S8S0EN";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }

    internal static string GetMessage08()
    {
        // Offset 2 is the smallest value used in this file. It is shared with GetMessage18,
        // GetMessage27 and GetMessage28, each of which has its own literal.
        int offset = 2;
        string encoded = "WRMYS8OT5KOXUXQCBMN6Y5WURTHWIRJRJVPMCG2CDY7DIC0O8VZCOYP3EOZZ";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }

    internal static string GetMessage09()
    {
        int offset = 13;
        string encoded = "R6OMO92BEKQ6DAG7WH9JMIOPT7G4U805JKXZO6GUF02BUJQIE8RK2DIBQ4R";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }

    internal static string GetMessage10()
    {
        int offset = 17;
        string encoded = "7DZBZWNYVS72YNPD4NMEMYZJLVN7K61B29AOK5CBOGUZE0SN75G4P91BMFT";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }

    internal static string GetMessage11()
    {
        int offset = 3;
        string encoded = "XLMRYB63BURY7W24C4C9CP7U4T9PXDLAJ5MUOKQTDWYV243GB5N31H8DGH9D";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }

    internal static string GetMessage12()
    {
        int offset = 16;
        string encoded = "R70WX5O4KE9T4KE7HSQFWI993RNZNBRYB7AXBB2KOBCJB0THOY";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }

    internal static string GetMessage13()
    {
        int offset = 16;
        string encoded = "UX8PMIK3AW4GNZUSTZHO4A4D1ID3W29TQ490K5IQARKCBSR4A1G4HTJUPX";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }

    internal static string GetMessage14()
    {
        int offset = 13;
        string encoded = "T0J7TZTIMMJVZDYWWQF3BF2LAU6PO9RZ1HTVJA7XLVMROMBXLJLM3M5U4SL";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }

    /// <summary>
    /// Nothing is cached between calls. A caller that reads this message in a loop pays for a fresh
    /// decode and a fresh lookup each time, and can keep the returned string itself if that
    /// matters.
    /// </summary>
    internal static string GetMessage15()
    {
        int offset = 18;
        string encoded = "KKOZFL29UR0Y3EINOFM12DLKPV6MTVX29E63JGNAOR3112786N0JCWHHF3B09CJ";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }

    internal static string GetMessage16()
    {
        int offset = 6;
        string encoded = "ISDGA5G1TP5P7PCSV99EOKYUL6GVG9YDY8IYYN9SKIZA2ZDSI8Y1T5NNWZH2";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }

    internal static string GetMessage17()
    {
        int offset = 5;
        string encoded = "9IW721AJW0OXF46BKXGYGBZTHNB5GOBLW0TK2Q07ZS8UD160QHMX2UEU";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }

    internal static string GetMessage18()
    {
        int offset = 2;
        string encoded = "5ALTKY1B4KUBCTMRWQJ8NZUWP1SV42JJKBQF1GP2YTE64MAA527";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }

    internal static string GetMessage19()
    {
        int offset = 15;
        string encoded = "JG8RF45V152I4199N7G8XG1MNUQWKV8YWQATMHTO45UITO4Y5B3R8";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }

    internal static string GetMessage20()
    {
        int offset = 15;
        string encoded = "6LMGFIF11MOFZFSF2XO4G5RFDXVTLU7GBS0BWCTPJUZIUHU53RQDA8GO4FIL";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }

    internal static string GetMessage21()
    {
        int offset = 16;
        string encoded = "B0PODA3SZMGW9MSNF2A8LUPLOXIVWS03163ATGG2RHPP6U7V4NUDV9EMX3AT";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }

    /// <summary>
    /// Neither the decode nor the lookup is wrapped in a try block. Any exception from DecodeString
    /// or from the resource manager reaches the caller of this accessor unchanged.
    /// </summary>
    internal static string GetMessage22()
    {
        int offset = 6;
        string encoded = "LU2VN6GSHUGMF9GDNMUGJ0TQKMVGWZOMNSFU103SCQ1C2G45R";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }

    internal static string GetMessage23()
    {
        int offset = 3;
        string encoded = "Q3ZGQPR0Y5KUVM6SXUDEC61MJZOKZ1XNEQ58H5TV6OHKQG5AK1AM362BEOT9H";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }

    internal static string GetMessage24()
    {
        int offset = 10;
        string encoded = "H9N3QW5VWBQLYJ0X0RGJ00OEBFCMFA974PDS08C5BE84C5MG3P2";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }

    internal static string GetMessage25()
    {
        // Offset 19 is the largest value used in this file. The offsets across all thirty
        // accessors run from 2 to 19.
        int offset = 19;
        string encoded = "AS7SSW6INCKV38WKTQC30LX5M2UAOLCIR86N3YR2S82XO8N276T4VXD6WTFH";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }

    internal static string GetMessage26()
    {
        int offset = 18;
        string encoded = "W8HSNABUDICJXLKIKQJUJU73TF8TJ94B0HS62BUKJF58JIM94JREA0D";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }

    internal static string GetMessage27()
    {
        int offset = 2;
        string encoded = "MAG3G8LPEL203LU6PXZRVRIB4SUMW8KRSLI0SJUY6GOK64MUYB2SLVVKSMVF";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }

    internal static string GetMessage28()
    {
        int offset = 2;
        string encoded = "2BGPLXE1NJ8T6AW7L3BCCVP4AAF8I4ZUUS85JEH6TULWEV5VGOXIRNKR0JRX";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }

    internal static string GetMessage29()
    {
        int offset = 8;
        string encoded = "8XMG1ZI26M6ZAE3UJNY1CQ8OGXEATQIMUD1FHDAZ1DWU9BAFOV3QIS4";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }

    /// <summary>
    /// This is the last accessor in the numbered range. A new accessor would follow the same three
    /// steps: declare the offset, declare the encoded literal, then look up the decoded name
    /// through GetResourceManager with resourceCulture.
    /// </summary>
    internal static string GetMessage30()
    {
        int offset = 18;
        string encoded = "AS505J7SD8W71KT9XRF6A1FMH0H4GNGENTO6C68GYFTWXY062T6VKF6";
        return GetResourceManager().GetString(EnabledGate.DecodeString("", offset, encoded), resourceCulture);
    }
}
