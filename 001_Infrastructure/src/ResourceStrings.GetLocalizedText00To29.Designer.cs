/// <summary>
///  A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal partial class ResourceStrings
{
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText00()
    {
        var key = 13;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "W1NLXW1W2XJHGA5X5EDIUJ43M70ML7NEIFNX48XGI53CZBN7WQB5J0VTVPD"), resourceCulture)!;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText01()
    {
        var key = 9;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "3RUW12RZ6XGEZG7V7ZNSHIS8V8A29BAS10RQIS63VX30YAQEEMNG9FFS"), resourceCulture)!;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText02()
    {
        var key = 4;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "WKNM72Y6X0XR2FUJ1QV86E6IBN79THNPQSYRECL3S4TW3WD3U4E4"), resourceCulture)!;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText03()
    {
        var key = 11;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "PPAQI5EIDGZRAM65PLDIAUWH0Z9I2GTRDQ4KI8C6GDP2NH3IJJ96LWQ8K7AD"), resourceCulture)!;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText04()
    {
        var key = 19;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "AWVL630Y915G14Q2VITMQZAVHEHO2A6DLVQLLQ7ILMOIX5XXQ"), resourceCulture)!;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText05()
    {
        var key = 10;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "9AWD9GLBJEVZB5HNY5UREYDII79AX66XCXJY05ZNWY43X3EW16VOP4RZTVM41CQ"), resourceCulture)!;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText06()
    {
        var key = 17;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "0ZGUDCNHQCMD26CXLNX80YK7WS8WI1J92P2TQCKV7ITS9PSL99Q8ICMZKEL9"), resourceCulture)!;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText07()
    {
        var key = 19;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "3FGMKFDT8RL2MQDVDDKLGRFOYL4RGKO4DYM7ID67XTPK2H7GQLKH534NV0Z"), resourceCulture)!;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText08()
    {
        var key = 6;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "I8ZXMFBDB7WRZUHK8QRP630Q5DSOV3UMTPWITVFK0WGG020FDGV5NSIP0JLV"), resourceCulture)!;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText09()
    {
        var key = 14;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "03GYFG0RVDAUZ26Y8A76EQWVQ9N2X3IO4VUY0X0S25SD4WZRU"), resourceCulture)!;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText10()
    {
        var key = 19;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "SZPH7BLUUBZVW6L19ZHH4K59GJYKNQ7PG73N1MVB3T7A3WX3W2609MN6EF0U6"), resourceCulture)!;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText11()
    {
        var key = 19;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "XZWEV34HYR4U7ROOSZB7TORINV40DPX9DO2RC5ETC3958AT0P27N2X8"), resourceCulture)!;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText12()
    {
        var key = 14;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "FPYP59CGPBBGI95ZQ212CR2HGT8RMR2SIO9SX6MTLMGTSKBY9D"), resourceCulture)!;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText13()
    {
        var key = 14;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "JY13ZEKIL198TE7Z213O7LKLZ3XKL7MJU7I1Z20R0YXDSO9EZID0F1O"), resourceCulture)!;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText14()
    {
        var key = 19;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "RNUOXBAMXWKUD5KNKE5ZY10FWKAWKT2V5V9VOFQ1KPQX588CXWF0EQ4B86"), resourceCulture)!;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText15()
    {
        var key = 15;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "CPCA1FL47GHW6YS85DCHMPU7PDDMFR7S5T91TWLRKIIVF2HULP07FPDPVO"), resourceCulture)!;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText16()
    {
        var key = 15;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "0G71SJ9PCJYUJCVUQ7QJ68RK21WT06IXNZI34KSYHCUSXGYYF4ZG"), resourceCulture)!;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText17()
    {
        var key = 2;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "T65NQ7ZP6JAAPTB1B494WW96CSPXEFQJMUIXV7I8FTGRRS8172M2M5LI"), resourceCulture)!;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText18()
    {
        var key = 10;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "2ELCP6UDPTNULTP9QXW1TBA9AV0HFRQ1G7WN7IR3CW6UNX4XA83I"), resourceCulture)!;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText19()
    {
        var key = 7;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "4F5GVPI2PRODQWODQFY7N7L92BCJ4DH4GNR27PZ0GAFUNBVEI7K01R"), resourceCulture)!;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText20()
    {
        var key = 13;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "RHBOM5M5KKRQX9ZIOK3A6NYFK6CAG6XBTP71NOJ8T35W414NMY6RZZBFHV1"), resourceCulture)!;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText21()
    {
        var key = 1;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "AHRWBPPFLXAR74VI1P4W71Q73EEFQMBXZV89GEQMZSV9HZWNHR"), resourceCulture)!;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText22()
    {
        var key = 9;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "5CXPNO7WOB698D0RR7RQMMXBX6D90DTBMPI7KEAUJMT4K1RZ0H"), resourceCulture)!;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText23()
    {
        var key = 16;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "RZ1H49ZMC856S35D5SNOLRWLGY7MUVDIC7CM32531ACJ192L5ELTM49E1"), resourceCulture)!;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText24()
    {
        var key = 0;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "OTS96Q53UXOWIL8TAI7D15CVPZZY9S0606YVVTOKBOB6CK57VO2O15XM"), resourceCulture)!;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText25()
    {
        var key = 4;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "VWAN7KI9LZSRIQSY5F2FO4T2AJTM3ZDTBEVIJB6R0K6CA1XY4378U34G"), resourceCulture)!;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText26()
    {
        var key = 11;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "LXW5AG4BBF1BT85KNT45TTLL5XFTKKB8NTQT42YV2EAF7DJR9ONYMBZGITZ"), resourceCulture)!;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText27()
    {
        var key = 19;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "0LZO6324O4Z5TY1Q48IEKDZMPO5Z8CY8WG4K1Q0P35XHSJR5M5P4YMYA45KZWO"), resourceCulture)!;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText28()
    {
        var key = 3;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "TMU2JS6JOLHE2Q353VMUT7EHDVND4XWFNC3NY3S14BO2JR3MXOD"), resourceCulture)!;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static string GetLocalizedText29()
    {
        var key = 8;
        return GetResourceManager().GetString(EnabledGate.DecodeString("", key, "EWHD63HOHPEEXYYP7946X2QV57VNX7JHETABXBDQZ10823T365Q"), resourceCulture)!;
    }
}
