internal partial class ResourceStrings
{
    /// <summary>
    /// Returns one localized text, looked up in the culture held by resourceCulture. The lookup key
    /// is not written out here but computed by EnabledGate.DecodeString on every call; nothing in
    /// this method caches either the key or the text.
    /// </summary>
    internal static string GetResourceText01()
    {
        // GetResourceManager() runs before DecodeString because C# evaluates a call's receiver
        // ahead of its arguments. The decoded key and resourceCulture are then handed to
        // GetString, and its result is returned as is, so a missing entry reaches the caller as
        // whatever GetString yields.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 8, "HQM9JN7KQ8KGIZR51013NAI8AQZEOVRML9P2F85J0U0REQ4OSWJHHI"), resourceCulture);
    }

    /// <summary>
    /// Same pattern as GetResourceText01. Only the integer and the encoded text given to
    /// DecodeString differ, which ties each method to one fixed key regardless of its own name or
    /// position in the class.
    /// </summary>
    internal static string GetResourceText02()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 6, "02LO1KP1T4670CE6Z3F0GFMHDJPIBNI4R43NLWK492TG3ZBN3I8ME1Q5MQW4AVC"), resourceCulture);
    }

    internal static string GetResourceText03()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 16, "GKTB438ZTZP3YB4FH8HIDPCYWQFRRH1XOH0MKC0ETB11JOD1A724TSJR4Q"), resourceCulture);
    }

    internal static string GetResourceText04()
    {
        // Both values passed to DecodeString feed the key, so editing either the integer or the
        // long text may make this method look up a different resource entry.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 15, "J2T4TGJHMC3O25SH4FYGGEBJBIEUX5MAG8FIOQL0GE4638LMPR"), resourceCulture);
    }

    internal static string GetResourceText05()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 15, "45LWQT566QOAP9K8FOSPAT37ENZMMQMIE61NXTGIY2NSU4NUD2C80XOQIAYS2"), resourceCulture);
    }

    internal static string GetResourceText06()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 12, "YGQ5YCFQHRBVD4CR2W3EW7KPW0UYSUJDXLB5RRQ1F1D5NGCNUWLQ"), resourceCulture);
    }

    internal static string GetResourceText07()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 10, "TSYH048V1V73BYF9I7I6GS40GQSQKJW5MT9K25J94XNAITDE3CEAIBYKEPHDUL"), resourceCulture);
    }

    internal static string GetResourceText08()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 6, "XK7X3LIREVB067JB9UCLZ06A9HQW2SGMT5DLEARQFKS9P5NY6Z6TOEUW"), resourceCulture);
    }

    internal static string GetResourceText09()
    {
        // Like every method in this class part, this one takes no parameters and has no side
        // effects of its own. Any exception from GetResourceManager, DecodeString or GetString
        // propagates to the caller unhandled.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 11, "M8B9B8QPDJJI0G9NQOM06GJTVKUURSDCNTNVMVWZBKEZ12E8"), resourceCulture);
    }

    internal static string GetResourceText10()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 17, "4CJ4EW58VZPTOJN90N6M239P4VG6K0TFPB2M0G21NLB39SUITIPJE2N7"), resourceCulture);
    }

    internal static string GetResourceText11()
    {
        // Passes 0 as the integer, as GetResourceText19 also does. The first argument to
        // DecodeString is the same in all thirty methods shown here.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 0, "QUUO4IRN4TZ0S06KQJIAUE6PAPVJ8YHD8EDBA0JXTU21ACTQSKRJB5OA27U"), resourceCulture);
    }

    internal static string GetResourceText12()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 2, "7VAY4UDZVM19I16UK72BF9T3JXELJ4IAYVJP4AX0ZMMV4FWTEO"), resourceCulture);
    }

    internal static string GetResourceText13()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 17, "C4MO3QK8K3T4E8WPG39FEUXC6JYKKU0FC06QMYPGYO4P295UIQ9M"), resourceCulture);
    }

    internal static string GetResourceText14()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 6, "DTWX5X0DRFI6L98G3MLPIKFP66CIAL39AVJLFBKAQUCFBJKMOFS"), resourceCulture);
    }

    internal static string GetResourceText15()
    {
        // Methods are independent of each other, so calling them in any order, or repeatedly, is
        // expected to give the same key each time, provided DecodeString and the resource source
        // stay the same.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 1, "8LEN5V60ZHVVTOJ2OZGL4XQQQKIGVOYE3EWHAA15PO38K6Q6KXU6ZCBU"), resourceCulture);
    }

    internal static string GetResourceText16()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 3, "W4D09AR0LQY2XKRKSO7QU34KXS3C66CVWY75SRDG1VUUBVP2AQH8Q"), resourceCulture);
    }

    internal static string GetResourceText17()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 10, "IGXRWH60OESSXKQVBELH8Z0WRFEQ8PYHL8SSBQF1Q9PY0BFSB3RMJHO4YMS"), resourceCulture);
    }

    internal static string GetResourceText18()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 16, "IE9PWJ75HQ2NU433S02FUI70A8TZ5K9MGGB96FMQZ9AP16E12KFSAI"), resourceCulture);
    }

    internal static string GetResourceText19()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 0, "SEVQM50U15B1I9TDGHJW6T502LGTCRPKY57TZG9IT11WNCORQ53Z29"), resourceCulture);
    }

    internal static string GetResourceText20()
    {
        // The text returned depends on resourceCulture at the moment of the call. Changing that
        // field between calls can make the same method return different translations.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 7, "KZH0UUTO5171UIOF1OXQ2BPTS30AI7WP4470DUT3NG112M1HBKCHX23ZYIIU"), resourceCulture);
    }

    internal static string GetResourceText21()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 5, "VZHGGX88XEZ1Q9UBXHIUTG27XX6AR1SZZO5G7ZYMSJARHNOGTAOYJ4YU"), resourceCulture);
    }

    internal static string GetResourceText22()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 7, "Z7HFE51G0SJ5USWCRLLKBBYL1RM4SOA7TXH8JJC4NLTF0SFQN4"), resourceCulture);
    }

    internal static string GetResourceText23()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 7, "IX20FUR1PAICU6UVY02U1CVU3PQAEI4MSVPFW7RVDBDWQFJ6OLR8ECCX4YTWF"), resourceCulture);
    }

    internal static string GetResourceText24()
    {
        // Uses 17 as its integer, the largest value among these thirty methods. The values range
        // from 0 up to 17, and several repeat across methods.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 17, "OIOLD4U2ESDS5F4JTOURJCK6VJRMGHO059FGIVTK1U6IQ65EUJW78MWLDU69"), resourceCulture);
    }

    internal static string GetResourceText25()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 4, "BKT0A5U5ZCOMF2K2RW9UMJLWSWWCIDV64SVBGXSV1VLSTAF7M5JEHQ9Q7NYCKU"), resourceCulture);
    }

    internal static string GetResourceText26()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 7, "D7LO47XJ0VG8F16WJN4IK8HGYM81FCS7W7OHNQ3YSX6A4MIJNINFVKYP9XT"), resourceCulture);
    }

    internal static string GetResourceText27()
    {
        // Shares the integer 16 with GetResourceText03 and GetResourceText18 and
        // GetResourceText28, yet passes different encoded text. Methods are therefore not
        // distinguished by the integer alone.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 16, "3T7BKX11FJJWXOOT5NGPR76FQOI1L5LBAAP6TMV8HYYKKHG5PMW4"), resourceCulture);
    }

    internal static string GetResourceText28()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 16, "DC06V1RW3IDXOOAZGAG78J9AOVKGWHO0BIZ1GAA7AHBH7P7LHQH0I37HJI"), resourceCulture);
    }

    internal static string GetResourceText29()
    {
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 14, "I6HZHD5GWY5OK5QGVEO7EVOKWB2XA4UPXSYFR4HQQ200J92A1D6"), resourceCulture);
    }

    internal static string GetResourceText30()
    {
        // Last of the thirty accessors here. Adding another means copying this shape with its own
        // encoded text and integer, so that DecodeString produces the key of the new resource
        // entry.
        return GetResourceManager().GetString(EnabledGate.DecodeString("", 4, "KJ6BM3ZKW0KOLG760O6Q3ZBV8K7ITG70AVNCU8DKCEFPAKRVT8AFU"), resourceCulture);
    }
}
